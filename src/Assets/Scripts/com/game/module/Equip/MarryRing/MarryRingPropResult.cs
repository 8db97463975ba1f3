/*
 * Result panel shown after a draw. It displays the drawn property from MarryRingMode, and its two
 * buttons call sendStrength with mode 1 and no index list, passing false from btn_junk and true
 * from btn_strength.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingPropResult : BaseView<MarryRingPropResult>
    {
        private UILabel attr;
        private Button btn_junk;
        private Button btn_strength;

        protected override void Init()
        {
            btn_junk = FindInChild<Button>("btn_junk");
            btn_strength = FindInChild<Button>("btn_strength");

            btn_junk.onClick = onJunk;
            btn_strength.onClick = onStrength;
            attr = FindInChild<UILabel>("reward/prop");
        }

        private void onJunk(GameObject go)
        {
            Singleton<MarryRingControl>.Instance.sendStrength(false, 1, null);
        }

        private void onStrength(GameObject go)
        {
            Singleton<MarryRingControl>.Instance.sendStrength(true, 1, null);
        }

        /// <summary>
        /// The parent calls this only when a position is drawn and no draw animation is running.
        /// </summary>
        public void updateView()
        {
            attr.text = Singleton<MarryRingMode>.Instance.getDrawPropDesc();
        }

    }
}
