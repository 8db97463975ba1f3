/*
 * Connects the pet fight screens to the server under module 105. NetListener binds nine incoming
 * command ids to the Fun_105_ handlers. Each handler reads its message from the data stream and
 * passes it to TrumpFightMode or opens a view. Each Request method writes its payload with the
 * matching Module_105 writer and sends it as module 105 with the sub id of the same number. That
 * number also matches the message type read by the Fun_105_ handler of the same number.
 */
using System.Collections.Generic;
using com.game;
using System.IO;
using com.game.module.test;
using com.game.module.Trump;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Com.Game.Module.TrumpFight
{
    class TrumpFightControl : BaseControl<TrumpFightControl>
    {
        protected override void NetListener()
        {
            // Each command id string is bound to one handler. The handlers are private and are
            // reached only through these bindings.
            AppNet.main.addCMD("26881", Fun_105_1);
            AppNet.main.addCMD("26882", Fun_105_2);
            AppNet.main.addCMD("26883", Fun_105_3);
            AppNet.main.addCMD("26884", Fun_105_4);
            AppNet.main.addCMD("26885", Fun_105_5);
            AppNet.main.addCMD("26886", Fun_105_6);
            AppNet.main.addCMD("26887", Fun_105_7);
            AppNet.main.addCMD("26888", Fun_105_8);
            AppNet.main.addCMD("26889", Fun_105_9);
        }

        void Fun_105_1(INetData data)
        {
            PetBattleActivityInfoMsg_105_1 msg = new PetBattleActivityInfoMsg_105_1();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpFightMode>.Instance.OnActiveInfo(msg); 
        }

        public void RequestMyInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_105.write_105_2(stream);
            AppNet.gameNet.send( stream, 105, 2);
        }

        void Fun_105_2(INetData data)
        {
            PetBattleInfoMsg_105_2 msg = new PetBattleInfoMsg_105_2();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpFightMode>.Instance.updateMyInfo(msg); 
        }

        /// <summary>
        /// page defaults to 1, so a caller passing only section asks for the first page.
        /// </summary>
        public void RequestRankInfo(byte section, byte page = 1)
        {
            MemoryStream stream = new MemoryStream();
            Module_105.write_105_3(stream, section, page);
            AppNet.gameNet.send( stream, 105, 3);
        }

        void Fun_105_3(INetData data)
        {
            PetBattleRankMsg_105_3 msg = new PetBattleRankMsg_105_3();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpFightMode>.Instance.updateRank(msg); 
        }

        public void RequestMatch()
        {
            MemoryStream stream = new MemoryStream();
            Module_105.write_105_4(stream);
            AppNet.gameNet.send( stream, 105, 4);
        }

        void Fun_105_4(INetData data)
        {
            PetBattleStartMatchMsg_105_4 msg = new PetBattleStartMatchMsg_105_4();
            msg.read(data.GetMemoryStream());
            // Codes 0 and 10502 both count as success and raise update 3. Any other code is shown
            // as an error.
            if(msg.code == 0 || msg.code == 10502)
            {
                Singleton<TrumpFightMode>.Instance.DataUpdate(3); 
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            
        }

        public void RequestCancelMatch()
        {
            MemoryStream stream = new MemoryStream();
            Module_105.write_105_5(stream);
            AppNet.gameNet.send( stream, 105, 5);
        }

        void Fun_105_5(INetData data)
        {
            PetBattleStopMatchMsg_105_5 msg = new PetBattleStopMatchMsg_105_5();
            msg.read(data.GetMemoryStream());
            // Only code 0 counts as success here, raising update 4. Any other code is shown as an
            // error.
            if (msg.code == 0)
            {
                Singleton<TrumpFightMode>.Instance.DataUpdate(4); 
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            
        }

        void Fun_105_6(INetData data)
        {
            PetBattleMatchInfoMsg_105_6 msg = new PetBattleMatchInfoMsg_105_6();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpFightMode>.Instance.OnMatch(msg); 
        }

        public void RequestChangePos(List<uint> petArray)
        {
            MemoryStream stream = new MemoryStream();
            Module_105.write_105_7(stream, petArray);
            AppNet.gameNet.send( stream, 105, 7);
        }

        void Fun_105_7(INetData data)
        {
            PetBattleChangeSeqMsg_105_7 msg = new PetBattleChangeSeqMsg_105_7();
            msg.read(data.GetMemoryStream());
            // A successful reply changes nothing on the client; only a failure is reported.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_105_8(INetData data)
        {
            PetBattleBattleInfoMsg_105_8 msg = new PetBattleBattleInfoMsg_105_8();
            msg.read(data.GetMemoryStream());
            // Stores the battle info in TrumpFightMode first, then opens TrumpFightRound. Every
            // 105_8 message does both.
            Singleton<TrumpFightMode>.Instance.updateBattleInfo(msg);
            Singleton<TrumpFightRound>.Instance.OpenView(); 
        }

        void Fun_105_9(INetData data)
        {
            // Opens the result view with the message and sets AutoMate, then scans the list for
            // the local player's entry by role id. A notice is shown only when that entry has
            // result 1 and reason 1. The scan stops at the first matching role either way, and
            // nothing is shown if the player has no entry.
            PetBattleBattleResultMsg_105_9 msg = new PetBattleBattleResultMsg_105_9();
            msg.read(data.GetMemoryStream());
            Singleton<TrumpFightResult>.Instance.OpenView(msg);
            Singleton<TrumpFightMode>.Instance.AutoMate = true;
            foreach (PCustomDataType.PPetBattleResult result in msg.list)
            {
                if (result.roleId == MeVo.instance.Id)
                {
                    if (result.result == 1 && result.reason == 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpFightControl_100"), MessageManager.ShowType.NORMAL);
                    }
                    break;
                }
            }
        }
    }
}
