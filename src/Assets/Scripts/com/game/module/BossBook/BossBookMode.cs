/*
 * Holds the player's boss-card levels as sent by the server and the static card table, and builds
 * the text and numbers the boss-book screens show from them. Attribute tables are shaped
 * att[group][entry][column]. Column 0 is a property id and column n is that property's value at
 * card level n. Per-card fragment costs sit in number[level]. The two request methods send the
 * list query and the level-up command. UPDATE_INFO and UPDATE_UPLVL are the codes listeners such
 * as the view react to, and for UPDATE_UPLVL the view expects a uint[] of card id and new level.
 * UpdateHhhd recomputes the two tip flags that ShowTips combines.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookMode : BaseMode<BossBookMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_UPLVL = 2;

        /// <summary>
        /// Pairs of card id (key) and owned level (val). The value is null until the server first
        /// replies.
        /// </summary>
        public List<PKeyValue> ListBossBooks { get; set; }
        /// <summary>
        /// Read once, when the mode is built. The filtered lists below are taken from it.
        /// </summary>
        public List<SysBossCard> ListSysVo = BaseDataMgr.instance.GetDataListByType<SysBossCard>();
        public bool ShowMainTips;
        public bool ShowWildTips;

        /// <summary>
        /// Type-1 cards, filtered on first read and then cached. Later changes to ListSysVo are not
        /// seen.
        /// </summary>
        List<SysBossCard> _list_sysMainInfo;
        public List<SysBossCard> list_sysMainInfo
        {
            get
            {
                if(_list_sysMainInfo == null)
                {
                    _list_sysMainInfo = new List<SysBossCard>();
                    foreach(SysBossCard card in ListSysVo)
                    {
                        if (card.type == 1)
                            _list_sysMainInfo.Add(card);
                    }
                }
                return _list_sysMainInfo;
            }
        }
        /// <summary>
        /// Type-2 cards, built and cached the same way as the type-1 list.
        /// </summary>
        List<SysBossCard> _list_sysWildInfo;
        public List<SysBossCard> list_sysWildInfo
        {
            get
            {
                if (_list_sysWildInfo == null)
                {
                    _list_sysWildInfo = new List<SysBossCard>();
                    foreach (SysBossCard card in ListSysVo)
                    {
                        if (card.type == 2)
                            _list_sysWildInfo.Add(card);
                    }
                }
                return _list_sysWildInfo;
            }
        }
        /// <summary>
        /// Names for card colours 1 to 6. GetStringByColor subtracts one to index into this array.
        /// </summary>
        string[] colorString = new string[6] { LanguageManager.GetWord("BossBookMode_100"), LanguageManager.GetWord("BossBookMode_200"), LanguageManager.GetWord("BossBookMode_300"), LanguageManager.GetWord("BossBookMode_400"), LanguageManager.GetWord("BossBookMode_500"), LanguageManager.GetWord("BossBookMode_600") };
        public override bool ShowTips
        {
            get { return ShowMainTips || ShowWildTips; }
        }

        /// <summary>
        /// Linear search of the server pairs. It returns 0 when the list has not arrived yet or the
        /// id has no entry, so "unowned" and "level 0" look the same to callers.
        /// </summary>
        public uint GetBookLvlById(uint id)
        {
            if(ListBossBooks == null)
                return 0;
            foreach(PKeyValue kv in ListBossBooks)
            {
                if (kv.key == id)
                    return kv.val;
            }
            return 0;
        }

        /// <summary>
        /// Adds up every attribute of every owned card (level above 0) at that card's level, keyed
        /// by property id. It gives one formatted line per property. For example, two owned cards
        /// that both give property p, worth 10 and 20 at their levels, produce one line for p with
        /// 30.
        /// </summary>
        public string GetHaveProSum()
        {
            string attrText = string.Empty;
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach(PKeyValue kv in ListBossBooks ?? new List<PKeyValue>())
            {
                if(kv.val > 0)
                {
                    SysBossCard vo = BaseDataMgr.instance.GetDataById<SysBossCard>(kv.key);
                    // kv.val picks the value column, so the card's level must be lower than each
                    // row's length.
                    for(int i=0;i<vo.att.Length;i++)
                    {
                        for (int j = 0; j < vo.att[i].Length;j++ )
                        {
                            if(!dic.ContainsKey(vo.att[i][j][0]))
                            {
                                dic.Add(vo.att[i][j][0],vo.att[i][j][kv.val]);
                            }else
                            {
                                uint val = dic[vo.att[i][j][0]];
                                dic[vo.att[i][j][0]] = val + vo.att[i][j][kv.val];
                            }
                        }
                    }
                }
            }
            foreach(KeyValuePair<uint,uint> kv in dic)
            {
                attrText += VoUtils.RoleAttrFormat((PropertyConst)kv.Key, kv.Value, false, true, false, "：") + "\n";
            }
 
            return attrText;
        }

        /// <summary>
        /// Builds one line per attribute at the given level. It returns an empty string for level 0
        /// or for a level past the table, so a "next level" request at the top gives no text. With
        /// att[0][0] = {p, 10, 20, 30}, level 2 shows 20, and level 4 fails the length check.
        /// </summary>
        public string GetAttrProStr(uint[][][] att,uint lvl)
        {
            string attrText = string.Empty;
            // Only the first row's length is checked. Every row is assumed to have the same number
            // of level columns.
            if(att[0][0].Length > lvl && lvl > 0)
            {
                for(int i=0;i<att.Length;i++)
                {
                    for(int j=0;j<att[i].Length;j++)
                    {
                        attrText += VoUtils.RoleAttrFormat((PropertyConst)att[i][j][0], att[i][j][lvl], false, true, false, "：+") + "\n";
                    }
                }
            }
            return attrText;
        }
        public string GetStringByColor(uint color)
        {
            return colorString[color - 1];
        }

        /// <summary>
        /// Queries the player's card levels. The reply is handled outside this class.
        /// </summary>
        public void request87_1()
        {
            MemoryStream stream = new MemoryStream();
            Module_87.write_87_1(stream);
            AppNet.gameNet.send(stream, 0x57, 1);
        }

        /// <summary>
        /// Asks the server to raise the given card by one level.
        /// </summary>
        public void request87_2(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_87.write_87_2(stream,id);
            AppNet.gameNet.send(stream, 0x57, 2);
        }

        /// <summary>
        /// Refreshes both tip flags from the current bag counts and card levels.
        /// </summary>
        public void UpdateHhhd()
        {
            getIsShowMainHhhd();
            getIsShowWildHhhd();
        }
       
        /// <summary>
        /// The flag is set when any type-1 card has enough fragments for its next level and is not
        /// yet at its top level. The scan stops at the first such card.
        /// </summary>
        private void getIsShowMainHhhd()
        {
            int have = 0;
            uint lvl = 0;
            bool boo = false;
            foreach (SysBossCard card in list_sysMainInfo)
            {
                have = Singleton<GoodsMode>.Instance.getGoodsCountInBag(card.fragment);
                uint booklvl = getListBooksItem(card);
                // At the top level, the last cost is used so the index stays in range. The booklvl
                // check below still keeps that card from setting the flag.
                uint idx = booklvl >= card.number.Length ? booklvl - 1 : booklvl;
                lvl = card.number[idx];
                if (have >= lvl && booklvl != card.number.Length)
                {
                    boo = true;
                    break;
                }
            }
            ShowMainTips = boo;
        }
        /// <summary>
        /// Same rule as the type-1 check, over the type-2 cards.
        /// </summary>
        private void getIsShowWildHhhd()
        {
            int have = 0;
            uint lvl = 0;
            bool boo = false;
            foreach (SysBossCard card in list_sysWildInfo)
            {
                have = Singleton<GoodsMode>.Instance.getGoodsCountInBag(card.fragment);
                uint booklvl = getListBooksItem(card);
                uint idx = booklvl >= card.number.Length ? booklvl - 1 : booklvl;
                lvl = card.number[idx];
                if (have >= lvl && booklvl != card.number.Length)
                {
                    boo = true;
                    break;
                }
            }
            ShowWildTips = boo;
        }
        /// <summary>
        /// Sums owned card attributes the same way GetHaveProSum does, as signed ints keyed by
        /// property. It then turns them into one combat-power number for the player's current job
        /// and level.
        /// </summary>
        public uint GetFightPoint()
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            foreach(PKeyValue kv in ListBossBooks ?? new List<PKeyValue>())
            {
                if (kv.val > 0)
                {
                    SysBossCard vo = BaseDataMgr.instance.GetDataById<SysBossCard>(kv.key);
                    for (int i = 0; i < vo.att.Length; i++)
                    {
                        for (int j = 0; j < vo.att[i].Length; j++)
                        {
                            if (!dic.ContainsKey((PropertyConst)vo.att[i][j][0]))
                            {
                                dic.Add((PropertyConst)vo.att[i][j][0], (int)vo.att[i][j][kv.val]);
                            }
                            else
                            {
                                int val = dic[(PropertyConst)vo.att[i][j][0]];
                                dic[(PropertyConst)vo.att[i][j][0]] = val + (int)vo.att[i][j][kv.val];
                            }
                        }
                    }
                }
            }
            return (uint)GoodsConst.CalcFightPoint(dic, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, false);
        }

        /// <summary>
        /// Same lookup as GetBookLvlById, keyed by the card's id.
        /// </summary>
        private uint getListBooksItem(SysBossCard card)
        {
            if(ListBossBooks == null)
                return 0;
            foreach(PKeyValue kv in ListBossBooks)
            {
                if (kv.key == card.id)
                    return kv.val;
            }
            return 0;
        }
    }
}
