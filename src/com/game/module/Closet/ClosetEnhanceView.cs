/*
 * Hosts the fashion enhancement window with three tabs. Each tab drives a singleton sub-view that
 * Init binds to a child object: ClosetFumoView, ClosetInfuseView and ClosetRecast. OpenView(ot,
 * fashionId) records the fashion and starting tab, rebuilds the list of same-type unexpired
 * wardrobe entries, then opens. HandleAfterOpenView turns on one toggle, whose state handler
 * activates that panel and sets the title. The prev and next buttons move fashionId around that
 * list with wrap-around and refresh only the panel whose toggle is on; closing the window closes
 * all three sub-views.
 */
using System;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Closet;

namespace com.game.module.Closet
{
    class ClosetEnhanceView : BaseView<ClosetEnhanceView>
    {
        #region property define
        public override string url { get { return "UI/Closet/ClosetEnhanceView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsShowMoney { get { return true; } }
        #endregion

        /// <summary>
        /// 打开类型
        /// </summary>
        public enum OpenType
        { 
            /// <summary>
            /// Each value selects the starting toggle in HandleAfterOpenView; Infuse and rescast
            /// fall back to Fumo when their function is not open.
            /// </summary>
            Fumo,
            Infuse,
            rescast
        }

        UILabel labelTitle;
        UIToggle togFumo;
        UIToggle togInfuse;
        UIToggle togRecast;

      
        //参数  时装ID
        uint fashionId;

        /// <summary>
        /// Set by OpenView and read only in HandleAfterOpenView.
        /// </summary>
        OpenType ot;
       


        Button btn_prev;
        Button btn_next;
        GameObject switchButton;
        /// <summary>
        /// Same-type, unexpired entries in closetInfo order, used only by the prev and next
        /// buttons.
        /// </summary>
        System.Collections.Generic.List<PCustomDataType.PWardrobe> datalist;

        /// <summary>
        /// Set true at the end of Init, and false by the close button, by prev and next, and when
        /// the fumo or infuse toggle turns on.
        /// </summary>
        public bool isViewClose = false;

        protected override void Init()
        {
            base.Init();

         

            // The close button clears isViewClose before closing.
            FindInChild<Button>("btn_close").onClick = (GameObject o) => { isViewClose = false;CloseView(); };

            togFumo = FindInChild<UIToggle>("function/togFumo");
            togInfuse = FindInChild<UIToggle>("function/togInfuse");
            togRecast = FindInChild<UIToggle>("function/togRecast");
            

            labelTitle = FindInChild<UILabel>("title");

            togInfuse.onStateChange = onToggleInfuse;
            togFumo.onStateChange = onToggleFumo;
            togRecast.onStateChange = onToggleRecast;

            GameObject go = FindChild("fumo");
            go.SetActive(false);

            // Each sub-view receives a child object of this window as its gameObject; the fumo
            // object is hidden before binding.
            Singleton<ClosetFumoView>.Instance.gameObject = go;

            go = FindChild("infuse");
            Singleton<ClosetInfuseView>.Instance.gameObject = go;

            // The infuse panel is opened here with the fashionId held at that moment, but only
            // when function 218 passes both the config and level checks. The object is hidden
            // right after, so it appears only when its toggle turns on.
            if (GameConfig.isFuncOpen(218) && OpenLevelLimitManager.CheckOpenState(218))
            {
                Singleton<ClosetInfuseView>.Instance.OpenView(fashionId);
            }
             
            go.SetActive(false);

            go = FindChild("recast");
            go.SetActive(false);

            Singleton<ClosetRecast>.Instance.gameObject = go;

            this.switchButton = this.FindChild("switchButtons");

            this.btn_prev = FindInChild<Button>("switchButtons/btn_prev");
            this.btn_prev.onClick = onBtnPrevClick;

            this.btn_next = FindInChild<Button>("switchButtons/btn_next");
            this.btn_next.onClick = onBtnNextClick;

            this.isViewClose = true;

          
        }

        /// <summary>
        /// Rebuilt on each OpenView from the unexpired entries of the same type as the opening
        /// fashion; assumes getMyWardrobe finds that fashion.
        /// </summary>
        void initDataList()
        {
            if (this.datalist == null)
            {
                this.datalist = new System.Collections.Generic.List<PCustomDataType.PWardrobe>();

                PCustomDataType.PWardrobe vo = Singleton<ClosetMode>.Instance.getMyWardrobe(this.fashionId);

                // The closetInfo lookup uses the opening fashion's type cast to ClosetDataType;
                // entries for which IsOutDate is true are dropped.
                System.Collections.Generic.List<PCustomDataType.PWardrobe> sameTypeList = Singleton<ClosetMode>.Instance.closetInfo[(ClosetDataType)vo.type];

                foreach (PCustomDataType.PWardrobe wardrobe in sameTypeList)
                {
                    if (!Singleton<ClosetMode>.Instance.IsOutDate(wardrobe))
                    {
                        this.datalist.Add(wardrobe);
                    }


                }
            }
        }
       

        void onBtnPrevClick(GameObject go)
        {
            this.isViewClose = false;

            PCustomDataType.PWardrobe vo = Singleton<ClosetMode>.Instance.getMyWardrobe(this.fashionId);

            // IndexOf looks for the entry getMyWardrobe returns for the current fashion; if that
            // entry is absent, the click does nothing.
            int index = this.datalist.IndexOf(vo);

            if (index == -1)
            {
                return;
            }

            index -= 1;

            // Wraps from the first entry to the last; for example, with four entries, index 0
            // becomes -1 and then 3.
            if (index < 0)
            {
                index = this.datalist.Count - 1;
            }

            this.show(this.datalist[index]);
        }

        void onBtnNextClick(GameObject go)
        {
            this.isViewClose = false;

            PCustomDataType.PWardrobe vo = Singleton<ClosetMode>.Instance.getMyWardrobe(this.fashionId);

            int index = this.datalist.IndexOf(vo);

            if (index == -1)
            {
                return;
            }

            index += 1;

            // Wraps from the last entry to the first; for example, with four entries, index 3
            // becomes 4 and then 0.
            if (index >= this.datalist.Count)
            {
                index = 0;
            }

            this.show(this.datalist[index]);
        }

        void show(PCustomDataType.PWardrobe data)
        {


            // fashionId changes first, so later toggle changes also use the new fashion.
            this.fashionId = data.id;

            // Only the panel whose toggle is on is refreshed. Fumo is stopped and reopened rather
            // than updated. When neither fumo nor recast is on, the infuse panel is updated after
            // its auto mode is stopped.
            if (togFumo.value)
            {
                Singleton<ClosetFumoView>.Instance.StopFumo();
                Singleton<ClosetFumoView>.Instance.OpenView(this.fashionId);
            }
            else if (this.togRecast.value)
            {
                Singleton<ClosetRecast>.Instance.update(this.fashionId);
            }
            else
            {
                Singleton<ClosetInfuseView>.Instance.StopAuto();
                Singleton<ClosetInfuseView>.Instance.UpdateInfo(this.fashionId);
            }
 
        }


        protected override void HandleAfterOpenView()
        {

            base.HandleAfterOpenView();

            switch (this.ot)
            {
                case OpenType.Fumo:
                    this.togFumo.value = true;
                    break;

                case OpenType.Infuse:

                    // Infuse starts when function 218 is open in config; otherwise the Fumo tab
                    // opens.
                    if (GameConfig.isFuncOpen(218))
                    {
                        this.togInfuse.value = true;
                    }
                    else
                    {
                        this.togFumo.value = true;   
                    }

                    break;
                case OpenType.rescast:

                    // Recast needs both the config flag and the level check for 271; otherwise the
                    // Fumo tab opens.
                    if (GameConfig.isFuncOpen(271) && OpenLevelLimitManager.CheckOpenState(271))
                    {
                        this.togRecast.value = true; 
                    }
                    else
                    {
                        this.togFumo.value = true;
                    }

                    break;

                default:
                    break;
            }

            // The infuse and recast toggles are shown only when their function passes both checks;
            // the fumo toggle's visibility is left unchanged.
            this.togInfuse.SetActive(GameConfig.isFuncOpen(218) && OpenLevelLimitManager.CheckOpenState(218));
            this.togRecast.SetActive(GameConfig.isFuncOpen(271) && OpenLevelLimitManager.CheckOpenState(271));
        }

        protected override void HandleBeforeCloseView()
        {
            // Infuse is closed only if it is open, while fumo and recast are closed
            // unconditionally.
            if (Singleton<ClosetInfuseView>.Instance.IsOpened)
            {
                Singleton<ClosetInfuseView>.Instance.CloseView();
            }

            Singleton<ClosetFumoView>.Instance.CloseView();
            Singleton<ClosetRecast>.Instance.CloseView();
        }

        void onToggleInfuse(bool state)
        {
            if (state)
            {
                Singleton<ClosetInfuseView>.Instance.gameObject.SetActive(true);
                Singleton<ClosetInfuseView>.Instance.UpdateInfo(fashionId);
                this.labelTitle.text = LanguageManager.GetWord("ClosetEnhanceView_100");

                this.isViewClose = false;

            }
            else
            {
                // Leaving the infuse tab stops its auto mode and hides the panel object.
                Singleton<ClosetInfuseView>.Instance.StopAuto();
                Singleton<ClosetInfuseView>.Instance.gameObject.SetActive(false);
            }
        }

        void onToggleRecast(bool state)
        {
            if (state)
            {
                Singleton<ClosetRecast>.Instance.gameObject.SetActive(true);
                Singleton<ClosetRecast>.Instance.update(fashionId);
                this.labelTitle.text = LanguageManager.GetWord("ClosetEnhanceView_300");
            }
            else
            {
                // Leaving recast only hides its object; ClosetRecast is closed only when the
                // window closes.
                Singleton<ClosetRecast>.Instance.gameObject.SetActive(false);
            }
        }

        void onToggleFumo(bool state)
        {
            if (state)
            {
                Singleton<ClosetFumoView>.Instance.OpenView(fashionId);
                this.labelTitle.text = LanguageManager.GetWord("ClosetEnhanceView_200");
                this.isViewClose = false;
            }
            else
            {
                // Fumo is opened and closed as a view on each toggle change, not just shown and
                // hidden.
                Singleton<ClosetFumoView>.Instance.CloseView();
            }
        }

        public void OpenView(OpenType ot, uint fashionId)
        {
            this.ot = ot;
            this.fashionId = fashionId;

            // Clearing datalist makes initDataList rebuild it for this fashion before the base
            // OpenView runs.
            this.datalist = null;
            this.initDataList();

            OpenView();
        }
    }
}
