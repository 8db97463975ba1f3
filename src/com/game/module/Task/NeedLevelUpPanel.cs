/*
 * Builds a level-up prompt that lists where to go next. Init reads guide product 1 and splits its
 * guide_to field into pairs of target type and recommended stars, with one grid item per pair.
 * Each item has a go button that opens its target through CommonMode. ShowPanel stores needLv
 * before opening the view, and Init builds the message from that value. The first time the panel
 * builds, it also starts guide 42, and the type-12 item's button is kept as guideBtn.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.Public.LocalVar;
using com.game.module.Guide.GuideLogic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;


namespace com.game.module.Task
{
    /// <summary>
    /// 提升世界等级面板 
    /// </summary>
    public class NeedLevelUpPanel : BaseView<NeedLevelUpPanel>
    {
		public override string url { get { return "UI/LevelUp/NeedLevelUpPanel.assetbundle"; } }
        public override bool isDestroy {get {return true;}}
        public override ViewLayer layerType { get { return com.game.module.test.ViewLayer.MiddleLayer; } }
        private UILabel msg;
        private UIGrid grid;
        private GameObject itemTemp;
        public Button guideBtn;
        private int needLv;

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            SysGuideProduct sysGuideProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>(1);
			FindInChild<Button>("btn_close").onClick = delegate(GameObject e){this.CloseView();};
            grid = FindInChild<UIGrid>("main/grid");
            itemTemp = FindChild("main/grid/item");
            itemTemp.SetActive(false);
            UILabel msgLabel = FindInChild<UILabel>("msg");
            // A needLv of 1000 or more gets a fixed message instead of a red level number.
            if (needLv >= 1000)
            {
                msgLabel.text = LanguageManager.GetWord("NeedLevelUpPanel_200") + ColorConst.GreenText(LanguageManager.GetWord("NeedLevelUpPanel_300")) + "：";
            }
            else
            {
                msgLabel.text = "[ff0000]" + needLv + LanguageManager.GetWord("NeedLevelUpPanel_100");
            }
            int[] gotoArr = StringUtils.GetArrayStringToInt(sysGuideProduct.guide_to);
			// Pairs are read in order, and an odd trailing value is ignored; for example, [3, 4,
			// 12, 2] makes two items, type 3 with four lit stars and type 12 with two.
			for (int i = 0; i < gotoArr.Length / 2; i++)
			{		
                int gotoType = gotoArr[i * 2];
                int recommend = gotoArr[i * 2 + 1];


                GameObject item = NGUITools.AddChild(grid.gameObject, itemTemp);
                item.SetActive(true);

                // Each item has five star sprites; those up to the recommendation use star04 and
                // the rest use star03.
                for (int j = 1; j <= 5; j++)
                {
                    NGUITools.FindInChild<UISprite>(item, "stars/" + j).spriteName = j <= recommend ? "star04" : "star03";
                }
                SysGuideLimitVo sysVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)gotoType);


                UILabel moudel_name = NGUITools.FindInChild<UILabel>(item, "name");
                moudel_name.text = sysVo.name;

                UILabel mlv = NGUITools.FindInChild<UILabel>(item, "lvl");
                mlv.text = "Lv." + sysVo.lvl;


                Button bntgo = NGUITools.FindInChild<Button>(item, "btn_go");
                // gotoType is declared inside the loop, so each button's delegate captures its own
                // value.
                bntgo.onClick = delegate(GameObject e)
                {
                    Singleton<global::CommonMode>.Instance.OpenPanel(gotoType);
                };

                // The type-12 button is exposed as guideBtn for the guide.
                if (gotoType == 12)
                {
                    guideBtn = bntgo;
                }
			}
            grid.Reposition();

            GuideCheck();
        }

        private void GuideCheck()
        {
            bool open = LocalVarManager.GetBool("NEED_LEVEL_UP_PANEL_OPEN");
            // The flag is set after the check, so guide 42 starts only while the local flag is
            // still unset.
            if (!open) //第一次晋升 会引导
            {
                GuideManager.Instance.CurrentGuideType = 42;
                GuideBase logic = GuideManager.Instance.GetGuideLogic(42);
                logic.BeginGuide();
            }
            LocalVarManager.SetBool("NEED_LEVEL_UP_PANEL_OPEN", true);
        }

        public void ShowPanel(int needLv)
        {
            this.needLv = needLv;
            OpenView();
        }
    }
}
