/*
 * Shows one pet slot in the battle pet bar: the pet's icon, an HP slider and a revive countdown
 * shade. A click on the pet button calls that pet back to its master. setInfo binds or clears the
 * TrumpVo. The select property grays the icon and disables the button's collider for slots outside
 * the active group. ShowPetDead, UpdatePetRelive and HidePetDead drive the death display.
 * BattlePetView owns these items and forwards per-pet updates to them by id.
 */
using com.game.consts;
using com.game.ui;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Trump;
using com.u3d.bases.display;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.game.Public.Message;

namespace com.game.module.battle
{
    public class BattlePetItemView : SimpleView
    {
        /** 宠物血条 */
        private UISlider hp_bar;

        /** 宠物icon */
        private UISprite spriteIcon;

        /** 宠物对应的技能按钮 */
        private Button trumpGO;

        /** 宠物CD动画 */
        private UISprite cd_shade;
        /** 宠物CD动画时间 */
        private UILabel cd_txt;

        /// <summary>
        /// Null means the slot is empty; every handler checks it before using pet data.
        /// </summary>
        public TrumpVo vo;
        public bool _select = false;

        protected override void Init()
        {
            hp_bar = FindInChild<UISlider>("sld_hp");
            trumpGO = FindInChild<Button>("trump");
            // Clicking the pet button calls ChangePetMode.
            trumpGO.onClick = ChangePetMode;
            spriteIcon = FindInChild<UISprite>("trump/icon");

            cd_shade = FindInChild<UISprite>("CD/CD_shade");
            // The countdown shade and its label start hidden and are shown only by the death
            // methods.
            NGUITools.SetActive(cd_shade, false);

            cd_txt = FindInChild<UILabel>("CD/txt");
            NGUITools.SetActive(cd_txt, false);
        }

        private void ChangePetMode(GameObject go)
        {
            if (vo == null)
            {
                return;
            }
            // Looks the pet up among the local player's pets by id; nothing happens if it is not
            // on the map.
            PetDisplay display = AppMap.Instance.me.GetPetDisplay((uint)vo.Id);
            if (display != null)
            {
                display.ReturnToMaster();
            }

        }

        public void setInfo(TrumpVo trump)
        {
            this.vo = trump;
            trumpGO.SetActive(vo != null);
            if (this.vo != null)
            {
                NGUITools.SetActive(spriteIcon, true);
                // InitItem fills the button's visuals from the pet's trumpId.
                Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(trumpGO.gameObject, vo.trumpId, ItemType.Trump);
                hp_bar.SetActive(true);
                UpdateHp(this.vo);
            }
            else
            {
                // Clearing a slot also deselects it, which disables the button's collider.
                select = false;
                hp_bar.SetActive(false);
                NGUITools.SetActive(spriteIcon, false);
                HidePetDead();
            }

        }

        public void UpdateHp(TrumpVo trumpVo)
        {
            // Tweens the slider over 0.5 s to the HP ratio. Example: CurHp 300 of Hp 1200 slides
            // to 0.25.
            TweenSlider.Begin(hp_bar.gameObject, 0.5f, trumpVo.CurHp * 1.0f / trumpVo.Hp);

            // Any positive HP ends the death display, so an HP update after a revive clears the
            // gray icon.
            if (trumpVo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        /// <summary>
        /// 显示亡骸
        /// </summary>
        /// <param name="count">剩余炮灰次数 如果剩余次数为0  隐藏倒计时 否则显示倒数时间</param>
        public void ShowPetDead(int count)
        {
            // 倒数读满
            cd_shade.GetComponent<UISprite>().fillAmount = 1;
            // With count 0 the shade and number stay hidden, but the icon is still grayed.
            NGUITools.SetActive(cd_shade, count > 0);

            NGUITools.SetActive(cd_txt, count > 0);
            SetPetIconGray(true);
        }

        /// <summary>
        /// 显示亡骸倒计时
        /// </summary>
        public void UpdatePetRelive(float percent, int count)
        {
            NGUITools.SetActive(cd_shade, true);
            cd_shade.GetComponent<UISprite>().fillAmount = percent;
            cd_txt.text = count.ToString();
            // If the pet is already alive again, the countdown just shown is cleared at once.
            if (this.vo != null && this.vo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        /// <summary>
        /// 隐藏亡骸
        /// </summary>
        public void HidePetDead()
        {
            NGUITools.SetActive(cd_shade, false);
            NGUITools.SetActive(cd_txt, false);

            // Removes the gray regardless of the select state.
            SetPetIconGray(false);
        }

        /// <summary>
        /// 设置宠物置灰
        /// </summary>
        public void SetPetIconGray(bool value)
        {
            NGUITools.SetSpriteGray(spriteIcon, value);
        }

        public bool select
        {
            get
            {
                return _select;
            }
            set
            {
                _select = value;
                // Example: selected with CurHp 0 stays gray; unselected is gray whatever the HP;
                // only a selected living pet is in full color.
                SetPetIconGray(!_select || (vo != null && vo.CurHp == 0));
                // Only slots in the active group accept clicks.
                trumpGO.GetComponent<BoxCollider>().enabled = _select;
            }
        }
    }
}
