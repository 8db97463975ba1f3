/*
 * Sends the guard requests of protocol module 63 and handles the server replies. NetListener binds
 * each reply to its handler. Each handler decodes its message and shows the error code when it is
 * non-zero. Otherwise it writes into GuardSpriteMode.guardInfo or passes the message to a
 * GuardSpriteMode method, which raises the event the views listen for. Request methods write their
 * body with Module_63 and send it under module 63 and the matching sub-command. Equip and
 * sublimation replies also reinitialise the player's guard skill controller.
 */
using UnityEngine;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.Public;
using com.game.data;
using com.game.manager;
using com.game.cmd;
using Proto;
using PCustomDataType;
using com.game.module.effect;
using com.game.vo;
using com.game.Public.Confirm;

using com.game.Public.LocalVar;
using com.game.module.fight.arpg;
using Com.Game.Module.Guild;
using com.game.module.map;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteControl : BaseControl<GuardSpriteControl>
    {
        protected override void NetListener()
        {
            // Each key equals 63 × 256 plus the sub-command in the handler's name. For example, 63
            // × 256 + 7 = 16135 is bound to Func_63_7.
            AppNet.main.addCMD("16129", Func_63_1);
            AppNet.main.addCMD("16130", Func_63_2);
            AppNet.main.addCMD("16131", Func_63_3);
            AppNet.main.addCMD("16132", Func_63_4);
            AppNet.main.addCMD("16133", Func_63_5);
            AppNet.main.addCMD("16134", Func_63_6);
            AppNet.main.addCMD("16137", Func_63_9);
            AppNet.main.addCMD("16135", Func_63_7);
            AppNet.main.addCMD("16136", Func_63_8);
        }

        private void Func_63_6(INetData data)
        {
            // The waiting view closes before the message is decoded, so it closes on success and
            // on error alike.
            Singleton<WaitingView>.Instance.CloseView();
            GuardSublimateMsg_63_6 msg = new GuardSublimateMsg_63_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<GuardSpriteMode>.Instance.UpdateSublimationInfo(msg);
                // The skill controller is rebuilt only after the guard's skill fields are updated,
                // so it reads the new skill.
                AppMap.Instance.me.Controller.m_GuardSkillController.Init();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Func_63_5(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GuardRefreshRefineMsg_63_5 msg = new GuardRefreshRefineMsg_63_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<GuardSpriteMode>.Instance.UpdateGuardRefine(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Func_63_4(INetData data)
        {
            GuardUpgradeMsg_63_4 msg = new GuardUpgradeMsg_63_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The level is changed in place on the shared guardInfo. When no active guard has
                // the id, no event is raised at all.
                PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find(kv => kv.id == msg.guardId);
                if (guard != null)
                {
                    guard.lvl = msg.lvl;
                    // UPDATE_GUARD_INFO refreshes the views, and UPDATE_UPGRADE_RESULT true
                    // signals success to whoever waits on the upgrade.
                    Singleton<GuardSpriteMode>.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_GUARD_INFO, Singleton<GuardSpriteMode>.Instance.guardInfo);
                    Singleton<GuardSpriteMode>.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_UPGRADE_RESULT, true);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                // A failure still publishes UPDATE_UPGRADE_RESULT, with false, so listeners are
                // not left waiting.
                Singleton<GuardSpriteMode>.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_UPGRADE_RESULT, false);
            }
        }

        private void Func_63_1(INetData data)
        {
            GuardInfoMsg_63_1 msg = new GuardInfoMsg_63_1();
            msg.read(data.GetMemoryStream());
            // The whole guard state is replaced, and every later handler mutates this object.
            Singleton<GuardSpriteMode>.Instance.guardInfo = msg;
            Singleton<GuardSpriteMode>.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_GUARD_INFO, msg);
        }

        public void ReqGuardInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_1(stream);
            AppNet.gameNet.send(stream, 63, 1);
        }

        public void ReqActiveGuard(byte id)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_2(stream, id);
            AppNet.gameNet.send(stream, 63, 2);
        }

        private void Func_63_2(INetData data)
        {
            GuardActiveMsg_63_2 msg = new GuardActiveMsg_63_2();
            msg.read(data.GetMemoryStream());
            // Only failures are handled here; a successful activation changes no local state in
            // this method.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void ReqEquiptGuard(byte id)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_3(stream, id);
            AppNet.gameNet.send(stream, 63, 3);
        }

        public void ReqUp(byte guardId, byte isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_4(stream, guardId, isAutoBuy);
            AppNet.gameNet.send(stream, 63, 4);
        }

        private void Func_63_3(INetData data)
        {
            GuardEquipMsg_63_3 msg = new GuardEquipMsg_63_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // equippedId is updated before the skill controller is rebuilt, so the rebuild
                // sees the new guard.
                Singleton<GuardSpriteMode>.Instance.guardInfo.equippedId = msg.guardId;
                AppMap.Instance.me.Controller.m_GuardSkillController.Init();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void GetCostInfo()
        {
            // Opens the waiting view, which Func_63_8 closes when the cost reply arrives. The
            // request has an empty body.
            Singleton<WaitingView>.Instance.OpenView();
            AppNet.gameNet.send(new MemoryStream(), 63, 8);
        }

        private void Func_63_8(INetData data)
        {
            GuardCastCostMsg_63_8 msg = new GuardCastCostMsg_63_8();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<GuardSpriteMode>.Instance.UpdateZhuxinCostInfo(msg.list);
        }

        private void Func_63_9(INetData data)
        {
            GuardOneKeyCastMsg_63_9 msg = new GuardOneKeyCastMsg_63_9();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The reply carries total cast values, which UpdateZhuxinOnekey turns back into
                // increments.
                Singleton<GuardSpriteMode>.Instance.UpdateZhuxinOnekey(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void ZhuxinOneKey(byte id, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            Module_63.write_63_9(stream, id, pos);
            AppNet.gameNet.send(stream, 63, 9);
        }

        public void Zhuxin(byte id, byte pos, byte type)
        {
            var ms = new MemoryStream();
            Module_63.write_63_7(ms, id, pos, type);
            AppNet.gameNet.send(ms, 63, 7);
        }

        private void Func_63_7(INetData receiveData)
        {
            GuardCastMsg_63_7 msg = new GuardCastMsg_63_7();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<GuardSpriteMode>.Instance.UpdateZhuxin(msg.guardId, msg.pos, msg.castAddList);
            }
            else
            {
                // Auto casting is stopped before the error is shown, so a repeated automatic cast
                // ends on the first failure.
                Singleton<GuardSpriteMode>.Instance.StopAutoZhuxin();
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
