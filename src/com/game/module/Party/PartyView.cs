/*
 * Shows the party entry panel. It has status text from PartyMode's state, the bag count of the
 * required item, and a model of the local player in a fashion and wing picked by job. The status
 * text and the go button's enabled state are set in UpdateState on open and again on each
 * UPDATE_STATE event. Go opens a guide to obtain the item when none is held, and changes scene
 * otherwise. The model is rebuilt on each open and disposed in Clear.
 */
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.module.map;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Rules;

namespace com.game.module.Party
{
    class PartyView : BaseView<PartyView>
    {
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private GameObject goModelContainer;

        private Button btn_go;

        private UILabel labstartTime;
        private UILabel labneed;
        private UISprite needSp;

        /// <summary>
        /// Indexed by job minus 1. Job 1 takes 1022 and 2004, so job must be between 1 and 3.
        /// </summary>
        private uint[] fashionIds = new uint[] { 1022, 1023, 1024 };
        private uint[] WingIds = new uint[] { 2004, 2005, 2006 };
        private uint itemId = 100121;

        public override string url//声明资源地址
        {
            get { return "UI/Party/PartyView.assetbundle"; }
        }

        public override ViewLayer layerType//设置面板出现位置
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy //关闭时是否销毁
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 230; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            FindInChild<Button>("rule").onClick = (obj) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");

            labstartTime = FindInChild<UILabel>("startTime");
            labneed = FindInChild<UILabel>("need");
            needSp = FindInChild<UISprite>("need/bg2");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = OnGo;
        }

        protected override void HandleAfterOpenView()
        {
            needSp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            needSp.spriteName = "300088";
            // Shown as bag count over one, for example "0/1".
            labneed.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId) + "/1";
            UpdateState();
            loadRoleMode();
        }


        /// <summary>
        /// Disposes any earlier model before creating a new one, so repeated opens keep only one
        /// model.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            RoleModel = new RoleDisplay();
            uint fashionId = fashionIds[MeVo.instance.job - 1];
            uint wingId = WingIds[MeVo.instance.job - 1];
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, fashionId, 0, wingId, 0, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1);
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The load can finish after the view is destroyed. Unity's null check on gameObject
            // stops the work then.
            if (!gameObject)
                return;
            // The spin control gets a speed of 3 and rotates the model's base object.
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                // Starts the idle action at once and turns off the cloth collider and the weapon,
                // so the display model stays still.
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                RoleModel.ShowHideWeapon(false);
                
            }
        }


        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }
        private void UpdateState()
        {
            // Go can only be pressed once the party has started.
            btn_go.isEnabled = Singleton<PartyMode>.Instance.IsStart;

            if (Singleton<PartyMode>.Instance.IsStart)
            {

                // Round 0 and round 15 each have their own text. Any other round is inserted into
                // PartyView_300.
                if (Singleton<PartyMode>.Instance.State.round == 0)
                {
                    labstartTime.text =string.Format(LanguageManager.GetWord("PartyView_100")) ;
                }
                else if (Singleton<PartyMode>.Instance.State.round == 15)
                {
                    labstartTime.text =LanguageManager.GetWord("PartyView_200");
                }
                else
                {
                    labstartTime.text =string.Format(LanguageManager.GetWord("PartyView_300"),Singleton<PartyMode>.Instance.State.round) ;
                }
            }
            else
            {
                labstartTime.text =LanguageManager.GetWord("PartyView_400");
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == PartyMode.UPDATE_STATE)
            {
                UpdateState();
            }
        }

        private void OnGo(GameObject obj)
        {
            // Checks the count again on click, because the bag may have changed since the panel
            // opened.
            int need = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId);
            if (need <= 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                return;
            }
            // Only reached when at least one of the item is in the bag.
            Singleton<com.game.module.map.MapMode>.Instance.changeScene(97103, true);
        }
    }
}
