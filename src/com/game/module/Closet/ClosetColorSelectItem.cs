/*
 * Fills one row of the dye selection grid: a rotatable preview of the player's character wearing
 * the row's wardrobe item, the item icon and name, and a select button. Clicking checks that the
 * player owns the item's dye source and it has not expired, and that no dye is already in
 * progress. Only then does it open ClosetColorRation for this item and close the selection list.
 */
using System;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using PCustomDataType;
using com.game.Public.Message;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetColorSelectItem : MonoBehaviour
    {
        private SpinWithMouse modelSpin;
        public RoleDisplay RoleModel;
        private GameObject modelContianer;
        private UILabel fashionName;
        private UInt32 sourceId;
        private SysWardrobeVo vo;
        public ClosetColorSelectItem()
        {
        }

        public void Init(SysWardrobeVo vo)
        {
            this.vo = vo;
            // The row keeps the dye source id, because OnSelect checks ownership of the source
            // item and not of vo.id.
            sourceId = vo.dye_source;
            modelContianer = NGUITools.FindChild(gameObject, "modelContianer");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "modelContianer");
            fashionName = NGUITools.FindInChild<UILabel>(gameObject, "label");
            loadRoleMode(vo.id);

            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(gameObject,"item"), vo.id, ItemType.Wardrobe);
            fashionName.text = vo.name;
            // Assigning rather than adding the handler keeps one handler when the grid calls Init
            // on the same row again.
            NGUITools.FindInChild<Button>(gameObject, "btn").onClick = OnSelect;

        }

        /// <summary>
        /// The ownership and expiry check runs before the in-progress check, so a missing source
        /// shows the first message even while dyeing.
        /// </summary>
        private void OnSelect(GameObject go)
        {
            PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(sourceId);
            if (data == null||Singleton<ClosetMode>.Instance.IsOutDate(data))
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetColorSelect_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (Singleton<ClosetMode>.Instance.isDying())
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetColorSelect_200"), MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<ClosetColorRation>.Instance.openView(vo);
            Singleton<ClosetColorSelect>.Instance.CloseView();
        }

      

        /// <summary>
        /// Builds the preview only while RoleModel is null, dressed in the given fashion id with
        /// the player's current weapon and wing.
        /// </summary>
        private void loadRoleMode(uint fashion)
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole((byte)MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, fashion, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Places the model under the row's container on the "Mode" layer at the local origin,
        /// turned 180 degrees about the vertical axis, and disables the BoxCollider on its cloth
        /// object.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
