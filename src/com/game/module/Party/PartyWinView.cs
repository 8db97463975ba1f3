/*
 * Shows a result panel with a character model built from appearance ids and a text chosen by
 * isBest, and closes itself 5 seconds after opening. OpenView(list, isBest) decodes the ids and
 * then opens the view; HandleAfterOpenView starts the timer, builds the model and sets the text.
 * The model loads asynchronously, and LoadRoleCallBack parents, orients and sizes it under the
 * mode container and hands it to the spin control. A pet id replaces the role entirely; otherwise
 * the player's job is shown with the given fashion and wings, on a mount if one is set.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using com.net;
using Proto;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyWinView : BaseView<PartyWinView>
    {
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private BaseDisplay RoleModel = null;

        private SpinWithMouse modelSpin;

        private GameObject goModelContainer;

        private UILabel desc;

        public override string url
        {
            get { return "UI/Party/PartyWinView.assetbundle"; }
        }
  
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            desc = FindInChild<UILabel>("desc");
        }

        private float closeTime;

        protected override void HandleAfterOpenView()
        {
            // realtimeSinceStartup ignores the time scale, so the 5-second close holds even while
            // game time is slowed or paused; Update checks it every frame.
            closeTime = Time.realtimeSinceStartup + 5;
            loadRoleMode();

            if (isBest)
            {
                desc.text = LanguageManager.GetWord("PartyWinView_100");
            }
            else
            {
                desc.text = LanguageManager.GetWord("PartyWinView_200");
            }
        }


        /// <summary>
        /// 载入模型
        /// </summary>
        private void loadRoleMode()
        {
            // A model from a previous open is disposed before a new one is built.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            RoleModel = new RoleDisplay();
       
            //加载宠物
            if (petId > 0)
            {
                var playerVo = new PlayerVo();
                playerVo.ModelLoadCallBack = ChangeBodyCallback;
                DisplayCreater.SetPetChangeVo(playerVo, petId);
                RoleModel.SetVo(playerVo);
                return;
            }

            //主角
            ((RoleDisplay)RoleModel).CreateRole(MeVo.instance.job, 0, 0, fashionId, 0, wingId, 0, LoadRoleCallBack, 1);
    
            //加载坐骑
            if (mountId > 0)
            {
                // The mount is added with the image_size from its SysMount entry.
                SysMount dataById = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                RoleModel.ChangeMount(mountId, 3, 0, (uint)dataById.image_size);
            }
        }

        /// <summary>
        /// Adapts the pet's load callback to LoadRoleCallBack, which does not use its GameObject
        /// argument.
        /// </summary>
        private void ChangeBodyCallback(BaseDisplay player)
        {
            LoadRoleCallBack(null);
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Loading can finish after the view is destroyed; a destroyed GameObject tests false
            // in Unity, so nothing is touched then.
            if (!gameObject)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // The model sits at the container origin, turned 180 degrees about the vertical
                // axis (270 when mounted, set below), on the Mode layer.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
               NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));

                RoleModel.ShowHideWeapon(false);
                if (RoleModel.GoCloth)
                {
                    ActionMgr refreshAction = RoleModel.GoCloth.GetComponent<ActionMgr>();
                    if (refreshAction)
                    {
                        // Plays the idle action at once and disables the clothing's collider; the
                        // clothing stays visible only when there is no mount.
                        refreshAction.SetImmediately("idel");
                    }
                    BoxCollider collider = RoleModel.GoCloth.GetComponent<BoxCollider>();
                    if (collider)
                    {
                        collider.enabled = false;
                    }
                    RoleModel.GoCloth.SetActive(mountId == 0);//坐骑的 拿掉衣服
                }

                if (mountId > 0)//坐骑要转
                {
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(270, Vector3.up);
                }
                if (petId > 0)
                {
                    SysTrumpVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpVo>(petId);
                    // Pets are scaled by image_size as a percentage, so 150 gives 1.5 times the
                    // loaded scale.
                    RoleModel.GoBase.transform.localScale *= dataById.image_size * 0.01f;
                }
            }
        }

   

        /// <summary>
        /// Disposes the model when the view is cleared.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }

        public override void Update()
        {
            if (Time.realtimeSinceStartup>closeTime)
            {
                CloseView();
            }
        }

        private bool isBest;

        private uint fashionId;
        private uint wingId = 0;
        private uint mountId = 0;
        private uint petId = 0;
        /// <summary>
        /// Keys 1 to 4 set the wing, fashion, mount and pet ids. Other keys are ignored, missing
        /// ones stay 0 because every id is reset first, and if a key repeats the last entry wins.
        /// </summary>
        public void OpenView(List<PCustomDataType.PKeyValue> appearances,bool isBest)
        {
            this.isBest = isBest;
            wingId = 0;
            fashionId = 0;
            mountId = 0;
            petId = 0;
            foreach (PCustomDataType.PKeyValue keyValue in appearances)
            {
                switch (keyValue.key)
                {
                    case 1:
                        wingId = keyValue.val;
                        break;
                    case 2:
                        fashionId = keyValue.val;
                        break;
                    case 3:
                        mountId = keyValue.val;
                        break;
                    case 4:
                        petId = keyValue.val;
                        break;
                }
            }
            OpenView();
        }

    }
}
