/*
 * Shows a rotatable 3D preview of a pet, a role outfit piece or a mount, chosen by the goods id
 * passed to OpenView. After the view opens, the model holder is placed and the model is built
 * asynchronously. The load callback parents the model under the holder, puts it on the TopUI layer
 * and hands its transform to the SpinWithMouse so the player can turn it. Closing disposes the
 * model and clears the mount flag, so the next open builds a fresh one.
 */
namespace Assets.Scripts.com.game.module.Preview
{
    using global::com.game.module.test;
    using global::com.game.vo;
    using global::com.game.data;
    using global::com.u3d.bases.display;
    using global::com.u3d.bases.display.character;
    using global::com.u3d.bases.loader;
    using System;
    using UnityEngine;

    using Object = UnityEngine.Object;
    using global::com.game.manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;
    using global::com.game.utils;

    public class ModelPreview : BaseView<ModelPreview>
    {
        private BaseDisplay Model;

        private SpinWithMouse modelSpin;

        private GameObject PreViewGo;

        /// <summary> 概率显示在底边 </summary>
        private bool isMoveUI;

        private uint goodsId;

        private bool isMountModel;// 当前是否展示坐骑

        #region Override
        public override string url
        {
            get { return "UI/Preview/ModelPreview.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            PreViewGo = gameObject.FindChild("model");
            modelSpin = PreViewGo.FindInChild<SpinWithMouse>("rolebackgroundl");
        }

        #endregion
        public void OpenView(uint goodsId, bool isMoveUI = false)
        {
            this.goodsId = goodsId;
            this.isMoveUI = isMoveUI;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // isMoveUI shifts the model holder to a second spot, further left and higher than the
            // default.
            if(isMoveUI)
            {
                PreViewGo.transform.localPosition = new Vector3(-328f, 48f, 0);
            }
            else
            {
                PreViewGo.transform.localPosition = new Vector3(-200f, 0f, 0);
            }
            creatModel();
        }

        protected override void HandleBeforeCloseView()
        {
            if (Model != null)
            {
                // Dispose releases the loaded model, and nulling it makes the next open build a
                // new model instead of only rotating the old one.
                Model.Dispose();
                Model = null;
            }
            // Cleared here so that a later role or pet preview is not hidden as if it were a
            // mount.
            isMountModel = false;
        }
        
        private void creatModel()
        {
            // The number of digits in goodsId picks the kind of model: 3 digits a pet, 4 a
            // wardrobe item on the player's character, 5 a mount. Any other length shows nothing.
            switch(goodsId.ToString().Length)
            {
                // 宠物
                case 3:
                    creatPet();
                    break;
                // 角色
                case 4:
                    createRoleModel();
                    break;
                // 坐骑
                case 5:
                    creatMount();
                    break;
            }
        }

        private void createRoleModel()
        {
            // A model that already exists is not rebuilt; only its rotation is reset.
            if (Model == null)
            {
                Model = new RoleDisplay();
                // Starts from what the player wears now, so only the previewed slot changes.
                uint weaponId = MeVo.instance.WeaponId;
                uint fashionId = MeVo.instance.fashionId;
                uint wingId = 0;
                SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(goodsId);
                if (wardrobeVo.type == 2u)// 服饰
                {
                    // Fashion rows are per job. When the row's job differs from the player's, the
                    // job offset is added to goodsId, so goodsId 2001 with job 3 becomes 2003.
                    fashionId = wardrobeVo.job == MeVo.instance.job ? goodsId : goodsId + (uint)(MeVo.instance.job - 1);
                }
                else if (wardrobeVo.type == 1u)// 武器
                {
                    weaponId = goodsId;
                }
                else if (wardrobeVo.type == 3u)// 翅膀
                {
                    wingId = goodsId;
                }
                (Model as RoleDisplay).CreateRole(MeVo.instance.job, weaponId, 0, fashionId, 0, wingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
            else
            {
                Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            }
        }

        private void creatMount()
        {
            if (Model == null)
            {
                // Set before loading so that SetModelPosition hides the rider's parts once the
                // model arrives.
                isMountModel = true;
                Model = new RoleDisplay();
                (Model as RoleDisplay).CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack);
                Model.ChangeMount(goodsId);
            }
            else
            {
                Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            }
        }

        private void creatPet()
        {
            if (Model == null)
            {
                TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(goodsId, 1);
                // The callback is set before the pet is created, so it is in place when loading
                // finishes.
                trumpVo.ModelLoadCallBack = LoadRoleCallBack;
                Model = PetDisplay.CreatePet(trumpVo);
            }
            else
            {
                Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Loading is asynchronous; if the view's object has been destroyed in the meantime,
            // the model is left unplaced.
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3f;
            SetModelPosition();
        }

        /// <summary>
        /// Does the same as the overload above, for callbacks that pass the display instead of its
        /// object.
        /// </summary>
        private void LoadRoleCallBack(BaseDisplay go)
        {
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3f;
            SetModelPosition();
        }

        private void SetModelPosition()
        {
            if (Model != null && Model.GoBase != null)
            {
                Model.GoBase.transform.parent = PreViewGo.transform;
                NGUITools.SetActive(Model.GoBase, true);
                // The model is parented under the holder, lowered by 104 units, turned 180° about
                // the vertical axis, and moved with all its children onto the TopUI layer.
                Model.GoBase.transform.localPosition = new Vector3(0f, -104f, 0f);
                Model.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                NGUITools.SetLayer(Model.GoBase, LayerMask.NameToLayer("TopUI"));
                Model.GoCloth.GetComponent<BoxCollider>().enabled = false;
                if (Model.GoMount != null)
                {
                    Model.GoMount.GetComponent<BoxCollider>().enabled = false;
                }
                // 展示坐骑的时候，不应该显示人物，解决方案，隐藏所有的子对象
                if (isMountModel)
                {
                    for (int i = 0; i < Model.GoCloth.transform.childCount; i++)
                    {
                        Model.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
