/*
 * Turns each guild server reply into a change on GuildMode or on the player's MeVo. NetListener
 * ties every command string to a handler. Each handler builds the matching message and reads it
 * from the reply's memory stream. Replies that carry a result code pass it to Failed, which shows
 * the error and returns true for any non-zero value. Replies without a code, such as pushed lists
 * and counts, are applied straight away.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Registers the module 31 replies of the guild itself (the boss replies are GuildBossControl's)
    /// and hands each to GuildMode. A reply with a non-zero code only shows the error.
    /// </summary>
    public class GuildControl : BaseControl<GuildControl>
    {
        /// <summary>
        /// Looks up the GuildMode singleton on every access instead of keeping a reference in this
        /// class.
        /// </summary>
        private GuildMode Mode { get { return Singleton<GuildMode>.Instance; } }

        /// <summary>
        /// Each command string is paired with the handler that parses that reply. A reply handled
        /// here needs both a handler method and a line in this method, or it never reaches this
        /// class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("7937", Fun_31_1);
            AppNet.main.addCMD("7938", Fun_31_2);
            AppNet.main.addCMD("7939", Fun_31_3);
            AppNet.main.addCMD("7940", Fun_31_4);
            AppNet.main.addCMD("7941", Fun_31_5);
            AppNet.main.addCMD("7942", Fun_31_6);
            AppNet.main.addCMD("7943", Fun_31_7);
            AppNet.main.addCMD("7944", Fun_31_8);
            AppNet.main.addCMD("7945", Fun_31_9);
            AppNet.main.addCMD("7946", Fun_31_10);
            AppNet.main.addCMD("7947", Fun_31_11);
            AppNet.main.addCMD("7948", Fun_31_12);
            AppNet.main.addCMD("7949", Fun_31_13);
            AppNet.main.addCMD("7951", Fun_31_15);
            AppNet.main.addCMD("7952", Fun_31_16);
            AppNet.main.addCMD("7953", Fun_31_17);
            AppNet.main.addCMD("7956", Fun_31_20);
            AppNet.main.addCMD("7957", Fun_31_21);
            AppNet.main.addCMD("7958", Fun_31_22);
            AppNet.main.addCMD("7966", Fun_31_30);
            AppNet.main.addCMD("7970", Fun_31_34);
            AppNet.main.addCMD("7971", Fun_31_35);
            AppNet.main.addCMD("7972", Fun_31_36);
            AppNet.main.addCMD("7973", Fun_31_37);
            AppNet.main.addCMD("7974", Fun_31_38);
            AppNet.main.addCMD("7975", Fun_31_39);
            AppNet.main.addCMD("7976", Fun_31_40);
            AppNet.main.addCMD("7977", Fun_31_41);
            AppNet.main.addCMD("7978", Fun_31_42);
            AppNet.main.addCMD("7979", Fun_31_43);
            AppNet.main.addCMD("7980", Fun_31_44);
            AppNet.main.addCMD("7981", Fun_31_45);
            AppNet.main.addCMD("7982", Fun_31_46);
            AppNet.main.addCMD("7983", Fun_31_47);
            AppNet.main.addCMD("7984", Fun_31_48);
            AppNet.main.addCMD("7985", Fun_31_49);
            AppNet.main.addCMD("7986", Fun_31_50);
            AppNet.main.addCMD("7987", Fun_31_51);
            AppNet.main.addCMD("7988", Fun_31_52);
            AppNet.main.addCMD("7989", Fun_31_53);
            AppNet.main.addCMD("7990", Fun_31_54);
            AppNet.main.addCMD("7992", Fun_31_56);
            AppNet.main.addCMD("7993", Fun_31_57);
            AppNet.main.addCMD("7994", Fun_31_58);
            AppNet.main.addCMD("7995", Fun_31_59);
            AppNet.main.addCMD("7996", Fun_31_60);
            AppNet.main.addCMD("7997", Fun_31_61);
            AppNet.main.addCMD("7998", Fun_31_62);
            AppNet.main.addCMD("7999", Fun_31_63);
            AppNet.main.addCMD("8000", Fun_31_64);
            AppNet.main.addCMD("8001", Fun_31_65);
        }

        /// <summary>
        /// Reports and tests in one call. A code of 0 returns false and shows nothing. Any other
        /// code, say 5, is shown through ErrorCodeManager and returns true. Callers therefore write
        /// if (!Failed(code)) to act only on successful replies.
        /// </summary>
        private static bool Failed(ushort code)
        {
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
            }
            return code != 0;
        }

        private void Fun_31_1(INetData data)
        {
            GuildCreateMsg_31_1 msg = new GuildCreateMsg_31_1();
            // read fills the message from the reply's stream, so it has to run before any of the
            // message's fields are used.
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // The position is set before the id is updated, so code that UpdateGuildId runs
                // already sees the player as President.
                MeVo.instance.guildPosition = (byte)GuildPosition.President;
                Mode.UpdateGuildId(msg.guildId);
            }
        }

        private void Fun_31_2(INetData data)
        {
            GuildDisbandMsg_31_2 msg = new GuildDisbandMsg_31_2();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // Disbanding and quitting both set the guild id to 0 through the same call that a
                // create or guild change uses for the new id.
                Mode.UpdateGuildId(0);
            }
        }

        private void Fun_31_3(INetData data)
        {
            GuildDealMsg_31_3 msg = new GuildDealMsg_31_3();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // On success the new position is applied to the member with that roleId.
                Mode.UpdateMemberManager(msg.roleId, msg.pos);
            }
        }

        private void Fun_31_4(INetData data)
        {
            GuildQuitMsg_31_4 msg = new GuildQuitMsg_31_4();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateGuildId(0);
            }
        }

        private void Fun_31_5(INetData data)
        {
            GuildModifyAnnouncementMsg_31_5 msg = new GuildModifyAnnouncementMsg_31_5();
            msg.read(data.GetMemoryStream());
            // Only an error is shown for this reply, as for the approve, worship and robber
            // invitation replies; nothing in GuildMode changes.
            Failed(msg.code);
        }

        private void Fun_31_6(INetData data)
        {
            GuildBasicInfoMsg_31_6 msg = new GuildBasicInfoMsg_31_6();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // The basic info, member list and other-guild list replies hand the whole parsed
                // message to GuildMode rather than single fields.
                Mode.UpdateGuildItem(msg);
            }
        }

        private void Fun_31_7(INetData data)
        {
            GuildMemberListMsg_31_7 msg = new GuildMemberListMsg_31_7();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateGuildMembers(msg);
            }
        }

        private void Fun_31_8(INetData data)
        {
            GuildOtherListMsg_31_8 msg = new GuildOtherListMsg_31_8();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateOtherGuildList(msg);
            }
        }

        /// <summary>The guilds found by name (31.9) or by their head's name (31.10), as a search by id.</summary>
        private void Fun_31_9(INetData data)
        {
            GuildSearchByNameMsg_31_9 msg = new GuildSearchByNameMsg_31_9();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateFindGuild(msg.list);
            }
        }

        private void Fun_31_10(INetData data)
        {
            GuildSearchByOwenerMsg_31_10 msg = new GuildSearchByOwenerMsg_31_10();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateFindGuild(msg.list);
            }
        }

        private void Fun_31_11(INetData data)
        {
            GuildApproveListMsg_31_11 msg = new GuildApproveListMsg_31_11();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateVerifyList(msg.list);
            }
        }

        private void Fun_31_12(INetData data)
        {
            GuildApproveMsg_31_12 msg = new GuildApproveMsg_31_12();
            msg.read(data.GetMemoryStream());
            Failed(msg.code);
        }

        private void Fun_31_13(INetData data)
        {
            GuildHandleApproveMsg_31_13 msg = new GuildHandleApproveMsg_31_13();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // On success the handled applicant's roleId is removed from the verify list.
                Mode.RemoveVerify(msg.roleId);
            }
        }

        private void Fun_31_15(INetData data)
        {
            GuildLogMsg_31_15 msg = new GuildLogMsg_31_15();
            msg.read(data.GetMemoryStream());
            // The log reply is applied without any code check.
            Mode.UpdateLog(msg);
        }

        /// <summary>The player's guild changed (joined, renamed or left).</summary>
        private void Fun_31_16(INetData data)
        {
            GuildChangeInfoMsg_31_16 msg = new GuildChangeInfoMsg_31_16();
            msg.read(data.GetMemoryStream());
            // The name goes to MeVo before the id update, so code that UpdateGuildId runs sees the
            // matching name.
            MeVo.instance.guildName = msg.guildName;
            Mode.UpdateGuildId(msg.guildId);
        }

        /// <summary>The settings were stored in the guild's info before they were sent; the reply carries nothing.</summary>
        private void Fun_31_17(INetData data)
        {
            // The message is read but none of its fields are used, and no state shown here
            // changes.
            new GuildSettingMsg_31_17().read(data.GetMemoryStream());
        }

        private void Fun_31_20(INetData data)
        {
            GuildSearchByIdMsg_31_20 msg = new GuildSearchByIdMsg_31_20();
            msg.read(data.GetMemoryStream());
            // This reply's code is cast to ushort so it fits Failed.
            if (!Failed((ushort)msg.code))
            {
                // The single guild is wrapped in a one-item list, so the name, owner and id
                // searches all fill the same result through UpdateFindGuild.
                Mode.UpdateFindGuild(new System.Collections.Generic.List<PCustomDataType.PGuildBase> { msg.guildInfo });
            }
        }

        private void Fun_31_21(INetData data)
        {
            GuildWorshipMsg_31_21 msg = new GuildWorshipMsg_31_21();
            msg.read(data.GetMemoryStream());
            Failed((ushort)msg.code);
        }

        private void Fun_31_22(INetData data)
        {
            GuildCallJoinInfoMsg_31_22 msg = new GuildCallJoinInfoMsg_31_22();
            msg.read(data.GetMemoryStream());
            // Stores both the remaining time and the fund cost; the mail replies below pass that
            // stored cost back.
            Mode.UpdateHiring(msg.remainTime, msg.fundCost);
        }

        private void Fun_31_30(INetData data)
        {
            GuildContributionMsg_31_30 msg = new GuildContributionMsg_31_30();
            msg.read(data.GetMemoryStream());
            Mode.UpdateContribution(msg.contribution);
        }

        private void Fun_31_34(INetData data)
        {
            GuildMemberJoinMsg_31_34 msg = new GuildMemberJoinMsg_31_34();
            msg.read(data.GetMemoryStream());
            // Join and leave pushes carry lists, so one reply can add or remove several members.
            Mode.UpdateMemberJoin(msg.list);
        }

        private void Fun_31_35(INetData data)
        {
            GuildMemberLeaveMsg_31_35 msg = new GuildMemberLeaveMsg_31_35();
            msg.read(data.GetMemoryStream());
            Mode.UpdateMemberLeave(msg.list);
        }

        private void Fun_31_36(INetData data)
        {
            GuildSkillInfoMsg_31_36 msg = new GuildSkillInfoMsg_31_36();
            msg.read(data.GetMemoryStream());
            Mode.UpdateSkills(msg.list);
        }

        private void Fun_31_37(INetData data)
        {
            GuildLearnSkillMsg_31_37 msg = new GuildLearnSkillMsg_31_37();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // Passes the learned skill's id together with the nextId from the reply.
                Mode.UpdateLearnSkill(msg.skillId, msg.nextId);
            }
        }

        private void Fun_31_38(INetData data)
        {
            GuildDevotionInfoMsg_31_38 msg = new GuildDevotionInfoMsg_31_38();
            msg.read(data.GetMemoryStream());
            // The devotion info reply and the devotion update push both end in UpdateDevotion with
            // the reply's value.
            Mode.UpdateDevotion(msg.devotion);
        }

        private void Fun_31_39(INetData data)
        {
            GuildPrayInfoMsg_31_39 msg = new GuildPrayInfoMsg_31_39();
            msg.read(data.GetMemoryStream());
            Mode.UpdatePrayInfo(msg);
        }

        /// <summary>A pray that went through changes the pray count and rank, so they are asked again.</summary>
        private void Fun_31_40(INetData data)
        {
            GuildPrayMsg_31_40 msg = new GuildPrayMsg_31_40();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.RequestPrayInfo();
            }
        }

        private void Fun_31_41(INetData data)
        {
            GuildMailMsg_31_41 msg = new GuildMailMsg_31_41();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // Passing Mode.hiringCost back keeps the stored cost, so only the remaining time
                // changes.
                Mode.UpdateHiring(msg.remainTime, Mode.hiringCost);
            }
        }

        /// <summary>The mails left after one was sent.</summary>
        private void Fun_31_42(INetData data)
        {
            GuildSendMailTimeMsg_31_42 msg = new GuildSendMailTimeMsg_31_42();
            msg.read(data.GetMemoryStream());
            Mode.UpdateHiring(msg.remainTime, Mode.hiringCost);
        }

        private void Fun_31_43(INetData data)
        {
            GuildUpdateDevotionMsg_31_43 msg = new GuildUpdateDevotionMsg_31_43();
            msg.read(data.GetMemoryStream());
            Mode.UpdateDevotion(msg.devotion);
        }

        private void Fun_31_44(INetData data)
        {
            GuildOneKeyApplyMsg_31_44 msg = new GuildOneKeyApplyMsg_31_44();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateOnekeyApply(msg.appliedIds);
            }
        }

        private void Fun_31_45(INetData data)
        {
            GuildWelfareMsg_31_45 msg = new GuildWelfareMsg_31_45();
            msg.read(data.GetMemoryStream());
            Mode.UpdateGiftInfo(msg);
        }

        private void Fun_31_46(INetData data)
        {
            GuildGetGiftMsg_31_46 msg = new GuildGetGiftMsg_31_46();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // On success only the count from the reply is passed on; the fuller gift info
                // comes through the welfare reply handled above.
                Mode.UpdateGetGift(msg.count);
            }
        }

        private void Fun_31_47(INetData data)
        {
            GuildShakeInfoMsg_31_47 msg = new GuildShakeInfoMsg_31_47();
            msg.read(data.GetMemoryStream());
            Mode.UpdateLuckDice(msg);
        }

        private void Fun_31_48(INetData data)
        {
            GuildShakeMsg_31_48 msg = new GuildShakeMsg_31_48();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // As with the gift reply, a successful shake passes on only the new count; the
                // full dice info comes from the shake info reply.
                Mode.UpdateShake(msg.count);
            }
        }

        private void Fun_31_49(INetData data)
        {
            GuildLvlUpMsg_31_49 msg = new GuildLvlUpMsg_31_49();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateLevelUp(msg.newLvl);
            }
        }

        private void Fun_31_50(INetData data)
        {
            GuildPresentBoxMsg_31_50 msg = new GuildPresentBoxMsg_31_50();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdatePresentBox(msg.roleId, msg.restBoxCount);
            }
        }

        private void Fun_31_51(INetData data)
        {
            GuildStorageMsg_31_51 msg = new GuildStorageMsg_31_51();
            msg.read(data.GetMemoryStream());
            Mode.UpdateDepot(msg.list);
        }

        private void Fun_31_52(INetData data)
        {
            GuildAuctionMsg_31_52 msg = new GuildAuctionMsg_31_52();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateDepotAuction(msg.id);
            }
        }

        private void Fun_31_53(INetData data)
        {
            GuildBoxRoleMsg_31_53 msg = new GuildBoxRoleMsg_31_53();
            msg.read(data.GetMemoryStream());
            Mode.UpdateMemberList(msg);
        }

        private void Fun_31_54(INetData data)
        {
            GuildClearApplyListMsg_31_54 msg = new GuildClearApplyListMsg_31_54();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // The list is cleared by handing UpdateVerifyList a new empty list instead of
                // removing members one by one.
                Mode.UpdateVerifyList(new System.Collections.Generic.List<PCustomDataType.PGuildApplyMember>());
            }
        }

        private void Fun_31_56(INetData data)
        {
            GuildRobberMapInfoMsg_31_56 msg = new GuildRobberMapInfoMsg_31_56();
            msg.read(data.GetMemoryStream());
            Mode.UpdateRobberMapInfo(msg);
        }

        private void Fun_31_57(INetData data)
        {
            GuildRobberStateMsg_31_57 msg = new GuildRobberStateMsg_31_57();
            msg.read(data.GetMemoryStream());
            // Any non-zero state counts as open and 0 as closed. The flag is assigned directly
            // rather than through an Update method.
            Mode.RobberIsOpen = msg.state != 0;
        }

        private void Fun_31_58(INetData data)
        {
            GuildRobberInvitationMsg_31_58 msg = new GuildRobberInvitationMsg_31_58();
            msg.read(data.GetMemoryStream());
            Failed(msg.code);
        }

        private void Fun_31_59(INetData data)
        {
            GuildStorageDelMsg_31_59 msg = new GuildStorageDelMsg_31_59();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // On success the depot item with the reply's id is removed.
                Mode.UpdateDeleteDepotItem(msg.id);
            }
        }

        private void Fun_31_60(INetData data)
        {
            GuildBuyFundMsg_31_60 msg = new GuildBuyFundMsg_31_60();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateBuyFund(msg.fund);
            }
        }

        private void Fun_31_61(INetData data)
        {
            GuildMineStateMsg_31_61 msg = new GuildMineStateMsg_31_61();
            msg.read(data.GetMemoryStream());
            // The state and the remaining time arrive together and are set in one call.
            Mode.UpdateMTaskState(msg.state, msg.restTime);
        }

        private void Fun_31_62(INetData data)
        {
            GuildMineScoreMsg_31_62 msg = new GuildMineScoreMsg_31_62();
            msg.read(data.GetMemoryStream());
            Mode.UpdateMTaskScore(msg.score);
        }

        private void Fun_31_63(INetData data)
        {
            GuildAnimalMsg_31_63 msg = new GuildAnimalMsg_31_63();
            msg.read(data.GetMemoryStream());
            Mode.UpdateAnimal(msg);
        }

        /// <summary>A feed that went through changes the pet, so its data is asked again.</summary>
        private void Fun_31_64(INetData data)
        {
            GuildFeedAnimalMsg_31_64 msg = new GuildFeedAnimalMsg_31_64();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.GetGuildAnimalInfo();
            }
        }

        private void Fun_31_65(INetData data)
        {
            GuildDungeonPrayMsg_31_65 msg = new GuildDungeonPrayMsg_31_65();
            msg.read(data.GetMemoryStream());
            // The count is assigned directly to the field rather than through an Update method,
            // with no code check.
            Mode.AnimalPrayCount = msg.count;
        }
    }
}
