/*
 * Holds client-side guild treasure state: the treasure table, the player's own digs, a paged help
 * list, remaining free digs and the shovel count. The control feeds server payloads into the
 * update methods, and each change is announced with a DataUpdate or DataUpdateWithParam code that
 * the views switch on. It also counts pending rewards, stores a not-received-help notice for a
 * later alert, and builds star-coloured treasure names.
 */
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace com.game.module.GuildTreasures
{
    using com.game.module.test;
    using System.Collections.Generic;

    class GuildTreasureMode : BaseMode<GuildTreasureMode>
    {
        public List<PTreasure> TreasureList;
        public List<PDigTreasure> MyList = new List<PDigTreasure>();
        public List<PHelpTreasure> HelpList = new List<PHelpTreasure>();
        public ushort page;
        public ushort maxPage;
        public const byte UPDATE_TREASURE = 1;
        public const byte UPDATE_REMAIN = 2;
        public const byte UPDATE_SHOVEL = 3;
        public const byte UPDATE_MY_TREASURE = 4;
        public const byte UPDATE_HELP_TREASURE = 5;
        public const byte UPDATE_HELP_TREASURE_ONE = 6;
        /// <summary>
        /// First help-list index that changed, which the help view uses to redraw only from there.
        /// It is 0 after page 1, the old count after a page is appended, and the removed position
        /// after a deletion.
        /// </summary>
        public int flashIndex;
        public byte Remain;
        public int ShovelCount;
        public bool ShowNeedOpenTips { get; private set; }
        int rewardType;
        /// <summary>
        /// Goes up with each reward notice and down with each reward received, never below 0;
        /// HavReward reports whether any reward is pending. rewardType keeps the type of the latest
        /// notice.
        /// </summary>
        int rewardCount = 0;
        public bool HavReward {
            get
            {
                return rewardCount > 0;
            }
        }

        public void OnNeedOpenTip()
        {
            ShowNeedOpenTips = false;
            // The flag is cleared first; the alert appears only when a notice has been stored,
            // naming the treasure with its star colour.
            if (notifyNotRecv != null)
            {
                var vo = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(notifyNotRecv.treaId * 100u + notifyNotRecv.type);
                ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("GuildTreasureMode_100"), GetColorName(vo.name, notifyNotRecv.star)), "OK", null, string.Empty);
            }
        }

        public void UpdateTreasure(List<PTreasure> treasures)
        {
            TreasureList = treasures;
            DataUpdate(UPDATE_TREASURE);
        }

        public void UpdateRemain(byte remain)
        {
            Remain = remain;
            DataUpdate(UPDATE_REMAIN);
        }

        public void UpdateShovel(int count)
        {
            ShovelCount = count;
            DataUpdate(UPDATE_SHOVEL);
        }

        public void UpdateMyTreasure(List<PDigTreasure> digs)
        {
            MyList = digs;
            DataUpdate(UPDATE_MY_TREASURE);
        }

        public void UpdateDigging(byte type, List<PDigTreasure> digs)
        {
            if (type == 0) // 我挖的宝
            {
                foreach (var pd in digs)
                {
                    // Entries are matched by id: a new id is appended and a known one replaced.
                    // The message appears when an entry gains a helper, meaning helpId goes from 0
                    // or less to positive.
                    int index = MyList.FindIndex(p => p.id == pd.id);
                    if (index < 0)
                    {
                        MyList.Add(pd);
                    }
                    else
                    {
                        if (MyList[index].helpId <= 0 && pd.helpId > 0)
                        {
                            MessageManager.Show(pd.helpName + LanguageManager.GetWord("GuildTreasureMode_200"), MessageManager.ShowType.NORMAL);
                        }
                        MyList[index] = pd;
                    }
                }
                DataUpdate(UPDATE_MY_TREASURE);
            }
            else // 互助的宝
            {
                foreach (var pd in digs)
                {
                    // Help entries not already in the list are ignored, never added; known ones
                    // get helpId and remainTime copied and a single-row update. The notice shows
                    // when this player becomes the helper of an entry that had none.
                    int index = HelpList.FindIndex(p => p.id == pd.id);
                    if (index >= 0)
                    {
                        var helpVo = HelpList[index];
                        if (helpVo.helpId <= 0 && pd.helpId == MeVo.instance.Id)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("GuildTreasureMode_300"), helpVo.roleName), MessageManager.ShowType.NORMAL);
                        }
                        helpVo.helpId = pd.helpId;
                        helpVo.remainTime = pd.remainTime;
                        DataUpdateWithParam(UPDATE_HELP_TREASURE_ONE, helpVo);
                    }
                }
            }
        }

        public void GetReward(uint uniqueId)
        {
            // The pending count drops even when the id is found in neither list.
            if (rewardCount > 0) rewardCount--;
            byte treaId = 0, type = 0, star = 0;

            var d = MyList.Find(p => p.id == uniqueId);
            if (d != null)
            {
                treaId = d.treaId;
                type = d.type;
                star = d.star;
            }
            else
            {
                var d1 = HelpList.Find(p => p.id == uniqueId);
                // When neither list holds the id, nothing is shown or deleted.
                if (d1 == null) return;
                treaId = d1.treaId;
                type = d1.type;
                star = d1.star;
            }
            var vo = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(treaId * 100u + type);
            var refreshVo = BaseDataMgr.instance.GetDataById<SysGuildTreasureRefreshVo>(star);
            // Each reward row gives amount reward[1] * (reward[2] + add): reward[1] = 2, reward[2]
            // = 3 and a refresh add of 1 give 2 * (3 + 1) = 8 of goods reward[0].
            for (int i = 0; i < vo.goods_reward.Length; i++) { uint[] reward = vo.goods_reward[i]; Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(reward[0], reward[1] * (reward[2] + refreshVo.add)); }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            DeleteDigging(uniqueId);
        }

        public void DeleteDigging(uint uniqueId)
        {
            // MyList is searched first, and the help list only when the id is not there. index
            // carries over, so a hit in MyList also runs the block below with that index, setting
            // flashIndex and raising UPDATE_HELP_TREASURE.
            var index = MyList.FindIndex(p => p.id == uniqueId);
            if (index >= 0)
            {
                MyList.RemoveAll(p => p.id == uniqueId);
                DataUpdate(UPDATE_MY_TREASURE);
            }
            else
            {
                index = HelpList.FindIndex(p => p.id == uniqueId);
            }
            if (index >= 0)
            {
                flashIndex = index;
                HelpList.RemoveAll(p => p.id == uniqueId);
                DataUpdate(UPDATE_HELP_TREASURE);
            }
        }

        public void UpdateGetReward(byte type, uint uniqueId)
        {
            // Type 0 targets my dig list and any other type the help list; in both cases the
            // matching entry's remainTime is set to 0.
            rewardType = type;
            rewardCount++;
            if (type == 0) // 我的宝贝
            {
                var pd = MyList.Find(p => p.id == uniqueId);
                if (pd != null)
                {
                    pd.remainTime = 0;
                    DataUpdate(UPDATE_MY_TREASURE);
                }
            }
            else
            {
                var pd = HelpList.Find(p => p.id == uniqueId);
                if (pd != null)
                {
                    pd.remainTime = 0;
                    DataUpdateWithParam(UPDATE_HELP_TREASURE_ONE, pd);
                }
            }
        }

        public void UpdateHelpList(ushort page, ushort maxPage, List<PHelpTreasure> helpItems)
        {
            this.page = page;
            this.maxPage = maxPage;

            // Page 1 replaces the list and redraws from index 0. Later pages are appended: 10
            // entries plus page 2 set flashIndex to 10.
            if (page == 1)
            {
                flashIndex = 0;
                HelpList = helpItems;
            }
            else
            {
                flashIndex = this.HelpList.Count;
                HelpList.AddRange(helpItems);
            }
            DataUpdate(UPDATE_HELP_TREASURE);
        }

        private GuildTreasureNotifyNotRecvHelpMsg_97_15 notifyNotRecv;
        public void UpdateNotifyNotRecv(GuildTreasureNotifyNotRecvHelpMsg_97_15 msg)
        {
            notifyNotRecv = msg;
            ShowNeedOpenTips = true;
        }

        /// <summary>
        /// The five star prefixes are read once, when the class is first used.
        /// </summary>
        private static string[] starName = { LanguageManager.GetWord("GuildTreasureMode_400"), LanguageManager.GetWord("GuildTreasureMode_500"), LanguageManager.GetWord("GuildTreasureMode_600"), LanguageManager.GetWord("GuildTreasureMode_700"), LanguageManager.GetWord("GuildTreasureMode_800") };
        public static string GetColorName(string name, int star)
        {
            // Stars above five are clamped to five. Star 2 takes prefix starName[1] and colour
            // ColorUtils.ColorStrings[2], and the name is closed with the NGUI colour end tag
            // "[-]".
            if (star > starName.Length)
            {
                star = starName.Length;
            }
            name = starName[star - 1] + name;
            return ColorUtils.ColorStrings[star] + name + "[-]";
        }

        public void OpenRewardView()
        {
            // The view's type is the latest reward notice's type plus one, so type 0 opens type 1.
            Singleton<GuildTreasuresMainView>.Instance.OpenViewBytType((byte)(rewardType + 1));
        }
    }
}
