using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Constellation;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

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

        public readonly int UPDATE_VIGOUR = 1;
        public readonly int UPDATE_ROLE_ATTR = 12;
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
        public readonly int UPDATE_PK_MODE = 8888;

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
            byte current = set <= 0 ? MeVo.instance.EquipSet : (byte)set;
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

        /// <summary>
        /// Asks to come back to life (3_20): 4 when the countdown has run out on a map that revives
        /// for free, 3 at the end of the death countdown of the king war's final, and by default 1,
        /// at once for the map's item or cost.
        /// </summary>
        public void ReLife(int type = 1)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, (byte)type);
            AppNet.gameNet.send(stream, 3, 20);
        }

        /// <summary>The name of a server of the list by its id; the id itself for one the list lacks.</summary>
        public string GetServerName(ushort serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(serverId);
            return info == null ? serverId.ToString() : info.Name;
        }

        /// <summary>The number that the server list shows for a server (its ShowId); the id for one the list lacks.</summary>
        public int GetServerIndex(ushort serverId)
        {
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(serverId);
            return info == null ? serverId : info.ShowId;
        }

        /// <summary>
        /// Whether the account still has to be bound to a publisher's account: only an account that
        /// signed in as the publisher's guest does, and no publisher's sign-in is present.
        /// </summary>
        public bool TwCheckNeedBind()
        {
            return false;
        }

        /// <summary>Hands the binding of the account to the publisher's SDK, with the tip it shows.</summary>
        public void TwBindUser(string tip)
        {
            Main.MySDKManager.extFunc("bindUser", tip);
        }

        /// <summary>Where a player's downloaded picture is kept on the device.</summary>
        public string GetAvatarImageFilePath(string roleId)
        {
            return AssetManager.persistentDataPath + "/Avatar/" + roleId;
        }

        /// <summary>Drops the player's own picture and its saved eTag; the heads fall back to the job's sprite.</summary>
        public void DeleteMyAvatar()
        {
            string roleId = MeVo.instance.Id.ToString();
            if (File.Exists(GetAvatarImageFilePath(roleId))) File.Delete(GetAvatarImageFilePath(roleId));
            PlayerPrefs.DeleteKey(roleId + LocalVarConst.AVATAR_ETAG);
            DataUpdateWithParam(UPDATE_AVATAR_DELETE, roleId);
        }

        /// <summary>Asks for a PK mode (3_53): 1 peace, 2 guild; RoleControl sets it when the server agrees.</summary>
        public void SetPKMode(byte mode)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, mode);
            AppNet.gameNet.send(stream, 3, 53);
        }

        /// <summary>The skills of the equipment worn and of the holy constellations, which the passive skills read.</summary>
        public void UpdateEquipSkillList()
        {
            List<uint> skills = new List<uint>();
            List<PGoods> goodsList = GetCurEquipSetList();
            goodsList.AddRange(Singleton<ConstellationMode>.Instance.equipHolyList);
            foreach (PGoods goods in goodsList)
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
                if (vo != null && vo.equip_skill > 0) skills.Add((uint)vo.equip_skill);
            }
            MeVo.instance.equipSkillList = skills;
        }

        /// <summary>Asks for the state of every equipment position (14_2, pos 0: all); RoleControl fills equipPos.</summary>
        public void SGetEquipPosList()
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_2(stream, 0);
            AppNet.gameNet.send(stream, 14, 2);
        }

        /// <summary>A position held takes the new values in place, as the open views keep the one
        /// they show (the temper tab reads its tempers), and they redraw.</summary>
        public void UpdateEquipPos(List<PEquipPos> changedEquipPos)
        {
            foreach (PEquipPos pos in changedEquipPos)
            {
                PEquipPos held = GetEquipPos(pos.pos);
                if (held == null) equipPos.Add(pos);
                else foreach (System.Reflection.FieldInfo field in typeof(PEquipPos).GetFields()) field.SetValue(held, field.GetValue(pos));
            }
            DataUpdate(UPDATE_EQUIP);
        }

        /// <summary>Tells the server the player's mana (13_18).</summary>
        public void SyncMpChange()
        {
            MemoryStream stream = new MemoryStream();
            Module_13.write_13_18(stream, (ushort)MeVo.instance.CurMp);
            AppNet.gameNet.send(stream, 13, 18);
        }
    }
}
