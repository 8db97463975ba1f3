/*
 * A friend row component: init caches the name label and icon sprite, and setInfo fills them from
 * a PRelationInfo. setInfo also keeps that record in info, so SilkRoadHelpView's toggle handler
 * can later read the friend's roleId from the row.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
    class Friend : MonoBehaviour
    {
        private UISprite spIcon;
        private UILabel labelName;
        public PRelationInfo info;

        /// <summary>
        /// Must run before setInfo, because setInfo writes straight to the label and sprite cached
        /// here.
        /// </summary>
        public void init()
        {
            labelName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            spIcon = NGUITools.FindInChild<UISprite>(gameObject, "icon");
        }

        public void setInfo(PRelationInfo vo)
        {
            gameObject.SetActive(true);
            info = vo;
            labelName.text = info.name;
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
        }
    }
}
