/*
 * Handles the network side of the ShenMoDian challenge: it registers handlers for four server
 * commands and sends the matching module 64 requests. Info replies are clamped and stored in
 * ShenMoDianMode, which then notifies its listeners. Result replies freeze every player's AI and
 * play a win or loss effect; when the effect finishes, the player leaves the copy. Buy-count
 * replies update the stored count only when info has already been loaded.
 */
using com.net.interfaces;
using System.IO;
using com.game;
using Proto;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game.module.map;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Arena;
using Com.Game.Module.Copy;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using System;

namespace com.game.module.ShenMoDian
{
    public class ShenMoDianControl : BaseControl<ShenMoDianControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("16385", Fun_64_1);
            AppNet.main.addCMD("16386", Fun_64_2);
            AppNet.main.addCMD("16387", Fun_64_3);
            AppNet.main.addCMD("16388", Fun_64_4);
        }

        /// <summary>
        /// Opens the waiting view, which Fun_64_1 closes when the info reply arrives.
        /// </summary>
        public void ReqInfo(int layer = 0)
        {
            MemoryStream stream = new MemoryStream();
            Module_64.write_64_1(stream, (byte)layer);
            AppNet.gameNet.send(stream, 64, 1);
            Singleton<WaitingView>.Instance.OpenView();
        }

        void Fun_64_1(INetData data)
        {
            ChallengeGodInfoMsg_64_1 msg = new ChallengeGodInfoMsg_64_1();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // Caps the layer at CHALLENGE_NUM_MAX * 5, which is 50; a reported layer of 60 is
            // stored as 50.
            msg.layer = (byte)Math.Min((int)msg.layer, ShenMoDianMode.CHALLENGE_NUM_MAX * 5);
            Singleton<ShenMoDianMode>.Instance.UpdateChallengeInfo(msg);
            Singleton<ShenMoDianMode>.Instance.DataUpdate(ShenMoDianMode.UPDATE_INFO);
        }

        void Fun_64_2(INetData data)
        {
            ChallengeGodResultMsg_64_2 msg = new ChallengeGodResultMsg_64_2();
            msg.read(data.GetMemoryStream());
            // Stops AI on every player and on their pets, so no fighting continues while the
            // result effect plays.
            foreach(var player in AppMap.Instance.playerList)
            {
                if(player.Controller != null && player.Controller.AiController != null)
                {
                    player.Controller.AiController.SetAi(false);
                }
                player.SetPetAIEnabled(false);
            }
            // Marking the battle as ended stops ShenMoDianMode.SendChallengeResult from sending a
            // result.
            Singleton<ShenMoDianMode>.Instance.IsBattleEnd = true;
            ReciveChallengeResult(msg.result);
            Singleton<ShenMoDianMode>.Instance.ResultMsg = msg;
        }

        private void ReciveChallengeResult(byte result)
        {
            // A result of 0 plays one effect and any other value plays another; both end in the
            // same callback.
            if (result == 0)
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, ChallengeResultAnimCallBack);
            else
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeResultAnimCallBack);
        }

        void ChallengeResultAnimCallBack()
        {
            EndCallBack();
        }

        void EndCallBack()
        {
            // With HP left the player leaves the copy normally; otherwise the
            // revive-and-return-to-city path is taken.
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
                Singleton<ArenaFightView>.Instance.CloseView();
            }
        }

        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            Singleton<ArenaFightView>.Instance.CloseView();
        }

        public void ReqBuyNum()
        {
            MemoryStream stream = new MemoryStream();
            Module_64.write_64_3(stream);
            AppNet.gameNet.send(stream, 64, 3);
        }

        /// <summary>The answer to the hp sent (ShenMoDianMode): it carries nothing.</summary>
        private void Fun_64_4(INetData data)
        {
            new ChallengeGodSyncHpMsg_64_4().read(data.GetMemoryStream());
        }

        private void Fun_64_3(INetData data)
        {
            ChallengeGodBuyCountMsg_64_3 msg = new ChallengeGodBuyCountMsg_64_3();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves the stored count unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // UpdateBuyNum writes into infoMsg, so the update is skipped while no info reply has
            // been received yet.
            if (Singleton<ShenMoDianMode>.Instance.infoMsg != null)
                Singleton<ShenMoDianMode>.Instance.UpdateBuyNum(msg.countMax);
        }
    }
}
