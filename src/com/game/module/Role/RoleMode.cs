using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's role data: the equipment worn in every set and the state of each equipment
    /// position, the titles, the world level, and another player's equipment being looked at.
    /// </summary>
    public class RoleMode : BaseMode<RoleMode>
    {
        /// <summary>Where the buy-vigour prompt was opened from.</summary>
        public enum BuyVigourFrom
        {
            DEFAULT,
            FAST_FIGHT,
        }

        public readonly int UPDATE_ROLE_ATTR = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_FORTUNE = 3;
        public readonly int PLAYER_UPGRADE_INFO = 4;
        public readonly int UPDATE_TITLE_LIST = 5;
        public readonly int UPDATE_TITLE = 6;
        public readonly int UPDATE_OTHER_INFO = 7;
        public readonly int UPDATE_OTHER_EQUIP = 8;
        public readonly int UPDATE_AVATAR_IMAGE = 9;
        public readonly int Update_AVATAR_UPLOAD = 10;
        public readonly int UPDATE_AVATAR_DELETE = 11;

        /// <summary>The equipment worn, in every set (PGoods.set).</summary>
        public List<PGoods> equipList = new List<PGoods>();
        /// <summary>Enhancement, refining and luck of each equipment position.</summary>
        public List<PEquipPos> equipPos = new List<PEquipPos>();
        /// <summary>Another player being looked at: the role (one entry), its equipment and positions.</summary>
        public List<PRoleAttr> otherAttr = new List<PRoleAttr>();
        public List<PGoods> otherList = new List<PGoods>();
        public List<PEquipPos> otherEquipPos = new List<PEquipPos>();
        public List<uint> titleList = new List<uint>();
        /// <summary>Title id and the seconds it has left.</summary>
        public List<PKeyValue> titleTimeInfo = new List<PKeyValue>();

        public uint WorldLv;
        /// <summary>The exp bonus below the world level, in hundredths of a percent.</summary>
        public uint WorldLvExpAddPercent;
        /// <summary>The red dot on the title entry.</summary>
        public bool ShowBQTips;

        public static RoleMode instance { get { return Instance; } }

        public void UpdateEquipList(List<PGoods> goodsInfo)
        {
            foreach (PGoods goods in goodsInfo)
            {
                equipList.RemoveAll(g => g.id == goods.id);
                if (goods.count > 0) equipList.Add(goods);
            }
            DataUpdate(UPDATE_EQUIP);
        }

        public void DeleteEquips(List<uint> ids)
        {
            equipList.RemoveAll(g => ids.Contains(g.id));
            DataUpdate(UPDATE_EQUIP);
        }

        public PEquipPos GetEquipPos(int pos)
        {
            return equipPos.Find(p => p.pos == pos);
        }

        public List<PGoods> GetCurEquipSetList(int set = -1)
        {
            byte current = set < 0 ? MeVo.instance.EquipSet : (byte)set;
            return equipList.FindAll(g => g.set == current);
        }

        public PGoods getEquipByPos(uint pos, byte set)
        {
            return equipList.Find(g => g.pos == pos && g.set == set);
        }

        public PGoods getEquipById(uint id)
        {
            return equipList.Find(g => g.id == id);
        }

        /// <summary>The common equipment of the set worn (weapon to shoes, GoodsConst.POS_WEAPON to POS_SHOE).</summary>
        public List<PGoods> getCommonEquipList()
        {
            return GetCurEquipSetList().FindAll(g => g.pos >= 1 && g.pos <= 8);
        }

        /// <summary>Suit id and how many of its pieces a set wears.</summary>
        public Dictionary<int, int> GetSuitDic(byte set)
        {
            Dictionary<int, int> suits = new Dictionary<int, int>();
            foreach (PGoods goods in GetCurEquipSetList(set))
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                if (vo == null || vo.suit_id == 0) continue;
                int count;
                suits.TryGetValue(vo.suit_id, out count);
                suits[vo.suit_id] = count + 1;
            }
            return suits;
        }

        /// <summary>The head icon of a job: its portrait in the job table.</summary>
        public string GetPlayerHeadSpriteName(int job)
        {
            return BaseDataMgr.instance.GetSysRoleBaseInfo(job).print.ToString();
        }

        /// <summary>Exp with the world-level bonus, which only a player below the world level gets.</summary>
        public ulong GetExpAdd(ulong exp)
        {
            if (MeVo.instance.Level >= WorldLv) return exp;
            return exp * (10000 + WorldLvExpAddPercent) / 10000;
        }

        public void RequestTitleList()
        {
            MemoryStream stream = new MemoryStream();
            Module_42.write_42_1(stream);
            AppNet.gameNet.send(stream, 42, 1);
        }

        /// <summary>Puts a title on (op 1) or takes it off (op 2).</summary>
        public void PutOnTitle(uint titleId) { SendTitle(1, titleId); }
        public void PutOffTitle(uint titleId) { SendTitle(2, titleId); }

        private void SendTitle(byte op, uint titleId)
        {
            MemoryStream stream = new MemoryStream();
            Module_42.write_42_2(stream, op, titleId);
            AppNet.gameNet.send(stream, 42, 2);
        }
    }
}
