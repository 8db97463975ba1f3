/*
 * Shows the two guild names and scores at the top of the battle screen during a buff war. TryOpen
 * is the entry point the battle view calls. It opens the panel only when the current map is a buff
 * war. While the panel's handlers are registered, each UPDATE_BUFF_WAR_INFO event raised by
 * ManorMode rewrites the four labels from the message it carries.
 */
using UnityEngine;
using Proto;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.module.battle;
using com.game.utils;

namespace com.game.module.Manor
{
    class ManorBuffWar : BaseView<ManorBuffWar>,BattleViewNode
    {
        UILabel jifen_l;
        UILabel jifen_r;
        UILabel name_l;
        UILabel name_r;

        protected override void Init()
        {
            jifen_l = FindInChild<UILabel>("jifen_l");
            jifen_r = FindInChild<UILabel>("jifen_r");

            name_l = FindInChild<UILabel>("name_l");
            // Names start blank so no old text shows before the first score message arrives.
            name_l.text = null;
            name_r = FindInChild<UILabel>("name_r");
            name_r.text = null;
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsManorBuffWar)
            {
                // The battle top view is opened before this panel. On any other map the panel is
                // closed and false is returned.
                battle.OpenTopView();
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// ManorMode raises other codes on the same event, so only the buff war code is handled
        /// here. Its param is always the message that ManorMode.BuffWarInfo was given.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == ManorMode.UPDATE_BUFF_WAR_INFO)
            {
                ManorBuffWarInfoMsg_104_4 msg = (ManorBuffWarInfoMsg_104_4)param;

                // The "[b]" prefix is NGUI bold markup. The scores become text through string
                // concatenation.
                name_l.text = "[b]" + msg.guildName1;
                name_r.text = "[b]" + msg.guildName2;
                jifen_l.text = "[b]" + msg.score1;
                jifen_r.text = "[b]" + msg.score2;
            }
        }
    }
}
