/**
 * 天工升级界面
 * */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;

using Com.Game.Module.Role;
using com.game.vo;
using com.game.Public.Message;
namespace com.game.module.tiangong.view
{
    public class TianGongLevelUpView : BaseView<TianGongLevelUpView>
    {
        public UILabel lab_tiangongName;

        public Button btn_close;

        public UILabel lab_exp;

        public UIProgressBar bar_exp;
        public GameObject goodsItemViewTemplate;
        public UIGrid grid;

        private TianGongItemVO vo;
        /// <summary>
        /// One row per consumable id in TianGongMode.tiangongdan; rows are built in Init and ticked
        /// from Update.
        /// </summary>
        private List<TianGongGoodsView> goodsViewList=new List<TianGongGoodsView>();
        public override string url
        {
            get { return "UI/TianGong/TangongLevlUp.assetbundle"; }
        }
		public override bool isDestroy
		{
			get { return true; }
		}
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}
		public override void CloseView()
		{
            base.CloseView();
		}
        /// <summary>
        /// Reads TianGongMode.selectTianGongVO, which TianGongView sets on selection, so it must be
        /// non-null before this view opens. setInfo runs before the rows are created so each row
        /// receives this.vo.
        /// </summary>
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");

            btn_close.onClick = (go) => CloseView();
            lab_tiangongName = FindInChild<UILabel>("lab_tiangongName");
            lab_exp = FindInChild<UILabel>("bar_exp/lab_exp");
            bar_exp = FindInChild<UIProgressBar>("bar_exp");
            goodsItemViewTemplate=this.FindChild("panel/grid/GoodsItemView");
            grid = FindInChild<UIGrid>("panel/grid");

            setInfo(Singleton<TianGongMode>.Instance.selectTianGongVO);

            foreach (uint s in TianGongMode.tiangongdan)
            {
                createItemView(s);
            }

            grid.Reposition();
        }

        /// <summary>
        /// Shows level, name and the exp bar for vo, and keeps vo as the slot that later exp goes
        /// to; for example, 30 of 120 exp fills a quarter of the bar.
        /// </summary>
        public void setInfo(TianGongItemVO vo)
        {
            this.vo = vo;
            lab_tiangongName.text = "lv."+vo.pvo.lvl + " " + vo.tiangongVO.name;

            bar_exp.value = (float)vo.pvo.exp / vo.growUpVO.exp;
            lab_exp.text = vo.pvo.exp + "/" + vo.growUpVO.exp;
        }

        /// <summary>
        /// Clones the template under the grid and links both of the row's callbacks back to this
        /// view.
        /// </summary>
        private void createItemView(uint goodsId)
        {
            GameObject  go=NGUITools.AddChild(grid.gameObject,goodsItemViewTemplate);
            go.SetActive(true);
            TianGongGoodsView view = new TianGongGoodsView();
            view.buildView(go);
            view.setInfo(goodsId,this.vo);
            view.useGoodsProessHandler = useGoodsProessHandler;
            view.useGoodsHandler = useGoodsHandler;

            goodsViewList.Add(view);
        }
        /// <summary>
        /// Applies one batch locally: each item adds sysItemVo.value exp, so a value of "50" with
        /// useNum 3 gives 150.
        /// </summary>
        private void useGoodsProessHandler(TianGongGoodsView view,int useNum)
        {

            uint exp = (uint)(int.Parse(view.sysItemVo.value) * useNum);
			// At either level cap the hold is stopped and no exp is added. updateNum is skipped,
			// so the row's useNum keeps only the uses already applied.
			if (vo.pvo.lvl >= MeVo.instance.Level)
			{
                view.btnPressState = false;
                MessageManager.Show(LanguageManager.GetWord("TianGongLevelUpView_100"), MessageManager.ShowType.NORMAL);
				return;
			}

            if(vo.pvo.lvl>=100)
            {
                view.btnPressState = false;
                MessageManager.Show(LanguageManager.GetWord("TianGongLevelUpView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // The exp goes to TianGongMode before any server request is made; updateNum then
            // deducts the batch and setInfo redraws the bar.
            Singleton<TianGongMode>.Instance.tiangongAddExp(this.vo.pvo.id,exp);
            view.updateNum();

			Debug.Log("加经验：" + exp + "  等级：" + vo.pvo.lvl+"当前使用数量：" + useNum+" 使用总数量："+view.useNum);
            setInfo(this.vo);
        }
        /// <summary>
        /// Sends one level-up request covering all uses from a press; a total of zero, such as
        /// after a refused tap, sends nothing.
        /// </summary>
        private void useGoodsHandler(TianGongGoodsView view,int allUseNum)
        {
            Debug.Log("同步给后端 使用物品："+view.sysItemVo.id+" "+allUseNum +"个");
            if (allUseNum > 0)
            {
                Singleton<TianGongControl>.Instance.TiangongLevelUpReq(this.vo.pvo.id, (uint)view.sysItemVo.id, (uint)allUseNum);
            }
        }
        /// <summary>
        /// Ticks every row each frame so that held buttons keep producing batches.
        /// </summary>
        public override void Update()
        {
            foreach (TianGongGoodsView v in goodsViewList)
            {
                v.update();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam += UpdateTianGongModeHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam -= UpdateTianGongModeHandlerParm;
        }

        /// <summary>
        /// On type 5203, redraws the panel from the new data and reloads every row's bag count;
        /// other types are ignored.
        /// </summary>
        private void UpdateTianGongModeHandlerParm(object sender, int type, object param)
        {
            switch (type)
            {
                case 5203://天宫升阶
                    TianGongItemVO vo = param as TianGongItemVO;
                    // setInfo also replaces this.vo, so later batches are added against the new
                    // data.
                    setInfo(vo);
                    resetItemNum();
                    break;

            }
        }
        /**
         * 重置物品数量
         * */
        private void resetItemNum()
        {
            foreach (TianGongGoodsView view in goodsViewList)
            {
                view.resetNum();
            }
        }
        protected override void HandleAfterOpenView()
        {
            
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Empties the row list, so Update no longer ticks any row.
        /// </summary>
        public override void Destroy()
        {
            goodsViewList.Clear();
        }
    }
}
