using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// Builds the goods slots that ItemContainer fills, and finds the atlas of an icon: the icon
    /// sprite is named after the icon id, the colour frame takes the quality colour.
    /// </summary>
    public class ItemManager : Singleton<ItemManager>
    {
        /// <summary>The goods id of an empty slot.</summary>
        public readonly uint EMPTY_ICON = 0;

        /// <summary>The goods id a locked slot shows (its icon is the lock); the value is chosen here.</summary>
        public readonly uint LOCK_ICON = 1;

        /// <summary>The atlases that hold goods icons, searched in this order.</summary>
        private static readonly string[] IconAtlases = { "CommonIcon", "CommonIcon1", "SkillIcon" };

        /// <summary>A slot's parts, named as ItemContainer looks them up.</summary>
        public GameObject GetItemContainer()
        {
            GameObject slot = new GameObject("ItemContainer");
            foreach (string name in new[] { ItemContainer.IC_BACKGROUND, ItemContainer.IC_EFFECT_BACKGROUND, ItemContainer.IC_COLOR_BORDER,
                ItemContainer.IC_ICON, ItemContainer.IC_LV_TAG, ItemContainer.IC_HIGHTLIGHT, ItemContainer.IC_Right_ICon })
            {
                NGUITools.AddChild<UISprite>(slot, name);
            }
            NGUITools.AddChild<UILabel>(slot, ItemContainer.IC_NUM);
            NGUITools.AddChild<UILabel>(slot, ItemContainer.IC_TRANS);
            return slot;
        }

        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            return GetAtlasFromeIconId(iconId.ToString());
        }

        /// <summary>The first icon atlas that lists the sprite; null when none does.</summary>
        public UIAtlas GetAtlasFromeIconId(string iconName)
        {
            foreach (string name in IconAtlases)
            {
                UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(name);
                if (atlas != null && atlas.GetListOfSprites().Contains(iconName)) return atlas;
            }
            return null;
        }

        public void InitItem(ItemContainer item, uint goodsId, ItemType type = ItemType.BaseGoods, PGoods goodsInfo = null)
        {
            InitItem(item.gameObject, goodsId, type, goodsInfo);
        }

        /// <summary>
        /// Shows a goods in a slot: its icon from the table of its kind (equipment, pet, medal, else item)
        /// and the colour frame of its quality; the empty goods id clears both and the count.
        /// </summary>
        public void InitItem(GameObject item, uint goodsId, ItemType type = ItemType.BaseGoods, PGoods goodsInfo = null)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(item, ItemContainer.IC_ICON);
            UISprite border = NGUITools.FindInChild<UISprite>(item, ItemContainer.IC_COLOR_BORDER);
            int iconId = 0, color = 0;
            if (goodsId != EMPTY_ICON)
            {
                if (type == ItemType.Equip)
                {
                    SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);
                    if (vo != null) { iconId = vo.icon; color = vo.color; }
                }
                else if (type == ItemType.Trump)
                {
                    SysTrumpVo vo = BaseDataMgr.instance.GetSysTrump(goodsId);
                    if (vo != null) { iconId = vo.icon; color = 1; }
                }
                else if (type == ItemType.Medal)
                {
                    SysMedal vo = BaseDataMgr.instance.GetDataById<SysMedal>(goodsId);
                    if (vo != null) { iconId = vo.icon; color = vo.color; }
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
                    if (vo != null) { iconId = vo.icon; color = vo.color; }
                }
            }
            if (icon != null)
            {
                icon.gameObject.SetActive(iconId != 0);
                if (iconId != 0) icon.SetItemIcon(iconId);
            }
            if (border != null)
            {
                border.gameObject.SetActive(color != 0);
                if (color != 0) border.color = ColorUtils.colors[Mathf.Clamp(color, 1, ColorUtils.colors.Length) - 1];
            }
            if (goodsId == EMPTY_ICON)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, ItemContainer.IC_NUM), false);
            }
        }

        /// <summary>Shows an owned pet in a slot by its unique id (the pet's table id comes from TrumpMode); an unknown id clears the slot.</summary>
        public void InitItemByUId(GameObject item, uint uid, ItemType type)
        {
            com.game.vo.TrumpVo vo = type == ItemType.Trump ? Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpById(uid) : null;
            InitItem(item, vo != null ? vo.pTrump.trumpId : EMPTY_ICON, type);
        }
    }
}
