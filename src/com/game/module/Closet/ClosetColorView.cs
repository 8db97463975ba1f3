/*
 * Shows the player's role model in a spinnable container, along with a countdown for the dye that
 * is currently selected. Registering subscribes to ClosetMode's dataUpdated, builds the model once
 * and asks the server for dye info. A dye-info update then re-runs the fashion and dye check for
 * ClosetView's curSelectDyeId. CheckChange swaps the model's fashion when it differs, then either
 * starts a per-second countdown that hides the operate button, or hides the countdown and shows
 * the button. The model is attached to the container only from the load callback, after
 * RoleDisplay finishes loading.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.vo;

namespace Com.Game.Module.Closet
{
    class ClosetColorView : SimpleView
    {
        private SpinWithMouse modelSpin;

        public Com.Game.Module.Role.RoleDisplay RoleModel;
        private GameObject modelContianer;

        private GameObject colorTime;
        private UILabel time;
        private Button btnOperate;
        /// <summary>
        /// Expiry time copied from the dye info and compared against the server Timestamp on every
        /// countdown tick.
        /// </summary>
        private int overTime;

        public ClosetColorView()
        {
        }

        protected override void Init()
        {
            this.modelContianer = this.FindChild("modelContianer");
            this.modelSpin = this.FindInChild<SpinWithMouse>("modelContianer");
            this.btnOperate = this.FindInChild<Button>("btn");
            this.btnOperate.onClick = onOperateClick;

            this.colorTime = this.FindChild("label");
            this.time = this.FindInChild<UILabel>("label/label");

            // The countdown label starts hidden; checkDye decides whether it appears.
            this.colorTime.SetActive(false);
        }

        public void HideMode()
        {
            this.modelContianer.SetActive(false);
        }

        public void ShowMode()
        {
            this.modelContianer.SetActive(true);
        }

        protected override void OnRegiest()
        {
            // Subscribed here and removed in OnRemove, so updates that arrive while the view is
            // unregistered are ignored.
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            this.loadRoleMode();
            Singleton<ClosetControl>.Instance.requestDyeInfo();
        }

        protected override void OnRemove()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated; ;
        }

        void DataUpdated(object sender, int code)
        {
            // Other senders, and other update codes on the same event, are ignored.
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_DYE_INFO)
            {
                OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectDyeId);
            }
        }

        public void OnWardrobeSelect(uint id)
        {
            this.CheckChange(id);
        }

        void onOperateClick(GameObject go)
        {
            // A zero id is treated as no selection, so a message is shown instead of opening the
            // choices.
            if (Singleton<ClosetView>.Instance.curSelectDyeId == 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetColorView_100"));
                return ;
            }
            
            var dyeChoices = com.game.manager.BaseDataMgr.instance.GetDataListByType<SysWardrobeVo>();
            
            // Keeps only wardrobe entries whose dye_source is the selected id and which are not
            // display-closed as fashion; if none remain, the second message is shown instead.
            dyeChoices = dyeChoices.FindAll((o) =>
                {
                    return o.dye_source == Singleton<ClosetView>.Instance.curSelectDyeId && !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Fashion);
                });
            if (dyeChoices.Count > 0)
            {
                Singleton<ClosetColorSelect>.Instance.openView(dyeChoices);
                Singleton<ClosetView>.Instance.setDyeModeVisible(false);
            }
            else
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetColorView_200"));
            }
        }

        void CheckChange(uint id)
        {
            if (RoleModel == null)
                return;

            // Rebuilding is skipped when the id already matches the displayed fashion. A new
            // ModelControl is set first so that LoadRoleCallBack re-parents the changed model once
            // it loads.
            if (id != this.RoleModel.GetVo().fashionId)
            {
                RoleModel.modelControl = new Com.Game.Module.Role.ModelControl(LoadRoleCallBack);
                this.RoleModel.ChangeFashion(id);
            }

            checkDye(id);
        }

        void checkDye(uint id)
        {
            var vo = Singleton<ClosetMode>.Instance.dyeInfo;
            // The countdown shows only when the stored dye belongs to this id, that id is nonzero
            // and the expiry is still ahead of server time. Every other case resets to the button.
            if (vo != null && id == vo.dyeSource && vo.dyeSource != 0)
            {
                if (vo.overTime > com.game.module.SystemData.ServerTime.Instance.Timestamp)
                {
                    addTimeCount(vo.overTime);
                }
                else
                {
                    removeTimeCount();
                }
            }
            else
            {
                removeTimeCount();
            }
        }

        void addTimeCount(int overTime)
        {
            this.overTime = overTime;
            // The first tick comes after one second; the large repeat count keeps it ticking until
            // removeTimeCount cancels it.
            vp_Timer.In(1, ClosetColorViewCountDown, 100000000);
            // Remaining time is overTime minus the server Timestamp; for example, overTime 1000
            // and Timestamp 940 give 60 to format.
            this.time.text = com.game.utils.TimeUtil.GetTimeHhmmss(overTime - com.game.module.SystemData.ServerTime.Instance.Timestamp);
            this.colorTime.SetActive(true);
            this.btnOperate.SetActive(false);
        }

        void ClosetColorViewCountDown()
        {
            // Once Timestamp reaches overTime, the countdown stops and the button returns.
            if (this.overTime > com.game.module.SystemData.ServerTime.Instance.Timestamp)
            {
                this.time.text = com.game.utils.TimeUtil.GetTimeHhmmss(overTime - com.game.module.SystemData.ServerTime.Instance.Timestamp);
            }
            else
            {
                this.removeTimeCount();
            }
        }

        void removeTimeCount()
        {
            vp_Timer.CancelAll("ClosetColorViewCountDown");
            this.colorTime.SetActive(false);
            this.btnOperate.SetActive(true);
        }


        private void loadRoleMode()
        {
            // The model is built only once; destoryModel clears it so that a later registration
            // builds a fresh one.
            if (this.RoleModel == null)
            {
                this.RoleModel = new Com.Game.Module.Role.RoleDisplay();

                this.RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, 
                    0, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar,
                new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1);
            }
        }

        void LoadRoleCallBack(GameObject go)
        {
            // A load that completes after the view object is gone does nothing; otherwise the
            // loaded model becomes the spin target.
            if (this.view == null)
                return;


            this.modelSpin.target = RoleModel.GoBase.transform;
            this.modelSpin.speed = 3;
            this.SetModel();
        }

        private void SetModel()
        {
            // Requires the loaded base object. It is parented at the container origin on the Mode
            // layer and turned 180 degrees about the vertical axis.
            if (this.RoleModel != null && this.RoleModel.GoBase != null)
            {
                this.RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetLayer(this.RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void destoryModel()
        {
            if (this.RoleModel != null)
            {
                // Nulling the reference makes CheckChange return early and lets loadRoleMode
                // rebuild the model later.
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }
    }
}
