/*
 * Holds the client's guild state and builds the module 31 requests. Reply handlers store or patch
 * a message object (guild info and member lists keyed by guild id, box-role lists keyed by list
 * type, robber info keyed by npc id), then call DataUpdate with the matching UPDATE_ code. Paged
 * replies for members, box-role lists and the log replace the stored object on page 1 and append
 * later pages. The matching request methods read that stored page to choose which page to ask for
 * next. Own-guild lookups all key on MeVo.instance.guildId, so UpdateGuildId changes which stored
 * entries they reach.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild data that GuildControl fills from module 31 replies, and the module 31 requests.
    /// Each change raises dataUpdated with one of the UPDATE_ codes below.
    /// </summary>
    public class GuildMode : BaseMode<GuildMode>
    {
        /// <summary>GuildBoxRoleMsg_31_53 list types: 1 gift boxes, 2 team invites, 3 guild chat, 4 wedding guests.</summary>
        public const byte GETMEMBER_GUEST = 4;

        /// <summary>
        /// Codes passed to DataUpdate so a listener can tell which part changed; several handlers
        /// share a code, e.g. UpdatePresentBox and UpdateMemberList both raise
        /// UPDATE_GUILD_MEMBERS2. They are instance fields, not constants, so they are read through
        /// the mode instance.
        /// </summary>
        public readonly int UPDATE_GUILD_INFO = 1;
        public readonly int UPDATE_GUILD_MEMBERS = 2;
        public readonly int UPDATE_GUILD_MEMBERS2 = 3;
        public readonly int UPDATE_MEMBER_MANAGER = 4;
        public readonly int UPDATE_VERIFY_LIST = 5;
        public readonly int UPDATE_LOG_LIST = 6;
        public readonly int UPDATE_OTHERGUILD_LIST = 7;
        public readonly int UPDATE_FIND_GUILD = 8;
        public readonly int UPDATE_ONEKEY_APPLY = 9;
        public readonly int UPDATE_GUILD_ID_CHANGED = 10;
        public readonly int UPDATE_QIFU = 11;
        public readonly int UPDATE_GIFT_INFO = 12;
        public readonly int UPDATE_LUCK_DICE = 13;
        public readonly int UPDATE_HIRING = 14;
        public readonly int UPDATE_GUILD_LEVEL_UP = 15;
        public readonly int UPDATE_GUILD_SKILL_INFO = 16;
        public readonly int UPDATE_GUILD_SKILL_LEARN = 17;
        public readonly int UPDATE_DEVOTION = 18;
        public readonly int UPDATE_DEPOT_ITEM = 19;
        public readonly int UPDATE_DEPOT_AUCTION = 20;
        public readonly int UPDATE_DELETE_DEPOT_ITEM = 21;
        public readonly int UPDATE_GUILD_ANIMAL_INFO = 22;
        public readonly int UPDATE_CONTRIBUTION = 23;
        public readonly int UPDATE_MTASK_SCORE = 24;
        public readonly int UPDATE_MTASK_INFO = 25;
        public readonly int UPDATE_ROBBER_INFO = 26;

        /// <summary>
        /// Basic info per guild id, written by UpdateGuildItem; entries are overwritten but never
        /// removed here, so leaving a guild keeps its info stored.
        /// </summary>
        private readonly Dictionary<uint, GuildBasicInfoMsg_31_6> guildItems = new Dictionary<uint, GuildBasicInfoMsg_31_6>();
        /// <summary>
        /// Member lists per guild id; CheckMemberInfos stores an empty placeholder here before the
        /// first page arrives.
        /// </summary>
        private readonly Dictionary<uint, GuildMemberListMsg_31_7> guildMembers = new Dictionary<uint, GuildMemberListMsg_31_7>();
        /// <summary>
        /// Box-role lists per list type (see GETMEMBER_GUEST); ClearMemberList drops one so the
        /// next GetMemberList for that type asks page 1 again.
        /// </summary>
        private readonly Dictionary<byte, GuildBoxRoleMsg_31_53> memberLists = new Dictionary<byte, GuildBoxRoleMsg_31_53>();
        /// <summary>
        /// Latest robber map info per npc id, read by GetRobberStr; a new message for the same npc
        /// replaces the old one.
        /// </summary>
        private readonly Dictionary<uint, GuildRobberMapInfoMsg_31_56> robberInfos = new Dictionary<uint, GuildRobberMapInfoMsg_31_56>();
        /// <summary>
        /// Cached "guild view never opened" flag behind ShowTips; it is reloaded from local vars
        /// whenever NeedReCheckTips is true, and the setter overwrites it directly.
        /// </summary>
        private bool showTips;

        public List<PGuildApplyMember> VerifyList;
        public GuildLogMsg_31_15 LogData;
        public GuildOtherListMsg_31_8 GuildOtherList;
        public List<PGuildBase> FindGuildList;
        public List<uint> ApplyGuidIds;
        public GuildWelfareMsg_31_45 GiftInfo;
        public GuildShakeInfoMsg_31_47 LuckDiceInfo;
        public GuildAnimalMsg_31_63 GuildAnimalInfo;
        /// <summary>
        /// Roles given a box, appended by UpdatePresentBox; it only grows here and keeps
        /// duplicates.
        /// </summary>
        public List<ulong> GrantRoles = new List<ulong>();
        public List<PGuildItem> DepotItems;
        /// <summary>
        /// Current skill ids, one per learned skill; UpdateLearnSkill swaps a learned id for its
        /// next level in place, keeping the order.
        /// </summary>
        public List<uint> GuildSkills;
        /// <summary>The first skill of each of the six guild skill slots; no reply or table fills it yet.</summary>
        public uint[] initGuildSkills;
        public uint LearnSkillId;
        public uint Devotion;
        public uint contribution;
        public uint DepotAuctionId;
        public uint DelDepotItemId;
        public ulong ManagerRoleId;
        public byte ManagerPos;
        public byte prayTimes;
        public byte maxPrayTimes;
        public byte Pos;
        public byte hiringTimes;
        public uint hiringCost;
        public uint worshipedTime;
        public uint worshipReward;
        public ushort AnimalPrayCount;
        public bool RobberIsOpen;
        public byte MTaskState;
        public uint MTaskScore;
        /// <summary>
        /// Absolute end of the current MTask state on the ServerTime.Timestamp scale, set by
        /// UpdateMTaskState.
        /// </summary>
        public int MTaskTime;
        public float LastApplyRefreshTime;
        public float LastApplyClearTime;
        /// <summary>
        /// Starts true, so the first ShowTips read loads the flag from LocalVarManager.
        /// </summary>
        public bool NeedReCheckTips = true;

        /// <summary>The guild mine event: 1 open for entry, 2 its match running.</summary>
        public bool IsMTaskOpened { get { return MTaskState > 0; } }
        public bool IsMTaskMatch { get { return MTaskState == 2; } }

        public bool ShowApplyTips
        {
            // Only a president or vice president sees the application dot, and only while
            // VerifyList holds at least one applicant; a null VerifyList (after UpdateGuildId(0))
            // counts as none.
            get { return CheckPermission() && VerifyList != null && VerifyList.Count > 0; }
        }

        /// <summary>
        /// The red dot on the guild entry: the guild view never opened on this device, a gift to
        /// take, or applications to answer.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                // The local var lookup runs once per reset; setting NeedReCheckTips to true again
                // makes the next read reload it.
                if (NeedReCheckTips)
                {
                    NeedReCheckTips = false;
                    showTips = !LocalVarManager.GetBool("Guild_View_Has_Open");
                }
                // The gift part needs a guild id above 0, so a GiftInfo left over while guildId is
                // 0 never lights the dot.
                return showTips || (MeVo.instance.guildId > 0 && GiftInfo != null && GiftInfo.canGetGift) || ShowApplyTips;
            }
            set { showTips = value; }
        }

        public bool CheckPermission()
        {
            // Compares the player's stored position byte with the two enum values; every other
            // position, including 0 after leaving, fails.
            return MeVo.instance.guildPosition == (byte)GuildPosition.President || MeVo.instance.guildPosition == (byte)GuildPosition.VicePresident;
        }

        public bool CheckPresident()
        {
            return MeVo.instance.guildPosition == (byte)GuildPosition.President;
        }

        public bool checkDepotRight()
        {
            // Depot rights are the same as management rights: president or vice president.
            return CheckPermission();
        }

        public bool CheckIsMaxLevel(ushort lvl)
        {
            // A level counts as max when the level table has no row for lvl + 1; e.g. lvl 10 is
            // max when there is no row with id 11. The sum is computed as uint, so 65535 gives
            // 65536 and does not wrap to 0.
            return BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(lvl + 1u) == null;
        }

        public string GetPositionStr(GuildPosition pos)
        {
            // The word key is "GuildMode_" plus the enum's number plus "00"; e.g. a position whose
            // value is 2 reads "GuildMode_200".
            return LanguageManager.GetWord("GuildMode_" + (int)pos + "00");
        }

        public string GetLogContent(PGuildLog log)
        {
            // The word for the log's type is the format string, and name1, name2, param1 and
            // param2 fill {0} to {3}.
            return string.Format(LanguageManager.GetWord("GuildMode_Log" + log.type), log.name1, log.name2, log.param1, log.param2);
        }

        public string GetRobberStr(uint npcId)
        {
            GuildRobberMapInfoMsg_31_56 info;
            robberInfos.TryGetValue(npcId, out info);
            // An npc with no stored info shows 0 and 0 for the current and max counts.
            return string.Format(LanguageManager.GetWord("GuildMode_600"), info == null ? 0 : info.num, info == null ? 0 : info.maxNum);
        }

        public List<SysGuildListVo> GetGuildListByType(uint type)
        {
            // FindAll returns a new list, so sorting it leaves the table's own list untouched. The
            // list is sorted by reorder ascending. List.Sort is not stable, so rows with equal
            // reorder can come out in any order.
            List<SysGuildListVo> entries = BaseDataMgr.instance.GetDataListByType<SysGuildListVo>().FindAll(vo => vo.type == type);
            entries.Sort((a, b) => a.reorder.CompareTo(b.reorder));
            return entries;
        }

        public ulong GetGuildSkillFightPoint()
        {
            // Adds up every extra_fight_point entry of every skill; e.g. skills with [100, 50] and
            // [30] give 180. Skills missing from the table or without extra points add 0, and a
            // null GuildSkills gives 0.
            ulong sum = 0;
            if (GuildSkills != null)
            {
                foreach (uint id in GuildSkills)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                    if (vo != null && vo.extra_fight_point != null)
                    {
                        foreach (uint p in vo.extra_fight_point)
                        {
                            sum += p;
                        }
                    }
                }
            }
            return sum;
        }

        public GuildBasicInfoMsg_31_6 GetGuildItem(uint guildId)
        {
            GuildBasicInfoMsg_31_6 item;
            // TryGetValue leaves item null when the guild id is not stored, so callers get null
            // rather than an exception.
            guildItems.TryGetValue(guildId, out item);
            return item;
        }

        public GuildMemberListMsg_31_7 GetGuildMembersList(uint guildId)
        {
            GuildMemberListMsg_31_7 memberListMsg;
            guildMembers.TryGetValue(guildId, out memberListMsg);
            return memberListMsg;
        }

        public GuildBoxRoleMsg_31_53 GetGuildMembers(byte type = 1)
        {
            GuildBoxRoleMsg_31_53 msg;
            memberLists.TryGetValue(type, out msg);
            return msg;
        }

        public void ClearMemberList(byte type)
        {
            memberLists.Remove(type);
        }

        /// <summary>Makes sure the own guild's member list exists, asking the server for it when it is not there yet.</summary>
        public void CheckMemberInfos()
        {
            // Nothing happens when the player is in no guild (id 0) or an entry, even the
            // placeholder, already exists.
            uint guildId = MeVo.instance.guildId;
            if (guildId == 0 || guildMembers.ContainsKey(guildId))
            {
                return;
            }
            // The placeholder goes in before the request, so a second call before the reply sends
            // nothing. Its page of 0 makes GetGuildMembersInfo ask page 1, and the page-1 reply
            // replaces it, because UpdateGuildMembers only appends pages above 1.
            guildMembers[guildId] = new GuildMemberListMsg_31_7 { guildId = guildId };
            GetGuildMembersInfo(guildId, true);
        }

        // ---- replies (called by GuildControl) ----

        public void UpdateGuildItem(GuildBasicInfoMsg_31_6 msg)
        {
            // Stored under msg.info.id, the guild id carried inside the message, not under the
            // player's own guild.
            guildItems[msg.info.id] = msg;
            DataUpdate(UPDATE_GUILD_INFO);
        }

        /// <summary>Page 1 replaces the stored list; a later page is appended.</summary>
        public void UpdateGuildMembers(GuildMemberListMsg_31_7 msg)
        {
            GuildMemberListMsg_31_7 old = GetGuildMembersList(msg.guildId);
            // Appends only when a list is stored and the page is above 1; e.g. after pages 1 and 2
            // the stored list holds both and its page is 2. A later page with nothing stored is
            // kept as it is, so the list then starts from that page.
            if (old != null && msg.page > 1)
            {
                old.page = msg.page;
                old.sum = msg.sum;
                old.list.AddRange(msg.list);
            }
            else
            {
                guildMembers[msg.guildId] = msg;
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        /// <summary>Members who joined the own guild go to the end of its member list.</summary>
        public void UpdateMemberJoin(List<PGuildMember> joinedMembers)
        {
            // Joins and leaves only patch a list that is already loaded; with none stored, the
            // update code is still raised.
            GuildMemberListMsg_31_7 members = GetGuildMembersList(MeVo.instance.guildId);
            if (members != null)
            {
                members.list.AddRange(joinedMembers);
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateMemberLeave(List<ulong> ids)
        {
            GuildMemberListMsg_31_7 members = GetGuildMembersList(MeVo.instance.guildId);
            if (members != null)
            {
                // Removes every member whose id is in ids; ids.Contains scans the list, so the
                // cost is members times ids.
                members.list.RemoveAll(m => ids.Contains(m.id));
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateMemberList(GuildBoxRoleMsg_31_53 msg)
        {
            GuildBoxRoleMsg_31_53 old = GetGuildMembers(msg.type);
            // Same paging rule as the guild member lists, but applied separately for each list
            // type.
            if (old != null && msg.page > 1)
            {
                old.page = msg.page;
                old.sum = msg.sum;
                old.list.AddRange(msg.list);
            }
            else
            {
                memberLists[msg.type] = msg;
            }
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateMemberManager(ulong roleId, byte pos)
        {
            // The managed role and position are recorded even when that role is not in the loaded
            // list.
            ManagerRoleId = roleId;
            ManagerPos = pos;
            GuildMemberListMsg_31_7 members = GetGuildMembersList(MeVo.instance.guildId);
            if (members != null)
            {
                PGuildMember member = members.list.Find(m => m.id == roleId);
                // Dropping a role to plain Member removes it from the loaded list, while any other
                // position is written onto its entry.
                if (member != null && pos == GuildMemberPosition.Member)
                {
                    members.list.Remove(member);
                }
                else if (member != null)
                {
                    member.position = pos;
                }
            }
            // When the managed role is the player, the player's own position changes too, which
            // feeds CheckPermission, CheckPresident and ShowApplyTips.
            if (roleId == MeVo.instance.Id)
            {
                MeVo.instance.guildPosition = pos;
            }
            DataUpdate(UPDATE_MEMBER_MANAGER);
        }

        public void UpdateGuildId(uint guildId)
        {
            MeVo.instance.guildId = guildId;
            // Leaving (id 0) clears the position, gift info and applications, so ShowTips no
            // longer counts them. Stored guild items and member lists remain.
            if (guildId == 0)
            {
                MeVo.instance.guildPosition = 0;
                GiftInfo = null;
                VerifyList = null;
            }
            DataUpdate(UPDATE_GUILD_ID_CHANGED);
        }

        public void UpdateVerifyList(List<PGuildApplyMember> applicants)
        {
            // The list reference is kept as passed, so later RemoveVerify calls change that same
            // list.
            VerifyList = applicants;
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void RemoveVerify(ulong roleId)
        {
            if (VerifyList != null)
            {
                // Removes every applicant with that id; the update code is raised even when
                // VerifyList is null.
                VerifyList.RemoveAll(m => m.id == roleId);
            }
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        /// <summary>Page 1 replaces the log; a later page is appended.</summary>
        public void UpdateLog(GuildLogMsg_31_15 msg)
        {
            // Same paging rule as the member lists: page 1, or anything arriving with no log
            // stored, replaces LogData.
            if (LogData != null && msg.page > 1)
            {
                LogData.page = msg.page;
                LogData.sum = msg.sum;
                LogData.list.AddRange(msg.list);
            }
            else
            {
                LogData = msg;
            }
            DataUpdate(UPDATE_LOG_LIST);
        }

        public void UpdateOtherGuildList(GuildOtherListMsg_31_8 msg)
        {
            GuildOtherList = msg;
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void UpdateFindGuild(List<PGuildBase> guilds)
        {
            FindGuildList = guilds;
            DataUpdate(UPDATE_FIND_GUILD);
        }

        public void UpdateOnekeyApply(List<uint> ids)
        {
            ApplyGuidIds = ids;
            DataUpdate(UPDATE_ONEKEY_APPLY);
        }

        public void UpdatePrayInfo(GuildPrayInfoMsg_31_39 msg)
        {
            prayTimes = msg.prayTimes;
            maxPrayTimes = msg.maxPrayTimes;
            Pos = msg.pos;
            DataUpdate(UPDATE_QIFU);
        }

        public void UpdateGiftInfo(GuildWelfareMsg_31_45 msg)
        {
            GiftInfo = msg;
            DataUpdate(UPDATE_GIFT_INFO);
        }

        /// <summary>The gift taken: count gifts are left, and none more to take until the next info.</summary>
        public void UpdateGetGift(byte count)
        {
            if (GiftInfo != null)
            {
                GiftInfo.giftCount = count;
                // Clearing this removes the gift part of the ShowTips dot until UpdateGiftInfo
                // brings a new GiftInfo.
                GiftInfo.canGetGift = false;
            }
            DataUpdate(UPDATE_GIFT_INFO);
        }

        public void UpdatePresentBox(ulong roleId, byte restBoxCount)
        {
            // The role is recorded even when no GiftInfo is stored, and the update uses the
            // box-role list code.
            GrantRoles.Add(roleId);
            if (GiftInfo != null)
            {
                GiftInfo.boxCount = restBoxCount;
            }
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateLuckDice(GuildShakeInfoMsg_31_47 msg)
        {
            LuckDiceInfo = msg;
            DataUpdate(UPDATE_LUCK_DICE);
        }

        /// <summary>A roll of the dice leaves count rolls.</summary>
        public void UpdateShake(byte count)
        {
            if (LuckDiceInfo != null)
            {
                LuckDiceInfo.count = count;
            }
            DataUpdate(UPDATE_LUCK_DICE);
        }

        public void UpdateHiring(byte times, uint cost)
        {
            hiringTimes = times;
            hiringCost = cost;
            DataUpdate(UPDATE_HIRING);
        }

        public void UpdateBuyFund(uint fund)
        {
            // The fund is written onto the own guild's stored info; with none stored, only the
            // update code is raised.
            GuildBasicInfoMsg_31_6 item = GetGuildItem(MeVo.instance.guildId);
            if (item != null)
            {
                item.other.fund = fund;
            }
            DataUpdate(UPDATE_GUILD_INFO);
        }

        public void UpdateLevelUp(byte newLvl)
        {
            GuildBasicInfoMsg_31_6 item = GetGuildItem(MeVo.instance.guildId);
            if (item != null)
            {
                // Only the stored level changes; level-dependent checks such as CheckIsMaxLevel
                // read this value through the info.
                item.info.lvl = newLvl;
            }
            DataUpdate(UPDATE_GUILD_LEVEL_UP);
        }

        public void UpdateSkills(List<uint> skillIds)
        {
            GuildSkills = skillIds;
            DataUpdate(UPDATE_GUILD_SKILL_INFO);
        }

        /// <summary>The learned skill gives way to its next level in the same slot.</summary>
        public void UpdateLearnSkill(uint skillId, uint nextId)
        {
            if (GuildSkills != null)
            {
                // IndexOf finds the first match. For example, [101, 201] learning 201 with next
                // 202 gives [101, 202]. A skill that is not there gets nextId appended, and a null
                // GuildSkills is left null.
                int i = GuildSkills.IndexOf(skillId);
                if (i >= 0)
                {
                    GuildSkills[i] = nextId;
                }
                else
                {
                    GuildSkills.Add(nextId);
                }
            }
            // LearnSkillId is set even when GuildSkills is null, so listeners can read the new id
            // from it.
            LearnSkillId = nextId;
            DataUpdate(UPDATE_GUILD_SKILL_LEARN);
        }

        public void UpdateDevotion(uint devotion)
        {
            Devotion = devotion;
            DataUpdate(UPDATE_DEVOTION);
        }

        public void UpdateContribution(uint value)
        {
            contribution = value;
            DataUpdate(UPDATE_CONTRIBUTION);
        }

        public void UpdateDepot(List<PGuildItem> depotItems)
        {
            DepotItems = depotItems;
            DataUpdate(UPDATE_DEPOT_ITEM);
        }

        public void UpdateDepotAuction(uint id)
        {
            DepotAuctionId = id;
            DataUpdate(UPDATE_DEPOT_AUCTION);
        }

        public void UpdateDeleteDepotItem(uint id)
        {
            DelDepotItemId = id;
            if (DepotItems != null)
            {
                // Removes every depot item with that id; DelDepotItemId keeps the id for listeners
                // even when nothing matched.
                DepotItems.RemoveAll(item => item.id == id);
            }
            DataUpdate(UPDATE_DELETE_DEPOT_ITEM);
        }

        public void UpdateAnimal(GuildAnimalMsg_31_63 msg)
        {
            GuildAnimalInfo = msg;
            DataUpdate(UPDATE_GUILD_ANIMAL_INFO);
        }

        public void UpdateRobberMapInfo(GuildRobberMapInfoMsg_31_56 msg)
        {
            robberInfos[msg.npc] = msg;
            DataUpdate(UPDATE_ROBBER_INFO);
        }

        public void UpdateMTaskState(byte state, uint restTime)
        {
            MTaskState = state;
            // The remaining time is added to the current server timestamp; e.g. Timestamp 1000 and
            // restTime 300 give 1300.
            MTaskTime = com.game.module.SystemData.ServerTime.Instance.Timestamp + (int)restTime;
            DataUpdate(UPDATE_MTASK_INFO);
        }

        public void UpdateMTaskScore(uint score)
        {
            MTaskScore = score;
            DataUpdate(UPDATE_MTASK_SCORE);
        }

        // ---- requests (module 31) ----

        private static void Send(byte cmd, Action<MemoryStream> write = null)
        {
            // Each request gets a fresh stream. write fills the body in field order, and a null
            // write sends an empty body.
            MemoryStream msdata = new MemoryStream();
            if (write != null)
            {
                write(msdata);
            }
            AppNet.gameNet.send(msdata, 31, cmd);
        }

        public void CreateGuild(string name, byte icon)
        {
            // The body is written as the name string followed by the icon byte.
            Send(1, ms => { proto_util.writeString(ms, name); proto_util.writeUByte(ms, icon); });
        }

        /// <summary>type: 0 hand over the presidency, 1 promote, 2 demote, 3 kick; pos: the new position.</summary>
        public void ManageGuild(byte type, ulong roleId, byte pos = 0)
        {
            // pos is always written and defaults to 0, so every request body has the same layout
            // whatever the type.
            Send(3, ms => { proto_util.writeUByte(ms, type); proto_util.writeULong(ms, roleId); proto_util.writeUByte(ms, pos); });
        }

        public void LeaveGuild()
        {
            Send(4);
        }

        public void ModifyGuildNotice(string notice)
        {
            Send(5, ms => proto_util.writeString(ms, notice));
        }

        public void GetGuildBaseInfo(uint guildId)
        {
            Send(6, ms => proto_util.writeUInt(ms, guildId));
        }

        /// <summary>first asks for page 1; otherwise the page after the stored one, while pages remain.</summary>
        public void GetGuildMembersInfo(uint guildId, bool first)
        {
            GuildMemberListMsg_31_7 old = GetGuildMembersList(guildId);
            // For example, a stored page 2 of sum 5 asks page 3, and page 5 of 5 sends nothing. No
            // stored list, a stored page of 0 (the placeholder) or first asks page 1.
            byte page = 1;
            if (!first && old != null && old.page > 0)
            {
                if (old.page >= old.sum)
                {
                    return;
                }
                page = (byte)(old.page + 1);
            }
            Send(7, ms => { proto_util.writeUInt(ms, guildId); proto_util.writeUByte(ms, page); });
        }

        public void GetOtherGuildInfo(ushort page, bool notFull = false)
        {
            Send(8, ms => { proto_util.writeUShort(ms, page); proto_util.writeBool(ms, notFull); });
        }

        public void VerifyGuildList()
        {
            Send(11);
        }

        public void JoinGuild(uint guildId)
        {
            Send(12, ms => proto_util.writeUInt(ms, guildId));
        }

        public void Verify(ulong roleId, bool agree)
        {
            Send(13, ms => { proto_util.writeULong(ms, roleId); proto_util.writeBool(ms, agree); });
        }

        /// <summary>Asks for the page after the stored log, or page 1 when there is none.</summary>
        public void GetLogList()
        {
            // The page is computed before the check but only sent while the stored page is below
            // sum; e.g. stored page 3 of 3 sends nothing, and no log asks page 1.
            byte page = (byte)(LogData == null ? 1 : LogData.page + 1);
            if (LogData != null && LogData.page >= LogData.sum)
            {
                return;
            }
            Send(15, ms => proto_util.writeUByte(ms, page));
        }

        public void ChangeGuildName(string name)
        {
            Send(16, ms => proto_util.writeString(ms, name));
        }

        public void ModifySetting(byte lvlLimit, byte autoAcceptStudent)
        {
            Send(17, ms => { proto_util.writeUByte(ms, lvlLimit); proto_util.writeUByte(ms, autoAcceptStudent); });
        }

        public void FindGuildByGuildId(uint guildId)
        {
            Send(20, ms => proto_util.writeUInt(ms, guildId));
        }

        public void GetHiringInfo()
        {
            Send(22);
        }

        public void GetMobaiReward()
        {
            Send(21);
        }

        public void RequestGuildContribution()
        {
            Send(30);
        }

        public void RequestSkillInfo()
        {
            Send(36);
        }

        public void LearnSkill(uint skillId)
        {
            Send(37, ms => proto_util.writeUInt(ms, skillId));
        }

        public void RequestPrayInfo()
        {
            Send(39);
        }

        public void Pray(byte type)
        {
            Send(40, ms => proto_util.writeUByte(ms, type));
        }

        public void Hiring()
        {
            Send(41);
        }

        public void OnekeyApply(List<uint> guildIds)
        {
            // The whole id list goes in one request through writeLoopUInt.
            Send(44, ms => proto_util.writeLoopUInt(ms, guildIds));
        }

        public void GetGuildGiftInfo()
        {
            Send(45);
        }

        public void GetGuildGift()
        {
            Send(46);
        }

        public void GetLuckDiceInfo()
        {
            Send(47);
        }

        public void GetLuckDice()
        {
            Send(48);
        }

        public void GuildLevelUp()
        {
            Send(49);
        }

        public void PresentGiftBox(ulong roleId)
        {
            Send(50, ms => proto_util.writeULong(ms, roleId));
        }

        public void GetDepotInfo()
        {
            Send(51);
        }

        public void DepotAuctionItem(uint id, uint price)
        {
            Send(52, ms => { proto_util.writeUInt(ms, id); proto_util.writeUInt(ms, price); });
        }

        /// <summary>Asks for the page after the stored list of that type, or page 1 when there is none.</summary>
        public void GetMemberList(byte type = 1)
        {
            GuildBoxRoleMsg_31_53 old = GetGuildMembers(type);
            // The next page is sent without comparing it against sum; e.g. a stored page 2 asks
            // page 3.
            byte page = (byte)(old == null ? 1 : old.page + 1);
            Send(53, ms => { proto_util.writeUByte(ms, type); proto_util.writeUByte(ms, page); });
        }

        public void ClearVerifyList()
        {
            // Only the request is sent; the local VerifyList changes when a reply reaches
            // UpdateVerifyList.
            Send(54);
        }

        public void GetRobberMapInfo(uint npcId)
        {
            Send(56, ms => proto_util.writeUInt(ms, npcId));
        }

        public void FightGuildRobberForTeam(uint npcId)
        {
            Send(58, ms => proto_util.writeUInt(ms, npcId));
        }

        public void DelGuildDepotItem(uint id)
        {
            Send(59, ms => proto_util.writeUInt(ms, id));
        }

        public void BuyFund()
        {
            Send(60);
        }

        public void GetGuildAnimalInfo()
        {
            Send(63);
        }

        public void FeedGuildAnimal(byte type)
        {
            Send(64, ms => proto_util.writeUByte(ms, type));
        }
    }
}
