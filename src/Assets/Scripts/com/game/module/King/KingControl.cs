/*
 * Turns King-mode server messages into client state and UI. NetListener binds each command string
 * to one handler. Every handler reads its message from the packet's memory stream, then passes the
 * fields to the KingMode singleton or to MapMode. The enemy-list, challenge and vote replies also
 * close the WaitingView that KingFightView opens before asking for enemies or a challenge, so the
 * waiting screen stays up until such a message arrives. Replies that carry a code stop at an error
 * popup when the code is nonzero, and KingMode is left unchanged.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using UnityEngine;
using Com.Game.Module.Waiting;
using Proto;
using PCustomDataType;
using com.game.module.map;

namespace Assets.Scripts.com.game.module.King
{
    class KingControl : BaseControl<KingControl>
    {
        public KingControl()
        {

        }

        /// <summary>
        /// Binds one handler per command string. Adding a message means writing the handler and
        /// adding its line here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("26369", Fun_103_1);
            AppNet.main.addCMD("26370", Fun_103_2);
            AppNet.main.addCMD("26371", Fun_103_3);
            AppNet.main.addCMD("26372", Fun_103_4);
            AppNet.main.addCMD("26373", Fun_103_5);
            AppNet.main.addCMD("26374", Fun_103_6);
            AppNet.main.addCMD("26375", Fun_103_7);
            AppNet.main.addCMD("26376", Fun_103_8);
            AppNet.main.addCMD("26377", Fun_103_9);
            AppNet.main.addCMD("26378", Fun_103_10);
            AppNet.main.addCMD("26379", Fun_103_11);
            AppNet.main.addCMD("26381", Fun_103_13);
            AppNet.main.addCMD("26382", Fun_103_14);
        }

        private void Fun_103_1(INetData data)
        {
            KingStageMsg_103_1 proto = new KingStageMsg_103_1();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateKingState(proto.stage);
        }

        private void Fun_103_2(INetData data)
        {
            KingInfoMsg_103_2 proto = new KingInfoMsg_103_2();
            proto.read(data.GetMemoryStream());
            // Only the first info entry is used. An empty list passes null, so UpdateKingInfo
            // receives null in that case.
            Singleton<KingMode>.Instance.UpdateKingInfo(proto.info.Count>0? proto.info[0]:null);
        }

        private void Fun_103_3(INetData data)
        {
            KingRepuRankMsg_103_3 proto = new KingRepuRankMsg_103_3();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateRepuRanks(proto.list, proto.selfPos);
        }

        private void Fun_103_4(INetData data)
        {
            KingEnemyMsg_103_4 proto = new KingEnemyMsg_103_4();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateKingEnemys(proto.list);

            // Closes the waiting screen that the refresh button in KingFightView opened, after the
            // new enemy list has been stored.
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_103_5(INetData data)
        {
            KingSelfInfoMsg_103_5 proto = new KingSelfInfoMsg_103_5();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateSelfInfo(proto);
        }

        private void Fun_103_8(INetData data)
        {
            KingVoteRankMsg_103_8 proto = new KingVoteRankMsg_103_8();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateVoteRank(proto.list);
        }

        private void Fun_103_9(INetData data)
        {
            KingVoteRoleMsg_103_9 proto = new KingVoteRoleMsg_103_9();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateVoteRoles(proto.list);
        }

        private void Fun_103_10(INetData data)
        {
            KingVoteInfoMsg_103_10 proto = new KingVoteInfoMsg_103_10();
            proto.read(data.GetMemoryStream());
            Singleton<KingMode>.Instance.UpdateVoteInfo(proto);
        }

        private void Fun_103_11(INetData data)
        {
            KingVoteMsg_103_11 proto = new KingVoteMsg_103_11();
            proto.read(data.GetMemoryStream());
            // The waiting screen is closed before the code check, so it also goes away when the
            // vote fails.
            Singleton<WaitingView>.Instance.CloseView();
            if (proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
                return;
            }
            // On success shows a confirmation text, then stores the new vote count for the voted
            // id.
            MessageManager.Show(LanguageManager.GetWord("KingControl_100"), MessageManager.ShowType.NORMAL);
            Singleton<KingMode>.Instance.UpdateVote(proto.id, proto.voteCount);
        }

        private void Fun_103_13(INetData data)
        {
            KingVoteTipsMsg_103_13 proto = new KingVoteTipsMsg_103_13();
            proto.read(data.GetMemoryStream());

            // The alert's OK callback opens KingView, so the view opens only when the player
            // confirms.
            ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("KingControl_200"), "OK", () =>
            {
                Singleton<KingView>.Instance.OpenView();
            }, LanguageManager.GetWord("KingControl_300"));
        }

        private void Fun_103_14(INetData data)
        {
            KingKingFigureMsg_103_14 proto = new KingKingFigureMsg_103_14();
            proto.read(data.GetMemoryStream());
            // Only the first figure is used, and an empty list leaves the map unchanged. pKing is
            // set first because CreateKing takes no arguments and gets the figure only through
            // that MapMode field.
            if (proto.figure.Count > 0)
            {
                var info = proto.figure[0];
                Singleton<MapMode>.Instance.pKing = info;
                Singleton<MapMode>.Instance.CreateKing();
            }
        }
          /// <summary>
          /// Builds a figure from the local player's MeVo data and shows it through the same
          /// MapMode path as Fun_103_14, with no server message involved.
          /// </summary>
          public void TestKingFigure()
         {
             PKingFigure info = new PKingFigure();
             info.job=MeVo.instance.job;
             info.fashion = MeVo.instance.fashionId;
             info.name = MeVo.instance.Name;
             info.vip = MeVo.instance.vip;
             info.weapon = MeVo.instance.WeaponId;
             info.weaponStar = MeVo.instance.WeaponStar;
             info.wing = MeVo.instance.WingId;
             info.wingStar = MeVo.instance.WingStar;
             info.suitRefine = MeVo.instance.Refine;
             Singleton<MapMode>.Instance.pKing = info;
             Singleton<MapMode>.Instance.CreateKing();
         }

        private void Fun_103_6(INetData data)
        {
            KingChallengeMsg_103_6 proto = new KingChallengeMsg_103_6();
            proto.read(data.GetMemoryStream());

            // Closes the waiting screen that a fight button in KingFightView opened. This happens
            // before the error check, so the screen also closes on failure.
            Singleton<WaitingView>.Instance.CloseView();

			if (proto.code != 0)
                {
                    ErrorCodeManager.ShowError(proto.code);
             return ;               
                        
            }

            // Only a zero code reaches here, and the vsInfo opponent data is then handed to
            // KingMode.
            Singleton<KingMode>.Instance.UpdateVserAttr(proto.vsInfo);
        }

        private void Fun_103_7(INetData data)
        {
            // Turns off AI for every player on the map and for their pets before the result is
            // applied, so none of them keeps acting while the result is handled.
            foreach( var  player in AppMap.Instance.playerList)
            {
                player.Controller.AiController.SetAi(false);
                player.SetPetAIEnabled(false);
            }

          
            KingChallengeResultMsg_103_7 proto = new KingChallengeResultMsg_103_7();
            proto.read(data.GetMemoryStream());
           
            Singleton<KingMode>.Instance.UpdateChallengeResult(proto.repu);
        }
    }
}
