/*
 * Connects the love, personal-zone and partner-skill features to the game server. Outgoing
 * requests build a MemoryStream, let Module_76 or Module_77 write the fields, and send it with a
 * module number and a sub-command. Replies come back through the callbacks registered in
 * NetListener. Each callback reads its own message type from the received stream. Most then pass
 * the result to the LoveMode singleton or a view, or to ErrorCodeManager when the reply carries a
 * non-zero code. Some replies open confirmation dialogs whose buttons call back into this class,
 * so exchanges such as a summon or a forced break-up run as request, reply, dialog, then a
 * follow-up request. RoleMode and MapMode events are also watched, to post a chat show or to ask
 * for dungeon info.
 */
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.Love;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    using Com.Game.Module.Friend;
    using Com.Game.Module.Waiting;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using PCustomDataType;

    /// <summary>
    /// Apart from ShowLoveBreakTips, this class keeps no data of its own. All feature state it
    /// receives is written into LoveMode, MeVo or the opened views.
    /// </summary>
    internal class LoveControl : BaseControl<LoveControl>
    {
        public LoveControl()
        {
        }

        /// <summary>
        /// Registers one callback per server reply. Every key equals the handler's module × 256
        /// plus its sub-command. For example, 76 × 256 + 1 = 19457 for Fun_76_1, 77 × 256 + 27 =
        /// 19739 for Fun_77_27 and 66 × 256 + 3 = 16899 for Fun_66_3. A new reply handler needs its
        /// key computed the same way, or it is never called.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("19457", new NetMsgCallback(this.Fun_76_1));
            AppNet.main.addCMD("19458", new NetMsgCallback(this.Fun_76_2));
            AppNet.main.addCMD("19459", new NetMsgCallback(this.Fun_76_3));
            AppNet.main.addCMD("19460", new NetMsgCallback(this.Fun_76_4));
            AppNet.main.addCMD("19461", new NetMsgCallback(this.Fun_76_5));
            AppNet.main.addCMD("19462", new NetMsgCallback(this.Fun_76_6));
            AppNet.main.addCMD("19463", new NetMsgCallback(this.Fun_76_7));
            AppNet.main.addCMD("19464", new NetMsgCallback(this.Fun_76_8));
            AppNet.main.addCMD("19465", new NetMsgCallback(this.Fun_76_9));
            AppNet.main.addCMD("19466", new NetMsgCallback(this.Fun_76_10));
            AppNet.main.addCMD("19467", new NetMsgCallback(this.Fun_76_11));
            AppNet.main.addCMD("19468", new NetMsgCallback(this.Fun_76_12));
            AppNet.main.addCMD("19469", new NetMsgCallback(this.Fun_76_13));
            AppNet.main.addCMD("19470", new NetMsgCallback(this.Fun_76_14));
            AppNet.main.addCMD("19471", new NetMsgCallback(this.Fun_76_15));

            AppNet.main.addCMD("19713", new NetMsgCallback(this.Fun_77_1));
            AppNet.main.addCMD("19714", new NetMsgCallback(this.Fun_77_2));
            AppNet.main.addCMD("19715", new NetMsgCallback(this.Fun_77_3));
            AppNet.main.addCMD("19716", new NetMsgCallback(this.Fun_77_4));
            AppNet.main.addCMD("19717", new NetMsgCallback(this.Fun_77_5));
            AppNet.main.addCMD("19722", new NetMsgCallback(this.Fun_77_10));
            AppNet.main.addCMD("19724", new NetMsgCallback(this.Fun_77_12));
            AppNet.main.addCMD("19725", new NetMsgCallback(this.Fun_77_13));
            AppNet.main.addCMD("19726", new NetMsgCallback(this.Fun_77_14));
            AppNet.main.addCMD("19727", new NetMsgCallback(this.Fun_77_15));
            AppNet.main.addCMD("19728", new NetMsgCallback(this.Fun_77_16));
            AppNet.main.addCMD("19729", new NetMsgCallback(this.Fun_77_17));
            AppNet.main.addCMD("19730", new NetMsgCallback(this.Fun_77_18));
            AppNet.main.addCMD("19731", new NetMsgCallback(this.Fun_77_19));
            AppNet.main.addCMD("19734", new NetMsgCallback(this.Fun_77_22));
            AppNet.main.addCMD("19735", new NetMsgCallback(this.Fun_77_23));
            AppNet.main.addCMD("19736", new NetMsgCallback(this.Fun_77_24));
            AppNet.main.addCMD("19737", new NetMsgCallback(this.Fun_77_25));
            AppNet.main.addCMD("19738", new NetMsgCallback(this.Fun_77_26));
            AppNet.main.addCMD("19739", new NetMsgCallback(this.Fun_77_27));

            // A mount-ride reply from module 66 is also handled here, so that riding refreshes the
            // love mount info.
            AppNet.main.addCMD("16899", new NetMsgCallback(this.Fun_66_3));

            // These event handlers are attached with += and are not detached anywhere in this
            // class. Running NetListener a second time would add a second subscription to each.
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += OnRoleModeListener;
            Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated += OnMapData;
        }
        private void Fun_77_27(INetData receiveData)
        {
            // The pushed list of skill ids to display is handed to LoveMode as is. No result code
            // is checked for this reply.
            LoveSkillShowMsg_77_27 msg = new LoveSkillShowMsg_77_27();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.updateShowSkill(msg.skillids);
        }

        /// <summary>
        /// Asks for the partner skill list. The answer is handled by Fun_77_24. Module_77 writes
        /// the body, and it is given only the stream.
        /// </summary>
        public void requestSkillInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_24(stream);
            AppNet.gameNet.send(stream, 77, 24);
        }
        private void Fun_77_24(INetData receiveData)
        {
            // Replaces LoveMode's partner skills with the received list. There is no code check,
            // so every reply of this kind is applied.
            LoveSkillInfoMsg_77_24 msg = new LoveSkillInfoMsg_77_24();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.updatePartnerSkills(msg.list);
        }
        /// <summary>
        /// Sends a skill id and an amount to put into that skill. The reply in Fun_77_25 carries a
        /// sum, which is stored as the skill's progress.
        /// </summary>
        public void requestSkillFeed(byte skillId, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_25(stream, skillId, num);
            AppNet.gameNet.send(stream, 77, 25);
        }
        private void Fun_77_25(INetData receiveData)
        {
            LoveSkillFeedMsg_77_25 msg = new LoveSkillFeedMsg_77_25();
            msg.read(receiveData.GetMemoryStream());
            // A code of 0 means success. Any other value is shown as an error, and LoveMode keeps
            // the progress it had.
            if (msg.code == 0)
            {
                Singleton<LoveMode>.Instance.updatePartnerSkillProgress(msg.id, msg.sum);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// Asks the server to upgrade one skill. Fun_77_26 handles the reply.
        /// </summary>
        public void requestSkillUpgrade(byte skillId)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_26(stream, skillId);
            AppNet.gameNet.send(stream, 77, 26);
        }
        private void Fun_77_26(INetData receiveData)
        {
            LoveSkillUpgradeMsg_77_26 msg = new LoveSkillUpgradeMsg_77_26();
            msg.read(receiveData.GetMemoryStream());
            // On success, the whole skill list from the reply replaces LoveMode's partner skills,
            // and a fixed notice is shown. A failed upgrade leaves the list untouched.
            if (msg.code == 0)
            {
                Singleton<LoveMode>.Instance.updatePartnerSkill(msg.list);
                MessageManager.Show(LanguageManager.GetWord("LoveControl_2800"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// Runs on every MapMode update. It only acts when the event code is 40010 and the current
        /// map id is 43000. It then asks for dungeon info, and Fun_77_23 decides from that reply
        /// whether to spawn an NPC.
        /// </summary>
        private void OnMapData(object sender, int code)
        {
            if (code == 40010 && MapParser.Instance.MapId == 43000)
            {
                MemoryStream stream = new MemoryStream();
                Module_77.write_77_23(stream);
                AppNet.gameNet.send(stream, 77, 23);
            }
        }

        /// <summary>
        /// A RoleMode event equal to Update_AVATAR_UPLOAD makes Show post a show of type 2 to world
        /// chat. Code 40007 is handled only inside a love copy map.
        /// </summary>
        private void OnRoleModeListener(object sender, int code, object param)
        {
            if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
            {
                this.Show(ChatType.World, 2);
            }
            else if (code == 40007)
            {
                // Outside a love copy, the 40007 event is ignored entirely.
                if (MapParser.Instance.isLoveCopy == false) return;
                // The notice and the countdown view, opened with the value 10, appear only while
                // at least one live monster remains. With no live monsters nothing happens.
                if (AppMap.Instance.GetLiveMonsterNum() > 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoveControl_2700"), MessageManager.ShowType.NORMAL);
                    Singleton<CountDownView>.Instance.OpenView(10);
                }
            }
        }

        private void Fun_76_14(INetData receiveData)
        {
            // The server returns the stored city after SetCity, and LoveMode takes that value.
            ZoneSetCityMsg_76_14 msg = new ZoneSetCityMsg_76_14();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.UpdateCity(msg.city);
        }

        private void Fun_76_15(INetData receiveData)
        {
            // Only raises LoveMode.ZoneMsgTip. This handler never sets it back to false.
            ZoneMessageTipsMsg_76_15 msg = new ZoneMessageTipsMsg_76_15();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.ZoneMsgTip = true;
        }

        private void Fun_76_13(INetData receiveData)
        {
            // The server returns the stored sex value after SetSex, and LoveMode takes it.
            ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.UpdateSex(msg.sex);
        }

        private void Fun_76_12(INetData receiveData)
        {
            // Reply to GetZoneLog. The whole log list is handed to LoveMode.
            ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.UpdateZoneLog(msg.log);
        }

        private void Fun_76_11(INetData data)
        {
            // Builds the chat line for a zone show. The default template joins a text, a coloured
            // [279800] part and another text into one format string. That string is then filled
            // with "love_view" as {0} and the role id as {1}.
            ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
            msg.read(data.GetMemoryStream());

            string chatLine = string.Format(LanguageManager.GetWord("LoveControl_100") + ColorUtils.GetColorText("[279800]", LanguageManager.GetWord("LoveControl_2300")) + LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
            // Show type 2 swaps in a different template, where the coloured text is the third
            // format argument. In that case no self-notice appears, even when the role is the
            // local player.
            if (msg.showType == 2)
            {
                chatLine = string.Format(LanguageManager.GetWord("LoveControl_2500"), "love_view", msg.roleId, ColorUtils.GetColorText("[279800]", LanguageManager.GetWord("LoveControl_2600")));
            }
            else if (MeVo.instance.Id == msg.roleId)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"), MessageManager.ShowType.NORMAL);
            }
            // Every show reply, of any type, ends up as one chat entry carrying the sender's
            // details and the chat type from the message.
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, chatLine, msg.chatType);
        }

        private void Fun_66_3(INetData data)
        {
            MountRideMsg_66_3 msg = new MountRideMsg_66_3();
            msg.read(data.GetMemoryStream());

            // A non-zero code shows the error and stops, so mount info is only refreshed after a
            // successful ride.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // This calls the parameterless UpdateMountInfo, while Fun_77_19 passes one bought id
            // and Fun_77_18 passes the id list.
            Singleton<LoveMode>.Instance.UpdateMountInfo();
        }
        private void Fun_77_19(INetData receiveData)
        {
            LoveBuyMountMsg_77_19 msg = new LoveBuyMountMsg_77_19();
            msg.read(receiveData.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only a successful purchase passes the bought mount id on to LoveMode.
            Singleton<LoveMode>.Instance.UpdateMountInfo(msg.id);
        }
        /// <summary>
        /// Mirrors the show byte of the 77/22 reply: true only when it is 1, false for any other
        /// value. SystemLoveBreak sets it back to false.
        /// </summary>
        public bool ShowLoveBreakTips { get; set; }

        private void Fun_77_22(INetData receiveData)
        {
            LoveBreakUpTipsMsg_77_22 msg = new LoveBreakUpTipsMsg_77_22();
            msg.read(receiveData.GetMemoryStream());
            if (msg.show == 1)
            {
                this.ShowLoveBreakTips = true;
            }
            else
            {
                this.ShowLoveBreakTips = false;
            }
        }

        private void Fun_77_23(INetData receiveData)
        {
            LoveDungeonInfoMsg_77_23 msg = new LoveDungeonInfoMsg_77_23();
            msg.read(receiveData.GetMemoryStream());
            // An isPass of 0 spawns NPC 104001 at (7.7, 8.4). Any other value spawns nothing. The
            // request comes from OnMapData.
            if (msg.isPass == 0)
            {
                Singleton<NpcMgr>.Instance.CreateNpc(104001, 7.7f, 8.4f);
            }
        }

        /// <summary>
        /// Shows a one-button alert whose button calls SayGoodBye(2, false). That is a non-forced
        /// divorce call through MarryControl with type 2.
        /// </summary>
        public void SystemLoveBreak()
        {
            string s = LanguageManager.GetWord("LoveControl_2000");
            ConfirmMgr.Instance.ShowSelectOneAlert(s, "SELECT_ONE", () => this.SayGoodBye(2, false), LanguageManager.GetWord("LoveControl_2100"), null, LanguageManager.GetWord("LoveControl_2200"));
            // Request 77/22 is sent and the flag is cleared at once, without waiting for the
            // button. So ShowLoveBreakTips is false even if the player never presses it.
            this.request77_22();
            this.ShowLoveBreakTips = false;
        }

        private void Fun_77_18(INetData receiveData)
        {
            // The full list of owned mount ids is passed on to LoveMode.
            LoveMountInfoMsg_77_18 msg = new LoveMountInfoMsg_77_18();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.UpdateMountInfo(msg.ids);
        }

        private void Fun_76_1(INetData receiveData)
        {
            ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
            msg.read(receiveData.GetMemoryStream());
            // The whole zone info message goes to LoveMode, not single fields.
            Singleton<LoveMode>.Instance.UpdateZoneInfo(msg);
        }

        private void Fun_76_2(INetData receiveData)
        {
            ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
            msg.read(receiveData.GetMemoryStream());
            // Paged reply to GetMsg. The page number and page total come with the messages, so
            // LoveMode can place this page within the list.
            Singleton<LoveMode>.Instance.UpdateMsg(msg.page, msg.pageSum, msg.message);
        }

        private void Fun_76_3(INetData receiveData)
        {
            ZoneEnterMsg_76_3 msg = new ZoneEnterMsg_76_3();
            msg.read(receiveData.GetMemoryStream());
        }

        private void Fun_76_4(INetData receiveData)
        {
            // Reply to Sign. Only a zero code stores the returned signature info.
            ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<LoveMode>.Instance.UpdateSign(msg.info);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_76_5(INetData receiveData)
        {
            // The waiting view is closed before the code is checked, so it closes on failure as
            // well as on success.
            Singleton<WaitingView>.Instance.CloseView();
            ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the hot value, the gift count and the be-liked value are updated
                // together, all from this one reply, and then a notice is shown.
                Singleton<LoveMode>.Instance.UpdateLike(msg.hot);
                Singleton<LoveMode>.Instance.UpdateGift(msg.giftNum);
                Singleton<LoveMode>.Instance.UpdatebeLike(msg.beLike);
                MessageManager.Show(LanguageManager.GetWord("LoveControl_300"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_76_6(INetData receiveData)
        {
            ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Reply to Msg. This single-message UpdateMsg overload is used, unlike the paged
                // one in Fun_76_2.
                Singleton<LoveMode>.Instance.UpdateMsg(msg.message);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_76_7(INetData receiveData)
        {
            ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Reply to AddGift. On success the gift count is set to the num field of the
                // reply.
                Singleton<LoveMode>.Instance.UpdateGift(msg.num);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_76_8(INetData receiveData)
        {
            ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
            msg.read(receiveData.GetMemoryStream());
            // Reply to Shake. The returned info opens ShakePersonView straight away, and there is
            // no code check.
            Singleton<ShakePersonView>.Instance.OpenView(msg.info);
        }

        private void Fun_76_9(INetData receiveData)
        {
            ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
            msg.read(receiveData.GetMemoryStream());
            // Reply to DelMsg. A notice is shown before the message with the returned id is
            // removed from LoveMode.
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_400"), MessageManager.ShowType.NORMAL);
                Singleton<LoveMode>.Instance.DelMsg(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_76_10(INetData receiveData)
        {
            ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // The byte is read as true only when it is 1, which matches SetFriLimit, since
                // that sends 1 or 0.
                Singleton<LoveMode>.Instance.SetFriLimit(msg.messageSetting == 1);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_77_1(INetData receiveData)
        {
            LoveExpressMsg_77_1 msg = new LoveExpressMsg_77_1();
            msg.read(receiveData.GetMemoryStream());
            // Reply to SayLove. The waiting view closes first, and then either the error or a
            // success notice is shown.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_500"), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_77_2(INetData receiveData)
        {
            LoveBreakUpMsg_77_2 msg = new LoveBreakUpMsg_77_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // A flag of 1 is checked before the code. It opens a confirm showing
            // PriceConst.ForcePartedCost in a [FED600] colour tag, and OK calls SayGoodBye(1,
            // true), a forced divorce. Only when the flag is not 1 is a non-zero code shown as an
            // error. Any other flag with code 0 does nothing.
            if (msg.flag == 1)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveControl_600"), string.Format("[FED600]{0}[-]", PriceConst.ForcePartedCost)), "SELECT_ONE", delegate () {
                    this.SayGoodBye(1, true);
                }, NGUIText.Alignment.Automatic);
            }
            else if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_77_3(INetData receiveData)
        {
            LoveAnwserRequestMsg_77_3 msg = new LoveAnwserRequestMsg_77_3();
            msg.read(receiveData.GetMemoryStream());
            // Reply to AnwserRequestLove or AnwserRequestParted. Only failures produce visible
            // output here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_77_4(INetData receiveData)
        {
            LovePushRequestMsg_77_4 msg = new LovePushRequestMsg_77_4();
            msg.read(receiveData.GetMemoryStream());

            // A request pushed from another player: type 1 goes to AddLoveReq and type 2 to
            // ShowGoodByeReq. Any other type is dropped.
            if (msg.type == 1)
            {
                Singleton<LoveMode>.Instance.AddLoveReq(msg);
            }
            else if (msg.type == 2)
            {
                Singleton<LoveMode>.Instance.ShowGoodByeReq(msg);
            }
        }

        private void Fun_77_5(INetData receiveData)
        {
            LovePushAnwserMsg_77_5 msg = new LovePushAnwserMsg_77_5();
            msg.read(receiveData.GetMemoryStream());

            // The answer to a request of type 1 or type 2, using the same type values as Fun_77_4.
            // Other types are ignored.
            if (msg.type == 1)
            {
                if (msg.isAgree)
                {
                    // When love is accepted, the actor side only caches the effect, while the
                    // other side plays it at once. Both calls pass null and false.
                    if (msg.isActor)
                    {
                        Singleton<LoveMode>.Instance.CacheLoveEffect(msg.role, null, false);
                    }
                    else
                    {
                        Singleton<LoveMode>.Instance.PlayLoverEffect(msg.role, null, false);
                    }
                }
                else
                {
                    // The refusal notice puts the other role's name first, then the fixed text.
                    MessageManager.Show(msg.role.name + LanguageManager.GetWord("LoveControl_700"), MessageManager.ShowType.NORMAL);
                }
            }
            else if (msg.type == 2)
            {
                if (msg.isAgree)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoveControl_800") + msg.role.name + LanguageManager.GetWord("LoveControl_900"), MessageManager.ShowType.NORMAL);
                    // All three partner fields are reset together. CallLover reads loveId and
                    // loveName, so leaving one of them set would keep stale partner data.
                    MeVo.instance.loveState = LoveState.SingleDog;
                    MeVo.instance.loveId = 0;
                    MeVo.instance.loveName = string.Empty;
                }
                else
                {
                    // A refused break-up is passed to LoveMode.IsForceParted with the whole
                    // message.
                    Singleton<LoveMode>.Instance.IsForceParted(msg);
                }
            }
        }

        private void Fun_77_10(INetData receiveData)
        {
            LoveLoveLogMsg_77_10 msg = new LoveLoveLogMsg_77_10();
            msg.read(receiveData.GetMemoryStream());
            // Reply to RequestLoveLog. It closes the waiting view and hands the log list to
            // LoveMode.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<LoveMode>.Instance.UpdateLoveLog(msg.list);
        }

        private void Fun_77_12(INetData receiveData)
        {
            LoveLoveIntimateMsg_77_12 msg = new LoveLoveIntimateMsg_77_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LoveMode>.Instance.UpdateIntimateReward(msg.list);
            // The reward data is always stored. LoveView opens on the IntimateReward page only
            // when LoveIntimateRewardView has set isRequestDataAndOpenView.
            if (Singleton<LoveIntimateRewardView>.Instance.isRequestDataAndOpenView)
            {
                Singleton<LoveView>.Instance.OpenView(LoveViewType.IntimateReward, null);
            }
        }

        private void Fun_77_13(INetData receiveData)
        {
            LoveGetLoveIntimateMsg_77_13 msg = new LoveGetLoveIntimateMsg_77_13();
            msg.read(receiveData.GetMemoryStream());
            // Reply to RequestGetLoveReward. On success the returned reward id is marked as
            // claimed through IntimateRewardSucced.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError((ushort)msg.code);
            }
            else
            {
                Singleton<LoveMode>.Instance.IntimateRewardSucced(msg.id);
            }
        }

        private void Fun_77_14(INetData receiveData)
        {
            LoveCallMsg_77_14 msg = new LoveCallMsg_77_14();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError((ushort)msg.code);
            }
            else
            {
                // If msg.id is the local player's id, only a notice is shown. For any other id, an
                // alert names that role in a [1094e9] colour tag, together with the map looked up
                // from msg.mapid. Its two buttons send answer 1 or 0 through
                // RequestCallLoverAnswer.
                if (msg.id == MeVo.instance.Id)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoveControl_1000"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    string s = string.Format(LanguageManager.GetWord("LoveControl_1100"), string.Format("[1094e9]{0}[-]", msg.name), BaseDataMgr.instance.GetMapVo(msg.mapid).name);
                    ConfirmMgr.Instance.ShowCommonAlert(s, "OK_CANCEL", delegate () {
                        this.RequestCallLoverAnswer(1);
                    }, LanguageManager.GetWord("LoveControl_1200"), delegate () {
                        this.RequestCallLoverAnswer(0);
                    }, LanguageManager.GetWord("LoveControl_1300"));
                }
            }
        }

        private void Fun_77_15(INetData receiveData)
        {
            LoveAnswerCallMsg_77_15 msg = new LoveAnswerCallMsg_77_15();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError((ushort)msg.code);
            }
            else if (msg.answer == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_1400"), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_77_17(INetData data)
        {
            LoveCallTimeMsg_77_17 msg = new LoveCallTimeMsg_77_17();
            msg.read(data.GetMemoryStream());
            // The received count becomes LoveMode.CallCount, which CallLover checks before
            // summoning.
            Singleton<LoveMode>.Instance.UpdateCallCount(msg.time);
        }

        private void Fun_77_16(INetData receiveData)
        {
            LoveRecommendMsg_77_16 msg = new LoveRecommendMsg_77_16();
            msg.read(receiveData.GetMemoryStream());
            // Each reply replaces the visitor with a new LoveReqVO built from the id and name.
            Singleton<LoveMode>.Instance.visitor = new LoveReqVO(msg.id, msg.name);
        }

        /// <summary>
        /// Sends a new signature text. Fun_76_4 handles the reply.
        /// </summary>
        internal void Sign(string sign)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_4(stream, sign);
            AppNet.gameNet.send(stream, 76, 4);
        }

        /// <summary>
        /// Leaves a message for the given role. The result comes back in Fun_76_6.
        /// </summary>
        internal void Msg(ulong roleId, string msg)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_6(stream, roleId, msg);
            AppNet.gameNet.send(stream, 76, 6);
        }

        /// <summary>
        /// Asks for a role's zone info. Fun_76_1 stores the reply.
        /// </summary>
        internal void GetInfo(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_1(stream, roleId);
            AppNet.gameNet.send(stream, 76, 1);
        }

        /// <summary>
        /// Page numbers are sent as a byte, so only pages 0 to 255 can be asked for.
        /// </summary>
        internal void GetMsg(ulong roleId, byte page)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_2(stream, roleId, page);
            AppNet.gameNet.send(stream, 76, 2);
        }

        /// <summary>
        /// Likes the given role's zone. Fun_76_5 closes the waiting view on reply.
        /// </summary>
        internal void Like(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_5(stream, roleId);
            AppNet.gameNet.send(stream, 76, 5);
        }

        /// <summary>
        /// Sends a gift count. Fun_76_7 stores the count that comes back.
        /// </summary>
        public void AddGift(uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_7(stream, num);
            AppNet.gameNet.send(stream, 76, 7);
        }

        /// <summary>
        /// The body stays empty, and the server's result opens ShakePersonView in Fun_76_8.
        /// </summary>
        public void Shake()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 76, 8);
        }

        /// <summary>
        /// Sends a love request to the role. Fun_77_1 shows the result.
        /// </summary>
        public void SayLove(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_1(stream, roleId);
            AppNet.gameNet.send(stream, 77, 1);
        }

        /// <summary>
        /// Sends nothing itself and hands the call to MarryControl.CallDivorce. By default it uses
        /// type 1 and no force.
        /// </summary>
        public void SayGoodBye(byte type = 1, bool isForce = false)
        {
            Singleton<MarryControl>.Instance.CallDivorce(isForce, type);
        }

        /// <summary>
        /// Both answers use sub-command 77/3 and differ only in the first byte written: 1 for love
        /// requests and 2 for break-up requests.
        /// </summary>
        public void AnwserRequestLove(ulong roleID, bool isAgree)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_3(stream, 1, roleID, isAgree);
            AppNet.gameNet.send(stream, 77, 3);
        }

        public void AnwserRequestParted(ulong roleID, bool isAgree)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_3(stream, 2, roleID, isAgree);
            AppNet.gameNet.send(stream, 77, 3);
        }

        /// <summary>
        /// Fun_77_10 closes the waiting view and stores the log.
        /// </summary>
        public void RequestLoveLog()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_10(stream);
            AppNet.gameNet.send(stream, 77, 10);
        }

        /// <summary>
        /// Fun_77_12 stores the reward list and may open the reward page.
        /// </summary>
        public void RequestLoveRewardInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_12(stream);
            AppNet.gameNet.send(stream, 77, 12);
        }

        /// <summary>
        /// Claims one reward by id. Fun_77_13 marks it on success.
        /// </summary>
        public void RequestGetLoveReward(byte id)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_13(stream, id);
            AppNet.gameNet.send(stream, 77, 13);
        }

        /// <summary>
        /// With CallCount at 0 or below, only a notice appears and nothing is sent.
        /// </summary>
        public void CallLover()
        {
            if (Singleton<LoveMode>.Instance.CallCount <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_1500"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
                // Only a partner who is found in the friend list with isOnline 0 is blocked. A
                // partner missing from the list still reaches the confirm dialog.
                if ((info != null) && (info.isOnline == 0))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("LoveControl_1600"));
                }
                else
                {
                    // The confirm text shows the partner's name in a [1094e9] tag and the
                    // remaining call count. OK sends the summon through RequestCallLover.
                    string s = string.Format(LanguageManager.GetWord("LoveControl_1700"), string.Format("[1094e9]{0}[-]", MeVo.instance.loveName), Singleton<LoveMode>.Instance.CallCount);
                    ConfirmMgr.Instance.ShowCommonAlert(s, "OK_CANCEL", delegate () {
                        this.RequestCallLover();
                    }, LanguageManager.GetWord("LoveControl_1800"), null, LanguageManager.GetWord("LoveControl_1900"));
                }
            }
        }

        public void RequestCallLover()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_14(stream);
            AppNet.gameNet.send(stream, 77, 14);
        }

        /// <summary>
        /// The answer is 1 to accept and 0 to decline, as sent by the buttons in Fun_77_14.
        /// Fun_77_15 shows a notice when the reply's answer is 0.
        /// </summary>
        public void RequestCallLoverAnswer(byte answer)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_15(stream, answer);
            AppNet.gameNet.send(stream, 77, 15);
        }

        /// <summary>
        /// Asks for the remaining call count. Fun_77_17 stores it in LoveMode.
        /// </summary>
        public void RequestCallCount()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_17(stream);
            AppNet.gameNet.send(stream, 77, 17);
        }


        /// <summary>
        /// Fun_76_9 removes the message locally only after a successful reply.
        /// </summary>
        internal void DelMsg(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_9(stream, id);
            AppNet.gameNet.send(stream, 76, 9);
        }

        internal void SetFriLimit(bool isFriLimit)
        {
            MemoryStream stream = new MemoryStream();
            // The bool becomes the byte 1 or 0, and Fun_76_10 reads it back as true only for 1.
            Module_76.write_76_10(stream, isFriLimit ? ((byte)1) : ((byte)0));
            AppNet.gameNet.send(stream, 76, 10);
        }

        /// <summary>
        /// Fun_77_18 passes the whole mount id list to LoveMode.
        /// </summary>
        public void GetMountInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_18(stream);
            AppNet.gameNet.send(stream, 77, 18);
        }

        /// <summary>
        /// Fun_77_19 passes the bought id to LoveMode on success.
        /// </summary>
        public void BuyMount(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_77.write_77_19(stream, id);
            AppNet.gameNet.send(stream, 77, 19);
        }

        internal void Show(ChatType type, int showType)
        {
            // SendTime is set to Unity's Time.time before sending. Both int-based values are cast
            // to byte, so values above 255 keep only their low 8 bits.
            Singleton<LoveMode>.Instance.SendTime = Time.time;
            MemoryStream stream = new MemoryStream();
            Module_76.write_76_11(stream, (byte)type, (byte)showType);
            AppNet.gameNet.send(stream, 76, 11);
        }

        /// <summary>
        /// Sends an empty body. Fun_76_12 hands the returned log to LoveMode.
        /// </summary>
        internal void GetZoneLog()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 76, 12);
        }

        /// <summary>
        /// Sends an empty body on sub-command 77/22, the same one whose replies Fun_77_22 uses to
        /// set ShowLoveBreakTips.
        /// </summary>
        internal void request77_22()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 77, 22);
        }

        internal void SetSex(LoveMode.ZoneSex zoneSex)
        {
            MemoryStream stream = new MemoryStream();
            // The enum is cast to byte for the wire. Fun_76_13 stores the sex value that the
            // server returns.
            Module_76.write_76_13(stream, (byte)zoneSex);
            AppNet.gameNet.send(stream, 76, 13);
        }

        internal void SetCity(string city)
        {
            MemoryStream stream = new MemoryStream();
            // Fun_76_14 stores the city text that the server returns.
            Module_76.write_76_14(stream, city);
            AppNet.gameNet.send(stream, 76, 14);
        }
    }
}
