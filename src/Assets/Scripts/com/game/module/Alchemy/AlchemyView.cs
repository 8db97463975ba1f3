/*
 * Hosts the alchemy window, a row of toggles where each one switches in one sub-panel (strengthen,
 * rune, polish, reborn, refine, train, temper), and most of them show the shared equipment list
 * beside it. Init attaches each sub-panel singleton to a named child of this window's prefab,
 * hides them all, and only then wires the toggle handlers. Each handler checks whether its
 * function is unlocked and, if it is locked, re-selects the previously accepted tab held in
 * curTab. currentClickNavID records the chosen tab, and HandleAfterOpenView uses it to select that
 * toggle one frame after opening. Update refreshes the per-tab hint markers once a second from
 * AlchemyMode and the other modes.
 */
using com.game.module.test;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Consts;
using Com.Game.Module.Lottery;
using Com.Game.Module.Role;
using Com.Game.Utils;
using com.game.Public.Message;
using com.game.utils;
using com.game;
using com.game.data;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Train;
using game.module.Alchemy.Reborn;
using com.game.module.Alchemy.Gem;
namespace Assets.Scripts.com.game.module.Alchemy
{
    class AlchemyView : BaseView<AlchemyView>
    {
        private UILabel txtTitle;
        public Button btnClose;
        private UIToggle chkEquipment;
        public UIToggle chkGem;
        public UIToggle chkPolish;
        public UIToggle chkReborn;
        public UIToggle chkRefine;
        public UIToggle chkTrain;
        public UIToggle chkTemper;

        private UIGrid functionGrid;

         /// <summary>
         /// The last tab whose handler accepted selection; locked tabs set its value back to true
         /// to undo the click.
         /// </summary>
         UIToggle curTab;

        /// <summary>
        /// Hint marker objects, one child named "hhhd" under each toggle, hidden in Init and
        /// switched by HandleAfterOpenView and Update.
        /// </summary>
        private GameObject hhhd_gem;
        private GameObject hhhd_qianghua;
        private GameObject hhhd_reborn;
        private GameObject hhhd_refine;
        private GameObject hhhd_polish;
        private GameObject hhhd_Temper;
        private int currentGoldConsume = 0;
        private float nextShowTipsTime = 0;

        /// <summary>
        /// Read by AlchemyMode.GetPartsUpTipShow to choose which per-item check to run, and by
        /// HandleAfterOpenView to choose the toggle to select.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;

        /// <summary>
        /// Values are not contiguous; there is no member with value 2.
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            NAV_ALCHEMY = 1,       //装备
            NAV_Gem = 3,           //宝石镶嵌
            NAV_POLISH = 4,		  //洗练
            NAV_REBORN = 5,		  //装备重生
            NAV_REFINE = 6,		  //心脉炼化
            NAV_TRAIN = 7,            //训练
            NAV_TEMPER = 8,            //淬炼
        }

        public override string url
        {
            get
            {
                return "UI/Alchemy/Alchemy.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 释放加载内存 。
        /// </summary>
        public override void Destroy()
        {
            // The sub-panel singletons hold gameObjects taken from this window's hierarchy in
            // Init, so each is cleared when the window is destroyed.
            base.Destroy();
            Singleton<EquipmentUpAlert>.Instance.Clear();
            Singleton<PolishView>.Instance.Clear();
            Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.Clear();
            Singleton<RebornView>.Instance.Clear();
            Singleton<RefineView>.Instance.Clear();
            Singleton<StrengthenView>.Instance.Clear();
            Singleton<TrainView>.Instance.Clear();
            Singleton<Temper.TemperView>.Instance.Clear();
        }

        /// <summary>
        /// 视图关闭的时候，先处理好自己的东西，然后调用Clear，释放相关的资源和缓存
        /// </summary>
        public override void CloseView()
        {
            // The upgrade alert is closed before the base close runs.
            Singleton<EquipmentUpAlert>.Instance.CloseView();
            base.CloseView();
        }


        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)SysModuleFunction.Alchemy;
            }
        }
        protected override void Init()
        {
            txtTitle = FindInChild<UILabel>("bg/title_bg/title");
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate { CloseView(); };

            functionGrid = FindInChild<UIGrid>("function");
            chkEquipment = FindInChild<UIToggle>("function/chb_menu_zhuangbei");
            chkGem = FindInChild<UIToggle>("function/chb_menu_Fuwen");
            chkPolish = FindInChild<UIToggle>("function/chb_menu_xilian");
            chkReborn = FindInChild<UIToggle>("function/chb_menu_reborn");
            chkRefine = FindInChild<UIToggle>("function/chb_menu_refine");
            chkTrain = FindInChild<UIToggle>("function/chb_refine_train");
            chkTemper = FindInChild<UIToggle>("function/chb_menu_temper");
            // The train toggle is shown only when the Xunshou function is open.
            chkTrain.SetActive(GameConfig.isFuncOpen((int)FuncOpenDefine.FuncId.Xunshou_7260));

            if (GameConfig.IS_BANSHU)
            {
                chkPolish.SetActive(false);
            }


            // Runs after the toggles' visibility is set so the grid lays out the current set of
            // toggles.
            functionGrid.Reposition();
            hhhd_qianghua = NGUITools.FindChild(chkEquipment.gameObject, "hhhd");
            hhhd_gem = NGUITools.FindChild(chkGem.gameObject, "hhhd");
            hhhd_reborn = NGUITools.FindChild(chkReborn.gameObject, "hhhd");
            hhhd_refine = NGUITools.FindChild(chkRefine.gameObject, "hhhd");
            hhhd_polish = NGUITools.FindChild(chkPolish.gameObject, "hhhd");
            hhhd_Temper = NGUITools.FindChild(chkTemper.gameObject, "hhhd");
            // All hint markers start hidden and are filled in when the window opens.
            hhhd_Temper.SetActive(false);

            hhhd_polish.SetActive(false);
            hhhd_qianghua.SetActive(false);
            hhhd_gem.SetActive(false);
            hhhd_reborn.SetActive(false);
            hhhd_refine.SetActive(false);




            // Each sub-panel view is bound to its child node and hidden, so only the panel chosen
            // by a toggle becomes visible.
            Singleton<StrengthenView>.Instance.gameObject = FindChild("EquipmentIntensify");
            Singleton<StrengthenView>.Instance.gameObject.SetActive(false);
            Singleton<EquipmentUpAlert>.Instance.gameObject = FindChild("EquipmentUpAlert");
            Singleton<EquipmentUpAlert>.Instance.gameObject.SetActive(false);
            Singleton<PolishView>.Instance.gameObject = FindChild("Polish");
            Singleton<PolishView>.Instance.gameObject.SetActive(false);

            Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.gameObject = FindChild("GemView");
            Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.gameObject.SetActive(false);

            //重生
            Singleton<RebornView>.Instance.gameObject = FindChild("Reborn");
            Singleton<RebornView>.Instance.gameObject.SetActive(false);

            //心脉炼化
            Singleton<RefineView>.Instance.gameObject = FindChild("Refine");
            Singleton<RefineView>.Instance.gameObject.SetActive(false);


            Singleton<Train.TrainView>.Instance.gameObject = FindChild("Train");
            Singleton<Train.TrainView>.Instance.gameObject.SetActive(false);

            Singleton<Temper.TemperView>.Instance.gameObject = FindChild("Temper");
            Singleton<Temper.TemperView>.Instance.gameObject.SetActive(false);

            // The handlers are assigned only after this line, so setting the value here cannot
            // trigger the strengthen handler; the first real selection comes from
            // HandleAfterOpenView.
            chkEquipment.value = true;

            chkEquipment.onStateChange = onEquipmentStateChange;
            chkGem.onStateChange = onRuneStateChange;
            chkPolish.onStateChange = onPolishStateChange;
            chkReborn.onStateChange = onRebornStateChange;
            chkRefine.onStateChange = onRefineStateChange;
            chkTrain.onStateChange = onTrainStateChange;
            chkTemper.onStateChange = onTemperStateChange;
        }

        private void onEquipmentStateChange(bool state)
        {
            // Every tab handler turns off polish auto mode first, on both selection and
            // deselection, so leaving or switching tabs stops it.
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {

                // Remembered so a later click on a locked tab can restore this one.
                curTab = UIToggle.current;
 
                currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
                Singleton<StrengthenView>.Instance.OpenView();
                openSimpleEquipList(Singleton<StrengthenView>.Instance.gameObject);
                this.txtTitle.text = LanguageManager.GetWord("AlchemyView_100");//强化



            }
            else
            {
                Singleton<StrengthenView>.Instance.CloseView();
            }
        }


        /// <summary>
        /// Stores the equipment slot to preselect and marks the strengthen tab before opening, so
        /// HandleAfterOpenView selects the strengthen toggle once the window is shown.
        /// </summary>
        public void OpenStrengthenView(int pos)
        {
            Singleton<SimpleEquipList>.Instance.preSelectPos = pos;
            currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
            base.OpenView();
        }


        private void onRuneStateChange(bool state )
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                // If the rune function is locked, selection goes back to the previous tab instead
                // of opening the panel.
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.FuMoShi_3040, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_Gem;
                    Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.gameObject);
                    this.txtTitle.text = LanguageManager.GetWord("AlchemyView_200"); //符文
                }
                else
                {
                    // Setting the previous toggle's value back to true undoes this click.
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<global::com.game.module.Alchemy.Gem.GemView>.Instance.CloseView();
            }

        }

        private void onTrainStateChange(bool state)
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.Xunshou_7260, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_TRAIN;
                    Singleton<TrainView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<TrainView>.Instance.gameObject);
                    this.txtTitle.text = LanguageManager.GetWord("AlchemyView_400"); //极品 训练
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<TrainView>.Instance.CloseView();
            }
        }

        private void onTemperStateChange(bool state)
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.Temper_5030, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_TEMPER;
                    Singleton<Temper.TemperView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<Temper.TemperView>.Instance.gameObject);
                    this.txtTitle.text = "锤炼"; //锤炼
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<Temper.TemperView>.Instance.CloseView();
            }
        }

        private void onPolishStateChange(bool state)
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.XiLian_3060, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_POLISH;
                    Singleton<PolishView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<PolishView>.Instance.gameObject);
                    this.txtTitle.text = LanguageManager.GetWord("AlchemyView_300");//洗练
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<PolishView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Unlike the other tabs, reborn opens without the shared equipment list.
        /// </summary>
        private void onRebornStateChange(bool state)
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.ZhuangBeiChongSheng_3070, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_REBORN;
                    Singleton<RebornView>.Instance.OpenView();
                    this.txtTitle.text = LanguageManager.GetWord("AlchemyView_2100"); //装备重生
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<RebornView>.Instance.CloseView();
            }
        }

        private void onRefineStateChange(bool state)
        {
            Singleton<PolishView>.Instance.onAuto = false;
            Singleton<PolishView>.Instance.stillAuto = false;

            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)FuncOpenDefine.FuncId.XinmaiDuan_3050, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<RefineView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<RefineView>.Instance.gameObject);
                    this.txtTitle.text = LanguageManager.GetWord("AlchemyView_2400");
                    // Marks the refine hint as seen, so CheckRefineShowTip returns false and the
                    // refine marker goes out on the next refresh.
                    Singleton<AlchemyMode>.Instance.RefineShowTipOpened = true;
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<RefineView>.Instance.CloseView();
            }
        }



        /// <summary>
        /// Waits one frame before selecting the toggle, then sets startsActive as well as value.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes the equipment list and every sub-panel before the window itself closes, whichever
        /// tab was active.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleEquipList>.Instance.CloseView();
            Singleton<StrengthenView>.Instance.CloseView();
            Singleton<PolishView>.Instance.CloseView();
            Singleton<GemView>.Instance.CloseView();
            Singleton<RebornView>.Instance.CloseView();
            Singleton<RefineView>.Instance.CloseView();
            Singleton<TrainView>.Instance.CloseView();
            Singleton<Temper.TemperView>.Instance.CloseView();
        }


        private void openSimpleEquipList(GameObject go)
        {
            // Places the equipment list inside the active sub-panel's UIPanel at a fixed local
            // offset and tags the list as owned by alchemy.
            Singleton<SimpleEquipList>.Instance.OpenView(go.GetComponent<UIPanel>(), new Vector3(282.11f, -24f), SimpleEquipParentType.Alchemy);
        }

        protected override void HandleAfterOpenView()
        {
            // Most cases start the coroutine on chkEquipment, while train and temper start it on
            // their own toggle; in every case the selected toggle is the one matching
            // currentClickNavID.
            switch (currentClickNavID)
            {
                case NAVIGATION_TYPE.NAV_ALCHEMY:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkEquipment));
                    break;
                case NAVIGATION_TYPE.NAV_Gem:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkGem));
                    break;
                case NAVIGATION_TYPE.NAV_POLISH:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkPolish));
                    break;
                case NAVIGATION_TYPE.NAV_REBORN:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkReborn));
                    break;
                case NAVIGATION_TYPE.NAV_REFINE:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkRefine));
                    break;
                case NAVIGATION_TYPE.NAV_TRAIN:
                    chkTrain.StartCoroutine(delayToChangeToggle(chkTrain)); //训练
                    break;
                case NAVIGATION_TYPE.NAV_TEMPER:
                    chkTemper.StartCoroutine(delayToChangeToggle(chkTemper)); 
                    break;
            }

            // The rune, reborn and refine markers are set as soon as the window opens. The
            // strengthen and polish markers wait for the first Update, and the reborn marker is
            // set only here.
            hhhd_gem.SetActive(Singleton<RuneMode>.Instance.ShowTips);
            hhhd_reborn.SetActive(Singleton<RebornMode>.Instance.ShowTips);
            hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());

            Vector3 v = gameObject.transform.localPosition;
            // Sets the window's local y to -10 each time it opens.
            v.y = -10;
            gameObject.transform.localPosition = v;     //背景图片往上弹出10 像素显示
        }

        public override void Update()
        {
            // Limits marker refreshes to once a second; for example, at Time.time 12.3 the next
            // refresh is scheduled for 13.3.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;
                // Reading StrenShowTip rescans equipment only while AlchemyMode.NeedStrenCheckTips
                // is true; otherwise it returns the cached flag.
                hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.StrenShowTip);
                hhhd_gem.SetActive(Singleton<RuneMode>.Instance.ShowTips);
                hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());
                hhhd_polish.SetActive(Singleton<PolishMode>.Instance.ShowTips);
            }
        }
    }
}
