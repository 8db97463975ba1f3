/*
 * Builds one gem slot: an empty icon plus a lock state that compares the player's level with the
 * unlock level in RuneMode.slotUnLockLvl at this slot's index.
 */
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

namespace com.game.module.Alchemy.Gem
{
    public class GemSlotItem : MonoBehaviour
    {
        public int index;
        public bool isLock;//是否被锁
        public ItemContainer item;
        UISprite selectBG;
        public GemSlotItem(){}

        public void Init(int index)
        {
            this.selectBG = NGUITools.FindInChild<UISprite>(gameObject, "selectBG");
            this.item = gameObject.AddComponent<ItemContainer>().initContainer();
            this.item.setTipsActive(false);

            item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON);
            item.updateGoodsSprite();
            // The index must be stored before UpdateLock runs, because UpdateLock reads the unlock
            // level at this index.
            this.index = index;
            UpdateLock();
        }

        public void UpdateLock()
        {
            UILabel lvl = NGUITools.FindInChild<UILabel>(this.item.gameObject, "lab_lv");
            // For example, with an unlock level of 30 and a player at level 25, the label shows
            // Lv.30 and the slot is locked; at level 30 or above the label is hidden.
            if (RuneMode.slotUnLockLvl[index] > MeVo.instance.Level)
            {
                lvl.text = "Lv." + RuneMode.slotUnLockLvl[index];
                NGUITools.SetActive(lvl, true);
                isLock = true;
            }
            else
            {
                NGUITools.SetActive(lvl, false);
                isLock = false;
            }
        }

        public void SetSelectState(bool val)
        {
            // selectBG is only assigned in Init, so the check covers calls made before it.
            if(selectBG!=null)
                NGUITools.SetActive(selectBG, val);
        }
    }
}
