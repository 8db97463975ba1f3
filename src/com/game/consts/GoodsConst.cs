/*
 * Holds the item and equipment constants (storage codes, slot positions, quality levels, item ids)
 * and static helpers that classify goods ids, map quality to display colors and score equipment as
 * a fight point. Classifiers check whether an id has a row in a BaseDataMgr table, or read that
 * row's type and subtype. Equipment stats are parsed from SysEquipVo strings with StringUtils and
 * combined with the player's per-slot PEquipPos state (grade, stren, refine, attrs, luck) into
 * PropertyConst dictionaries. These dictionaries are merged with AddProperyDic, and every
 * fight-point method ends in the CalcFightPointLong overload that takes an AttType. The class
 * reads shared state from RoleMode, GoodsMode, ConstellationMode, MeVo and PolishMode, but stores
 * none beyond its static tables.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Closet;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.data;
using com.game.vo;
using com.game.module.Contract;
using com.game.module.Constellation;
using com.game.module.SoulStar;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.utils;
using com.game.module.test;

namespace com.game.consts
{
	/// <summary>
	/// Every member is a constant, an enum, a static table or a static method, so no instance is
	/// ever needed.
	/// </summary>
	public class GoodsConst
	{
        /// <summary>
        /// Equipment category codes numbered 1 to 5.
        /// </summary>
        public enum EquipType
        {
			Common = 1,
			Fashion = 2,
            GodWeapon = 3,
            Wing =4,
            Marry_Ring = 5,
        }

        /// <summary>
        /// Storage codes. GetGoodsRepos returns REPOS_BAG, REPOS_EQUIP, REPOS_CONSTELLATION or
        /// REPOS_CONSTELLATION_HOLY, or 0 when the item is in none of those lists.
        /// </summary>
        public const int REPOS_BAG          =1;

        public const int REPOS_EQUIP        =2;     //2

        public const int REPOS_STORE        =3;     //3

        public const int REPOS_DEBRIS       =4;     //4

        public const int REPOS_GEM          =5;     //5
        
		
		public const int REPOS_LIGHT_WEAPON =7;     //7
        
        public const int REPOS_FASHION      =8;     //8

		public const int REPOS_BOOK = 13; 			//13 书籍
        
        /// <summary>
        /// isClosetDebris compares this value with SysItemVo.type, so in that check the storage
        /// code also serves as an item type.
        /// </summary>
        public const int REPOS_SOUL = 20;//神魔之匙

        public const int REPOS_CARD = 12;//契约之卡
        
        public const int REPOS_CONSTELLATION = 9;      //星座装备 9


        public const int REPOS_CONSTELLATION_HOLY = 14;              //星座神圣装备 14

        public const int REPOS_MARRAYRING   = 10;   //姻缘10

        public const int REPOS_PETEQUIP     = 11;//宠物装备

		/// <summary>
		/// Debris subtypes. The values 1 and 3 are also defined as the SubtypeDebirsEquipt and
		/// SubtypeDebirsFashion constants below.
		/// </summary>
		public enum DebrisSubType
		{
			equipt = 1,
			pet = 2,
			fashion = 3,
			other = 4,
		}

        public enum Goods99SubType
        {
            money = 2,                  //金币
            exp = 3,                    //经验
        }

        public enum OtherSubType
        {
            petEvlove = 1,
            closet = 8,
            NameColorChange = 10,
            Sophistication = 11,
            contract = 14,
            EquipReborn = 16,
            EquipArmorReborn = 17,
        }

        public enum PowerGoodsType
        {
            gold = 1,
            wood = 2,
            water = 3,
            fire = 4,
            earth = 5,
            hlb_hurt = 6,
            hlb_resist = 7,
            gold_debris = 11,
            wood_debris = 12,
            water_debris = 13,
            fire_debris = 14,
            earth_debris = 15,
            exp = 99,
        }

        public enum TrumpGoodsSubType
        {
            exp = 1,
            debris = 2,
            skillBook = 3,
            pet = 6,
        }

		/// <summary>
		/// Item subtype constants. SubtypeDebirsEquipt is also used by isTrumpExpItem, and
		/// SubtypeDebirsFashion by isClosetDebris.
		/// </summary>
		public const int SUBTYPE_EXPIRE_EXCHANGE = 2;//道具可以兑换
        /// <summary>
        /// 兽魂碎片
        /// </summary>
		public const int SubtypeDebirsEquipt = 1;
        /// <summary>
        /// 神魔碎片  
        /// </summary>
		public const int SubtypeDebirsFashion = 3;

        /// <summary>
        /// 道具类型数据
        /// </summary>
        /// 
        public const int TYPE_COMMON = 0;
        /// <summary>
        /// TYPE_PET has the same value as PET_EQUIP and SMELT_GOODS below, so a comparison with a
        /// bare 3 cannot tell which of them was meant.
        /// </summary>
        public const int TYPE_PET = 3;
        public const int SUBTYPE_COMMON = 0;
		/// <summary>
		/// Equipment slot positions as stored in SysEquipVo.pos and PGoods.pos. Positions 1 to 8
		/// are the common slots that IsCommonEquip accepts, and 99 is the medal slot.
		/// </summary>
		public const int POS_WEAPON = 1;
		public const int POS_HELMET = 2;
		public const int POS_ARMOUR = 3;
		public const int POS_PANTS = 4;
		public const int POS_NECKLACE = 5;
		public const int POS_RING = 6;
		public const int POS_BELT = 7;
		public const int POS_SHOE = 8;
		public const int POS_WING = 12;
		public const int POS_MARRY_RING = 13;
		public const int POS_GOD = 10;
		public const int POS_FASHION = 11;
		public const int POS_MEDAL = 99;
		public const int EQUIP_TYPE1 = 1;//SysEquipVo.type of common equipment
		/// <summary>
		/// IsCommonEquip accepts positions 1 to CommonEquipCount inclusive, which are exactly
		/// POS_WEAPON through POS_SHOE.
		/// </summary>
		public const int CommonEquipCount = 8;//普通装备数量（10）装备除去时装，神器
        
        public enum WingSubType
        {
            Advanced = 1,  //飞升
            Transformation = 2,//进化
        }

        /// <summary>
        /// Indexed by quality minus one. WHITE (1) reads index 0 and PINK (7) reads index 6, so the
        /// seven entries match the seven quality constants below.
        /// </summary>
        private static readonly UnityEngine.Color[] QUALITY_COLOR = new UnityEngine.Color[] { ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR };
        /// <summary>
        /// Entry for entry, this parallels QUALITY_COLOR. Each entry wraps the {0} placeholder in
        /// an opening color tag and the closing tag "[-]", ready for string.Format.
        /// </summary>
        private static readonly string[] QUALITY_COLOR_FORMAT = new string[] { "[FFFFFF]{0}[-]", "[279800]{0}[-]", "[1094e9]{0}[-]", "[da08f3]{0}[-]", "[ff7000]{0}[-]", "[ff0000]{0}[-]", "[ff6799]{0}[-]" };

        /// <summary>
        /// ConvertColor and ConvertColorFormat read these two arrays when needHigh is true. They
        /// hold the same entries as the normal arrays.
        /// </summary>
        private static readonly UnityEngine.Color[] QUALITY_HIGH_COLOR = new UnityEngine.Color[] { ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR, ColorConst.PINK_COLOR };
        private static readonly string[] QUALITY_HIGH_COLOR_FORMAT = new string[] { "[FFFFFF]{0}[-]", "[279800]{0}[-]", "[1094e9]{0}[-]", "[da08f3]{0}[-]", "[ff7000]{0}[-]", "[ff0000]{0}[-]", "[ff6799]{0}[-]" };

        /// <summary>
        /// POS_WEAPON, POS_HELMET,POS_ARMOUR,POS_PANTS,POS_NECKLACE,POS_RING,POS_BELT,POS_SHOE
        /// </summary>
        public static List<int> equipSortList = new List<int> { POS_WEAPON, POS_HELMET, POS_ARMOUR, POS_PANTS, POS_NECKLACE, POS_RING, POS_BELT, POS_SHOE, POS_MEDAL, POS_WING ,POS_MARRY_RING };


        /// <summary>
        /// Quality levels 1 to 7. They are used as one-based indexes into the color arrays above
        /// and into ColorUtils.ColorStrings.
        /// </summary>
        public const int WHITE = 1;
		public const int GREEN = 2;
		public const int BLUE = 3;
		public const int PURPLE = 4;
		public const int ORANGE = 5;
		public const int RED = 6;
		public const int PINK = 7;

		/// <summary>
		/// ROLE_EQUIP and PET_EQUIP separate player equipment from pet equipment.
		/// </summary>
		public const int PET_EQUIP = 3;
		public const int ROLE_EQUIP = 0;
		public const int SMELT_GOODS = 3;
		/// <summary>
		/// isTrumpExpItem compares TYPE_TRUMP with SysItemVo.type.
		/// </summary>
		public const int TYPE_TRUMP = 5;
        public const int TYPE_TRUMP_TRUMP = 6;

        /// <summary>
        /// Item type code for power goods.
        /// </summary>
        public const int ITEM_TYPE_POWER = 8;//power_id
		#region 道具ID

		public const uint STREN_GOODS_ID = 100001;      //代表上阵英雄铸魂消耗的道具

        //上阵正戒强化消耗
        public const uint MARRY_RING_STREN_GOODS_ID = 100120;

        //太阳石的item_id
        public const uint SUN_STONE = 100095;
		/// <summary>
		/// isGoldEnough passes GOLD_GOODS_ID to the "how to get" view when the player is short of
		/// gold.
		/// </summary>
		public const uint GOLD_GOODS_ID = 900002;       //代表金币
		public const uint EXP_GOODS_ID = 900003;//经验代表英雄经验
        public const uint DIAM_GOODS_ID = 900001;       //代表赏金
        public const uint BIND_DIAM_GOODSID = 900030;   //钻石
        /// <summary>
        /// SKILL_POINT and SKILL_PET_POINT below share the same id, so an id check cannot tell them
        /// apart.
        /// </summary>
        public const uint SKILL_POINT = 900005;         //弓神术点
		public const uint BLACK_COIN = 900022;          //关于象牙塔的黑币
		public const uint BLACK_REFRESH_ID = 100012;    //关于象牙塔的副本刷新令

		public const uint SD_GOODS_ID = 100002;                 //附灵石

        public const uint POLISH_ID = 100008;//极品法球id
        public const uint POLISH_LOCK_ID = 100009;            //锁定符

        public const uint MARK_SUMMON_GOODS_ID = 100064;        //徽记召唤符
        public const uint MARK_TRUMP_SUMMON_GOODS_ID = 100065;  //npc徽记首次召唤的祝福签

        public const uint ZIFU_EXP_GOODS_ID = 900023;          //代表字符经验道具

        public const uint ID_REFINE = 100066;                    //绿色后打开洗炼界面物品ID
        public const uint ID_IDENTIFY = 100011;                  //鉴定卷轴的ID
        public const uint ID_IDENTIFY_AGAIN = 100077;                  //洗练卷轴的ID  
        public const uint ID_IDENTIFY_HOLY = 100050;//神圣鉴定卷轴的ID

        public const uint JINGJIE_DAN_ID = 120000;//进阶丹道具ID

        /// <summary>
        /// isGoldEnough looks up QIAN_DAI_ZI in the bag to decide which view to open.
        /// QIAN_DAI_ZIP_ID further down has the same value.
        /// </summary>
        public const uint QIAN_DAI_ZI = 400027;//代表钱袋子

        public const uint SKILL_STUDY_POINT = 900024;   //弓神术升级点数

        /// <summary>
        /// Same value as SKILL_POINT above.
        /// </summary>
        public const uint SKILL_PET_POINT = 900005; // 宠物学习技能点数

        public const uint GUILD_DEVOTE = 900013;//家族贡献

        public const uint FUHUO_GOODS_ID = 100076;//高昂的战斗精神证

        public const uint LAN_PING_ID = 900031;//蓝苹

        public const uint LEVEL_UP_GOODS = 900166;//战魂药水

        public const uint SOUL_GET_GOODS = 900032; //神魂
        //魔心石  100292...100297
        public const uint MAGIC_STONE = 100293;  //树精魔心石  

        public const uint FAME_GOODS_ID = 900033;//声望值
		public const uint STARMAZE_GOODS_ID = 100021;//闪星

        public const uint Equip_ZhuanXi_Goods1 = 100080;//装备转职(上) 1级转2级
        public const uint Equip_ZhuanXi_Goods2 = 100081;//装备转职(下)  
        public const uint Equip_ZhuanXi_Goods3 = 100186;//装备转职(上) 2级转3级
        public const uint Equip_ZhuanXi_Goods4 = 100187;//装备转职(下)

		public const uint CLOSET_FUMO_GOODS = 100086;//时装附魔

        public const uint Equip_ZhuanZhi_Goods1 = 100092;//装备转质(red)
        public const uint Equip_ZhuanZhi_Goods2 = 100093;//装备转质(silver)
        public const uint Equip_ZhuanZhi_Goods3 = 100094;//装备转质(gray)
        public const uint GUARD_STAR = 100506;//守护星
        public const uint GUARD_LOCK = 100507;//守护之星锁定符
        public const uint OPEN_CONSTELLATION_ID = 100509;//开启星座道具ID
        public const uint GUARD_SUBLIMATION_1 = 100405;//初升镜片
        public const uint GUARD_SUBLIMATION_2 = 100406;//耀辉镜片
        public const uint GUARD_SUBLIMATION_3 = 100407;//赤玄镜片
        public const uint GUARD_SUBLIMATION_4 = 100408;//神羽镜片

        public const uint KING_TREASURE_REWARD = 100139;//王者宝箱奖励

        public const uint TARIN_GOODS_ID = 111130;//训练ID

        public const uint FIGHT_SPRIT_SKILL_GOODS_ID = 100575; //斗灵技能道具id

        public const uint SOUL_STAR_CARVE_1 = 100225;         //刻符
        public const uint SOUL_STAR_CARVE_2 = 100226;	    //刻符
        public const uint SOUL_STAR_CARVE_3 = 100227;	//刻符
        public const uint SOUL_STAR_CARVE_4 = 100228;	//刻符
        public const uint SOUL_STAR_CARVE_5 = 100229;	//刻符
        #endregion
        public const uint STAR_STONE = 100022;   //星石道具

        /// <summary>
        /// These two are shop entry ids, not item ids, so they belong to a different number space
        /// from the ids around them.
        /// </summary>
        public const uint QIAN_DAI_ZI_SHOP_ID = 400;   //钱袋子在商店里面的ID

        public const uint QIAN_DAI_ZI_BANGZUAN_SHOP_ID = 409;   //钱袋子在商店里面的ID

        public const uint QIAN_DAI_ZIP_ID = 400027;  //钱袋子P道具卡ID

        public const uint XIAO_LABA_ID = 900144; //小喇叭
        /// <summary>
        /// 星图道具ID
        /// </summary>
        public const uint StarMap = 100010;

        public const uint WabaoItemId = 100019; //挖宝道具。
        public const uint WabaoRareId = 100020;//稀有挖宝道具

        public const uint INGOT_ID = 900035; //元宝

        /// <summary>
        /// Medicine types 1 to 5. MEDICINE_TYPE_NUM equals the highest type, which is also the
        /// number of types.
        /// </summary>
        public const byte MEDICINE_TYPE_HURT = 1;
        public const byte MEDICINE_TYPE_ATT_MAX = 2;
        public const byte MEDICINE_TYPE_HP = 3;
        public const byte MEDICINE_TYPE_DEF_P = 4;
        public const byte MEDICINE_TYPE_DEF_M = 5;
        public const byte MEDICINE_TYPE_NUM = 5;

        public const uint GOODS_LUCK_MEDICINE = 5;

        /// <summary>
        /// Builds the localization key from the slot position. For example, pos 3 looks up
        /// "Equip.Pos3".
        /// </summary>
        public static string GetEquipPosName(int pos)
        {
            return LanguageManager.GetWord("Equip.Pos" + pos);
        }

        public static string GetPetEquipPosName(int pos)
        {
            return LanguageManager.GetWord("PetEquip.Pos" + pos);
        }

        /// <summary>
        /// Takes a display index rather than a slot position. It maps the index through
        /// equipSortList first, so index 8 becomes POS_MEDAL (99) and looks up "Equip.Pos99".
        /// </summary>
        public static string GetEquipIndexName(int index)
        {
            return LanguageManager.GetWord("Equip.Pos" + EquipIndex2VoPos(index));
        }

        /// <summary>
        /// Inverse of EquipIndex2VoPos. Positions missing from equipSortList, such as POS_GOD (10)
        /// or POS_FASHION (11), give -1.
        /// </summary>
        public static int EquipVoPos2Index(int pos)
        {
            return equipSortList.IndexOf(pos);
        }

        /// <summary>
        /// Valid indexes are 0 to 10, the entries of equipSortList. Any other index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int EquipIndex2VoPos(int index)
        {
            return equipSortList[index];
        }

        /// <summary>
        /// 获取物品类型
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static ItemType getItemType(uint goodsId)
        {
            // The order of the checks decides the result when an id appears in several tables:
            // power, then trump, then the item table, then the equipment id range, then medal,
            // then wardrobe. The first match wins. An id in the equipment range that also has an
            // item row is reported as BaseGoods. An id found in no table also falls through to
            // BaseGoods.
            if (IsPowerGoods(goodsId))
            {
                return ItemType.PowerGoods;
            }
            if (IsTrump(goodsId))
            {
                return ItemType.Trump;
            }
            if (IsBaseGoods(goodsId))
            {
                return ItemType.BaseGoods;
            }
            if (IsEquip(goodsId))
            {
                return ItemType.Equip;
            }
            if (IsMedal(goodsId))
            {
                return ItemType.Medal;
            }
            if (IsWardrobe(goodsId))
            {
                return ItemType.Wardrobe;
            }
            return ItemType.BaseGoods;
        }

        /// <summary>
        /// 返回道具图标图籍ID
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static int GetIcon(uint goodsId)
        {
            // Ids in the equipment range read their icon from SysEquipVo, and every other id reads
            // it from SysItemVo. The id must exist in the chosen table, because the row is used
            // without a null check.
            int icon;
            if (IsEquip(goodsId))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                icon = equipVo.icon;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                icon = itemVo.icon;
            }
            return icon;
        }

        /// <summary>
        /// Like IsMedal, IsWardrobe, IsWeaponChange, IsBaseGoods and IsTrump below, this only tests
        /// whether the id has a row in the matching config table.
        /// </summary>
        public static bool IsPowerGoods(uint goodsId){
			return BaseDataMgr.instance.GetDataById<SysPower>(goodsId)!=null;
		}

		public static bool IsMedal(uint goodsId)
		{
			return BaseDataMgr.instance.GetDataById<SysMedal>(goodsId) != null;
		}

        public static bool IsEquip(uint goodsId)
        {
            // A pure numeric range test with both ends exclusive, and no table lookup. For
            // example, 20000 is equipment, while 10000 and 100000 are not. Item ids from 100000
            // upward therefore never count as equipment.
            return goodsId > 10000 && goodsId < 100000;
        }

        /// <summary>
        /// True only for item rows whose type is 23. Ids with no SysItemVo row give false.
        /// </summary>
        public static bool isSoulStar(uint goodsId)
        { 
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (itemVo!=null)
            {
                return itemVo.type == 23;
            }
            return false;
        }

        /// <summary>
        /// Delegates to the byte overload using the equipment's pos. A null equip gives false.
        /// </summary>
        public static bool IsCommonEquip(PCustomDataType.PEquip equip)
        {
            if (equip != null)
                return IsCommonEquip(equip.pos);

            return false;
        }

        public static bool IsCommonEquip(byte equipPos)
        {
            // Accepts positions 1 to 8 inclusive. For example, POS_SHOE (8) is common, while
            // POS_WING (12) and POS_MEDAL (99) are not.
            if (equipPos <= GoodsConst.CommonEquipCount && equipPos > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsWardrobe(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysWardrobeVo>(goodsId)!=null;
        }

        public static bool IsWeaponChange(uint goodsId){
			return BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(goodsId)!=null;
		}

		public static bool IsBaseGoods(uint goodsId){
			return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId)!=null;
		}

		public static bool IsTrump(uint goodsId){
			return BaseDataMgr.instance.GetDataById<SysTrumpVo>(goodsId)!=null;
		}

        /// <summary>
        /// Resolves the row and defers to the SysItemVo overload, which handles a missing row by
        /// returning false.
        /// </summary>
        public static bool isTrumpExpItem(uint goodsId)
        {
			SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
			return isTrumpExpItem(itemVo);
		}

		public static bool isTrumpExpItem(SysItemVo itemVo)
		{
			// The item needs both type TYPE_TRUMP (5) and subtype SubtypeDebirsEquipt (1).
			if (itemVo != null && itemVo.type == TYPE_TRUMP && itemVo.subtype == SubtypeDebirsEquipt)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Both conditions must hold: the id is in the equipment range and it has a wardrobe row. A
        /// wardrobe row outside the range does not make an id count as fashion.
        /// </summary>
        public static bool isFashion(uint equipId)
        {
			if (!GoodsConst.IsEquip(equipId))
			{
				return false;
			}
			SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(equipId);
			if (wardrobeVo == null) 
			{
				return false;
			}
			return true;
		}

        /// <summary>
        ///  衣橱 道具
        /// </summary>
        public static bool isClosetItem(uint goodsId)
        {
            // Item type 18 with subtype closet (8). The reborn, sophistication and name-color
            // checks below use the same type 18 and differ only in subtype.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            return goodsVo.type == 18 && goodsVo.subtype  == (int)OtherSubType.closet;
        }

        /// <summary>
        /// 道具，type=18&subtype=16/17
        /// </summary>
        public static bool IsEquipRebornItem(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            // Accepts either reborn subtype, 16 or 17. Every id that passes IsEquipArmorReborn
            // also passes this check.
            return goodsVo.type == 18 && (goodsVo.subtype == (int)OtherSubType.EquipReborn || goodsVo.subtype == (int)OtherSubType.EquipArmorReborn);
        }

        /// <summary>
        /// The narrower check: only subtype EquipArmorReborn (17) qualifies.
        /// </summary>
        public static bool IsEquipArmorReborn(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            return goodsVo.type == 18 && goodsVo.subtype == (int)OtherSubType.EquipArmorReborn;
        }

        public static bool IsSophisticationItem(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            return goodsVo.type == 18 && goodsVo.subtype == (int)OtherSubType.Sophistication;
        }

        public static uint GetEquipRebornItemID(int goods_price, SysEquipVo vo)
        {
            // Maps a reborn price to the item id it consumes. A price with no case returns 0.
            uint id = 0;
            switch (goods_price)
            {
                case 22:
                    id = 100128;
                    break;
                case 26:
                    id = 100129;
                    break;
                case 30:
                    id = 100130;
                    break;
                case 34:
                    // 装备重铸根据部位区分道具定价
                    if (vo != null)
                    {
                        // Price 34 is the only case that depends on the equipment. The weapon
                        // slot, or a null vo, gives 100131, and any other slot gives 100045. For
                        // example, price 34 with vo.pos 3 returns 100045.
                        if (vo.pos == GoodsConst.POS_WEAPON)
                        {
                            id = 100131;
                        }
                        else
                        {
                            id = 100045;
                        }
                    }
                    else
                    {
                        id = 100131;
                    }
                    break;
                case 38:
                    id = 100132;
                    break;
                case 40:
                    id = 100047;
                    break;
                default:
                    break;
            }
            return id;
        }

        /// <summary>
        /// 衣橱碎片
        /// </summary>
        public static bool isClosetDebris(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            // Item type REPOS_SOUL (20) with subtype SubtypeDebirsFashion (3).
            return goodsVo.type == REPOS_SOUL && goodsVo.subtype == SubtypeDebirsFashion;
        }

        /// <summary>
        /// 通用道具是否可查看
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static bool isShowPreview(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            // Any show text other than exactly "0" enables the preview. Ids with no item row give
            // false.
            if (goodsVo.show != "0")
            {
                return true;
            }
            return false;
        }

        //判断是否是变色卡
        public static bool IsNameColorChangeCard(uint goodsId)
        {
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                return false;
            }
            return goodsVo.type == 18 && goodsVo.subtype == (int)OtherSubType.NameColorChange;
        }
        /// <summary>
        /// 根据装备ID获得你身上的这个装备
        /// </summary>
        public static SysEquipVo GetEquipVoById(uint Id)
        {
            // Matches the instance id (PGoods.id), not the config goodsId. It returns the
            // SysEquipVo row for the matching worn item's goodsId, or null when nothing worn has
            // that id.
            List<PCustomDataType.PGoods> equipList = RoleMode.Instance.equipList;
            foreach (PCustomDataType.PGoods item in equipList)
            {
                if (item.id == Id)
                    return BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
            }
            return null;
        }

		public static PCustomDataType.PGoods GetEquipPGoodsInfoByGoodsId(uint goodsId)
		{
            // Builds a fresh template item with no reborn level or appraise attributes. It does
            // not search the player's inventory.
            return BuildEquipPGoodsInfo(goodsId,0,0,null);
		}
        ///获取mingjvname颜色 逗号隔开，第一个是品质颜色，二是中文类型，三是小类
        public static int[] GetGoodsOrEquipColorTypes(int goodsId)
        {
            // Tries the item table first and the equipment table second. When the id is in
            // neither, it returns {1, 0, 0}: white quality, with type and subtype 0.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo((uint)goodsId);
            if (goodsVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo((uint)goodsId);
                if (equipVo == null)
                    return new int[] { 1, 0, 0 };
                else
                    return new int[] { equipVo.color, equipVo.type, equipVo.subtype };
            }
            else
                return new int[] { goodsVo.color, goodsVo.type, goodsVo.subtype };
        }

        /// <summary>
        /// 获取名字颜色
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static bool GetNameColor(uint goodsId, out string name, out Color color)
        { 
            // Checks the item table, then the equipment table, and picks the color by quality
            // minus one. Unlike the string overload, it does not consult SysPower, so power goods
            // get false and gray.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipVo == null)
                {
                    name = string.Empty;
                    color = Color.gray;
                    return false;
                }
                else
                {
                    name = equipVo.name;
                    color = QUALITY_COLOR[equipVo.color - 1];
                    return true;
                }
            }
            else
            {
                name = goodsVo.name;
                color = QUALITY_COLOR[goodsVo.color - 1];
                return true;
            }
        }

        public static bool GetNameColor(uint goodsId, out string name, out string color)
        {
            // Checks the item, equipment and power tables in that order, and the first hit
            // supplies the name and the color string at index quality minus one.
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goodsVo != null)
            {
                name = goodsVo.name;
                color = ColorUtils.ColorStrings[goodsVo.color-1];
                return true;
            }

            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
            if(equipVo!=null)
            {
                name = equipVo.name;
                color = ColorUtils.ColorStrings[equipVo.color-1];
                return true;
            }

            // When none of the three tables has the id, the name is empty, the color is a bare
            // opening tag with no {0} placeholder, and the method returns false.
            SysPower power = BaseDataMgr.instance.GetDataById<SysPower>(goodsId);
            if (power != null)
            {
                name = power.name;
                color = ColorUtils.ColorStrings[power.color - 1];
                return true;
            }
            name = string.Empty;
            color = "[7c7c7c]";
            return false;
        }

        /// <summary>
        /// Uses the Color overload, so ids found only in the power table come back gray.
        /// </summary>
        public static Color GetColor(uint goodsId)
        {
            string name = string.Empty;
            Color color;
            if (GetNameColor(goodsId, out name, out color))
                return color;

            return Color.gray;
        }

        /// <summary>
        /// 获取文本色值
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color ConvertColor(int color,bool needHigh = false)
        {
            // Quality is one-based, so ConvertColor(3) reads index 2. Any value above the table
            // length, currently 7, returns GRAY_COLOR.
            if(color <= QUALITY_COLOR.Length)
            {
                if (needHigh)
                    return QUALITY_HIGH_COLOR[color - 1];
                 return QUALITY_COLOR[color - 1];
            }
            return ColorConst.GRAY_COLOR;
        }


        /// <summary>
        /// 获取更改格式化文本色值
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ConvertColorFormat(int color, bool needHigh = false)
        {
            // The fallback format keeps the {0} placeholder, so string.Format still works for
            // qualities above 7.
            if (color <= QUALITY_COLOR_FORMAT.Length)
            {
                if (needHigh)
                    return QUALITY_HIGH_COLOR_FORMAT[color - 1];
                return QUALITY_COLOR_FORMAT[color - 1];
            }
            return "[7c7c7c]{0}[-]";
        }

        /// <summary>
        /// 根据物品唯一ID查找装备信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static PCustomDataType.PGoods  GetEquipPGoodsInfoById(uint id)
        {
            // Searches by instance id in a fixed order: worn equipment, bag equipment,
            // constellation equipment, holy constellation equipment, then RoleMode.otherList. The
            // first list that contains the id wins, and the method returns null when none does.
            PCustomDataType.PGoods pGoods = RoleMode.Instance.equipList.Find(delegate(PCustomDataType.PGoods g) { return g.id == id; });
            if (pGoods==null)
                pGoods = GoodsMode.Instance.GetEquipListInBag().Find(delegate(PCustomDataType.PGoods g) { return g.id == id; });

            if (pGoods == null)
                pGoods = com.game.module.Constellation.ConstellationMode.Instance.equipList.Find(delegate(PCustomDataType.PGoods g) { return g.id == id; });//查找星座道具

            if (pGoods == null)
                pGoods = com.game.module.Constellation.ConstellationMode.Instance.equipHolyList.Find(delegate(PCustomDataType.PGoods g) { return g.id == id; });//查找星座神圣装备

            if (pGoods == null)
                pGoods = RoleMode.Instance.otherList.Find(delegate(PCustomDataType.PGoods g) { return g.id == id; });//查找仓库装备

			return pGoods;
        }

        public static PCustomDataType.PGoods BuildEquipPGoodsInfo(uint goodsId,byte transLvl=0,byte transExp=0, List<PCustomDataType.PEquipAppraise> appraiseAttr = null)
        {
            // Every built item has a count of 1 and exactly one PEquip. That single entry,
            // equip[0], is what CopyEquipAttr, CalcEquipFightPoint and getEquipAttrStr read.
            PCustomDataType.PGoods pGoods = new PCustomDataType.PGoods();
            pGoods.goodsId = goodsId;
            pGoods.count = 1;
			SysEquipVo equipVO = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
	        PCustomDataType.PEquip equip = new PCustomDataType.PEquip();
            equip.transLvl = transLvl;
            equip.transExp = transExp;
            // A null appraiseAttr leaves the new PEquip's own appraiseAttr value in place.
            if(appraiseAttr != null)
            {
                equip.appraiseAttr = appraiseAttr;
            }
            pGoods.equip.Add(equip);
            return pGoods;
        }
        
        //根据pos获取身上穿的装备
        public static PCustomDataType.PGoods GetEquipByPos(byte pos)
        {
            // Scans only the currently selected equipment set. Entries with no PEquip data are
            // skipped, and the first entry at the slot is returned, or null if there is none.
            List<PCustomDataType.PGoods> equipList = RoleMode.Instance.GetCurEquipSetList();
            foreach (PCustomDataType.PGoods goodsInfo in equipList)
            {
                if (goodsInfo.equip.Count == 0) continue;
                if (goodsInfo.pos == pos)
                    return goodsInfo;
            }
            return null;
        }

        /// <summary>
        /// 获取身上部位pos=合格, 返回对应部位的装备。
        /// </summary>
        public static SysEquipVo GetEquipBuyPos(int pos){
			// Unlike GetEquipByPos, this does not skip entries with an empty equip list, and it
			// returns the config row rather than the PGoods.
			List<PCustomDataType.PGoods> equipList = RoleMode.Instance.GetCurEquipSetList();
			PCustomDataType.PGoods goodsInfo = equipList.Find (g=>g.pos==pos);
			if (goodsInfo != null) {
				return BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsInfo.goodsId);
			}
			return null;
		}


        //获取玩家当前装备 获得此装备的相性时装+神武时装+（与装备技能的）预览
        public static SysSkillBaseVo GetSelfFashionOrGodWeaponSkill(uint pos)
        {
            // Reads the slot from the set selected in MeVo.instance.EquipSet, and returns null
            // when that slot is empty.
            PCustomDataType.PGoods fashionInfo = RoleMode.Instance.getEquipByPos(pos,MeVo.instance.EquipSet);
            if (fashionInfo == null)
                return null;
            else
                return GetFashionOrGodWeaponSkill(fashionInfo.goodsId);
        }

        /// <summary>
        /// 根据当前的神武/时装的id 获得神武/时装的相性技能
        /// </summary>
        /// <param name="goodsId">神武/时装的id</param>
        /// <returns>相性技能</returns>
        public static SysSkillBaseVo GetFashionOrGodWeaponSkill(uint goodsId)
        {
			// Returns null when the id has no closet row.
			SysClosetVo closetVo = BaseDataMgr.instance.GetDataById<SysClosetVo>(goodsId);
			if (closetVo == null)
			{
				return null;
			}
			// The raw skill string must be longer than two characters. Otherwise no skill is
			// returned. When it is long enough, the first parsed number is the skill id, so a
			// string that parses to [5001, 2] yields skill 5001.
			if (closetVo.skill.Length > 2)
			{
				return BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)StringUtils.GetStringToInt(closetVo.skill)[0]);
			}
            
            return null;
        }

        /// <summary>
        /// 验证钱币是否足够,传入需要金币，没金币弹到充值界面，返回flase
        /// </summary>
        /// <param name="gold"></param>
        /// <param name="callback">回调方法为传入的参数方法</param>
        public static bool isGoldEnough(int gold, ClickCallback callback = null)
        {
            // The cost is cast to ulong before comparing, so a negative cost wraps to a huge value
            // and counts as not enough. Whenever gold is short the method returns false after
            // opening a view, without waiting for the player.
            if ((ulong)gold > MeVo.instance.gold)
            {
                //通过钱袋子使用-----------------------------------
                PCustomDataType.PGoods qlqInfo = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(QIAN_DAI_ZI);
                // If the bag holds a QIAN_DAI_ZI item, its detail view opens and the callback is
                // not invoked.
                if (qlqInfo != null)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.OpenView(qlqInfo);
                }
                else
                {
                    //没有钱袋子的人打开获得界面
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(GOLD_GOODS_ID);
                    // The callback runs only on the branch where the get-guide view opens.
                    if (callback != null)
                        callback();
                }
                
                return false;
            }
            return true;
        }

        public static bool isDiamEnough(int diam, ClickCallback callback = null, StoreShopConst.MoneyType type = StoreShopConst.MoneyType.Diam_Bind_First)
        {
            // The balance comes from the given money type, which defaults to Diam_Bind_First. As
            // in isGoldEnough, the cost is cast to ulong before the comparison.
            ulong moneyCount = MeVo.instance
                    .GetMoneyByType(type);
            if ((ulong)diam > moneyCount)
            {
                // Opens a two-button confirm and returns false at once. The confirm button opens
                // UI guide 41 and then runs the callback. The other button does nothing.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsConst_800"), "SELECT_ONE", delegate () { UIGuideConst.openByUIGuideID(41); if (callback != null) callback(); }, LanguageManager.GetWord("GoodsConst_900"),
                    delegate ()
                    {
                    }, LanguageManager.GetWord("GoodsConst_1000"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取装备附加的附灵属性
        /// </summary>
        /// <param name="equipVo"></param>
        /// <param name="equip"></param>
        /// <returns></returns>
        public static int getEquipAdditionProperty(uint baseValue, SysEquipVo equipVo, PCustomDataType.PEquipPos equipPos)
        {
            //无强化
            if (equipPos == null)
            {
                // With no slot state, the base value is scaled by the equipment's own quality
                // effect. For example, base 200 with effect 120 gives 240.
                SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
                return (int)(baseValue * colorVo.effect / 100f);
            }
            //强化
            SysColorVo _colorVo = BaseDataMgr.instance.getColorVo(1);
            
            // With slot state, the color row is fixed at 1 instead of the item's quality. The
            // first stren_type id chooses the growth number: for att and def, the second value of
            // the physical or magic string; for hp, the second value of the hp string. The result
            // is (base + growth × stren) × effect / 100. For example, base 100, growth 5, stren 10
            // and effect 100 give 150. Other property ids leave the growth at 0.
            int[] perpertyArr = StringUtils.GetStringToInt(equipVo.stren_type);
            int propertyId = 0;
            int number = 0;
            if (perpertyArr.Length > 0)
            {
                propertyId = perpertyArr[0];
                AttType type = VoUtils.getAttType(equipVo);
                switch (propertyId)
                {
                    case (int)PropertyConst.att:
                        int[] tempAttArr = null;
                        if (type == AttType.phy)
                        {
                            tempAttArr = StringUtils.GetStringToInt(equipVo.att_p_max);
                        }
                        else
                        {
                            tempAttArr = StringUtils.GetStringToInt(equipVo.att_m_max);
                        }           
                        number = tempAttArr[1];
                        break;
                    case (int)PropertyConst.def:
                        int[] tempDefArr = null;
                        if (type == AttType.phy)
                        {
                            tempDefArr = StringUtils.GetStringToInt(equipVo.def_p);
                        }
                        else
                        {
                            tempDefArr = StringUtils.GetStringToInt(equipVo.def_m);
                        }
                        number = tempDefArr[1];
                        break;
                    case (int)PropertyConst.hp:
                        int[] tempHpArr = StringUtils.GetStringToInt(equipVo.hp);
                        number = tempHpArr[1];
                        break;
                }
            }
            //获得的强化加成值
            return (int)(((baseValue) + (number * equipPos.stren)) * _colorVo.effect / 100f);
        }
				
        /// <summary>
        /// 获取装备强化后的属性
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetEquipPropertyName(uint goodsId, bool isMergeAtkName = false)
        {
            // The first id in stren_type names the strengthened stat. The equipment must exist,
            // because its row is used without a null check.
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
            int[] perpertyArr = StringUtils.GetStringToInt(equipVo.stren_type);
            return PlayerConst.getPropertyNameById((PropertyConst)perpertyArr[0], isMergeAtkName);
        }
        
		/// <summary>
		/// 指定属性是否有两条属性规则
		/// </summary>
		public static bool isEquipPropertyTwo(PropertyConst property)
		{
			// Only the two max-attack stats are shown as a min~max pair. GetEquipPropertyTwo and
			// GetEquipPropertyShow branch on the same two values.
			return property == PropertyConst.att_m_max || property == PropertyConst.att_p_max;
		}

		/// <summary>
		/// 获取装备强化后的数值
		/// </summary>
		/// <param name="goodsId"></param>
		/// <returns></returns>
		public static int GetEquipPropertyToInt(PCustomDataType.PGoods pGoods)
        {
            // Reads the first (base) value of the hp, def_m or def_p string. Any other
            // strengthened stat, including attack, returns 0.
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
			int number = 0;
            switch ((PropertyConst)StringUtils.GetStringToInt(equipVo.stren_type)[0])
			{
                case PropertyConst.hp:
                    number = StringUtils.GetStringToInt(equipVo.hp)[0];
					break;
                case PropertyConst.def_m:
					number = StringUtils.GetStringToInt(equipVo.def_m)[0];
					break;
                case PropertyConst.def_p:
					number = StringUtils.GetStringToInt(equipVo.def_p)[0];
					break;
			}
			return number;
		}

        public static string GetEquipPropertyShow(PCustomDataType.PGoods pGoods, PCustomDataType.PEquipPos pEquipPos)
        {
            // For attack stats the text is "min～max" built from computed values, and for other
            // stats it is a single value. The first stren_type id must be one of the keys
            // GetEquipProperty fills (hp, def_p, def_m, the attack min/max pairs or luck), because
            // the dictionary is indexed directly.
            Dictionary<PropertyConst,long> dic = GetEquipProperty(pGoods,pEquipPos);
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            PropertyConst pro = (PropertyConst)StringUtils.GetStringToInt(equipVo.stren_type)[0];
            string show = string.Empty;
            switch (pro)
            {
                case PropertyConst.att_p_max:
                    show = dic[PropertyConst.att_p_min] + "～" + dic[pro];
                    break;
                case PropertyConst.att_m_max:
                    show = dic[PropertyConst.att_m_min] + "～" + dic[pro];
                    break;
                default:
                    show = dic[pro].ToString();
                    break;
            }
            return show;
        }
        /// <summary>
        /// 指定属性是的两条规则范围
        /// </summary>
        public static int[] GetEquipPropertyTwo(PCustomDataType.PGoods pGoods)
        {
            // Returns the base values of the min and max strings for the two attack stats. Any
            // other stat leaves {0, 0}.
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(pGoods.goodsId);
            int[] property = new int[2];
            
            switch ((PropertyConst)StringUtils.GetStringToInt(equipVo.stren_type)[0])
            {
                case PropertyConst.att_p_max:
                    property[0] = StringUtils.GetStringToInt(equipVo.att_p_min)[0];
                    property[1] = StringUtils.GetStringToInt(equipVo.att_p_max)[0];
                    break;
                case PropertyConst.att_m_max:
                    property[0] = StringUtils.GetStringToInt(equipVo.att_m_min)[0];
                    property[1] = StringUtils.GetStringToInt(equipVo.att_m_max)[0];
                    break;
            }
            return property;
        }


        public static ulong GetEquipTransFightPoint()
        {
            // All seven keys are preset to 0 so the += lines below can add without checking for a
            // missing key.
            Dictionary<PropertyConst, long> attrs = new Dictionary<PropertyConst, long>();
            attrs[PropertyConst.hp] = 0L;
			attrs[PropertyConst.def_p] = 0L;
			attrs[PropertyConst.def_m] = 0L;
			attrs[PropertyConst.att_p_max] = 0L;
			attrs[PropertyConst.att_m_max] = 0L;
			attrs[PropertyConst.att_p_min] = 0L;
			attrs[PropertyConst.att_m_min] = 0L;
            int[] hpAry;
            foreach (PCustomDataType.PGoods goods in RoleMode.Instance.equipList)
            {
                // 使用幻兽转质加成
                int lvl = (int)global::game.module.Alchemy.Reborn.RebornMode.GetRebornExp(goods) - 1;
                // The reborn level is the reborn exp minus one, and items at level 0 or below add
                // nothing. This method walks RoleMode.equipList rather than the current set.
                if (lvl <= 0) continue;
				SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
				hpAry = StringUtils.GetStringToInt(vo.hp);
                // Each stat adds its base value times the reborn level, but only when its string
                // parses to at least two numbers. For example, reborn exp 3 with hp "50,8" gives
                // level 2, so +100 hp.
                if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.hp] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.def_p);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.def_p] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.def_m);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.def_m] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.att_p_max);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.att_p_max] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.att_m_max);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.att_m_max] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.att_p_min);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.att_p_min] += hpAry[0] * lvl;
				}
				hpAry = StringUtils.GetStringToInt(vo.att_m_min);
				if (hpAry != null && hpAry.Length >= 2)
				{
					attrs[PropertyConst.att_m_min] += hpAry[0] * lvl;
				}
            }
            // Scored with the player's job and level 1 through the dictionary-only overload.
            return GoodsConst.CalcFightPointLong(attrs);
        }


        public static ulong GetEquipStrenFightPoint()
        {
            // Only hp, the defenses and max attack are scored here; min attack is not accumulated.
            Dictionary<PropertyConst, long> attrs = new Dictionary<PropertyConst, long>();
            attrs[PropertyConst.hp] = 0L;
			attrs[PropertyConst.def_p] = 0L;
			attrs[PropertyConst.def_m] = 0L;
			attrs[PropertyConst.att_p_max] = 0L;
			attrs[PropertyConst.att_m_max] = 0L;
            SysEquipVo vo;
            List<PCustomDataType.PGoods> curEquipList = RoleMode.Instance.GetCurEquipSetList();
			foreach (PCustomDataType.PGoods goods in curEquipList)
            {
                vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
				// sum is the strengthening total: 10 × k for each grade k from 1 to the grade,
				// plus stren. For example, grade 3 with stren 4 gives 10 + 20 + 30 + 4 = 64.
				// qhLvMuilt adds the first grade entries of advanced_att.
				int sum = 0;
				int qhLvMuilt = 0;
				PCustomDataType.PEquipPos pos = RoleMode.Instance.GetEquipPos((byte)vo.pos);
				// The refine bonus percent turns into a multiplier, so a 10% bonus gives a ratio
				// of 1.1.
				float ratio = (Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.GetAttrAddByPGoods(pos) / 100f) + 1f;
				int lv = pos == null ? 0 : pos.grade;
				for (int j = 0; j < lv; j++)
				{
					sum += (j + 1) * 10;
				}
				sum += pos == null ? 0 : pos.stren;
                // Tier bonuses beyond the length of advanced_att are skipped rather than read out
                // of range.
                if(lv > 0)
                {
                    int[] tierBonuses = StringUtils.GetStringToInt(vo.advanced_att);
                    for (int j = 0; j < lv; j++)
                    {
                        if (tierBonuses.Length > j)
                            qhLvMuilt += tierBonuses[j];
                    }
                }
				int[] statValues = StringUtils.GetStringToInt(vo.hp);
				if (statValues != null && statValues.Length >= 2)
				{
					// Each stat gains (sum × growth + tier bonus) × ratio, truncated. For example,
					// sum 64, hp "200,5", tier bonus 30 and ratio 1.1 give (320 + 30) × 1.1 = 385.
					// Base values are left out, so only the strengthening gain is scored.
					attrs[PropertyConst.hp] += (int)((sum * StringUtils.GetStringToInt(vo.hp)[1] + qhLvMuilt) * ratio);
				}
				statValues = StringUtils.GetStringToInt(vo.def_p);
				if (statValues != null && statValues.Length >= 2)
				{
					attrs[PropertyConst.def_p] += (int)((sum * StringUtils.GetStringToInt(vo.def_p)[1] + qhLvMuilt) * ratio);
				}
				statValues = StringUtils.GetStringToInt(vo.def_m);
				if (statValues != null && statValues.Length >= 2)
				{
					attrs[PropertyConst.def_m] += (int)((sum * StringUtils.GetStringToInt(vo.def_m)[1] + qhLvMuilt) * ratio);
				}
				statValues = StringUtils.GetStringToInt(vo.att_p_max);
				if (statValues != null && statValues.Length >= 2)
				{
					attrs[PropertyConst.att_p_max] += (int)((sum * StringUtils.GetStringToInt(vo.att_p_max)[1] + qhLvMuilt) * ratio);
				}
				statValues = StringUtils.GetStringToInt(vo.att_m_max);
				if (statValues != null && statValues.Length >= 2)
				{
					attrs[PropertyConst.att_m_max] += (int)((sum * StringUtils.GetStringToInt(vo.att_m_max)[1] + qhLvMuilt) * ratio);
				}
            }
            // The first term scores the summed slot gains at level 1. The second scores
            // StrengthenMode's target properties with the player's attack type and actual level.
            return CalcFightPointLong(attrs)+CalcFightPointLong(StrengthenMode.Instance.GetTargetProperty(),  VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level );
        }


        #region 装备强化经验换算几阶和几级 买和商店敲定后不改了(110与102,109有关)
        /// <summary>
        /// 获取装备属性
        /// </summary>
        public static Dictionary<PropertyConst, long> GetEquipProperty(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos)
        {
            // Base stats go through calcuEquipBaseAttr, which includes reborn, strengthening and
            // refine.
            Dictionary<PropertyConst, long> attrDic = new Dictionary<PropertyConst, long>();

            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null || _pGoodsInfo == null) return attrDic;
            // Each entry is the base × reborn exp plus the scaled strengthening gain.
            attrDic[PropertyConst.hp] = calcuEquipBaseAttr(equipVo.hp, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.def_p] = calcuEquipBaseAttr(equipVo.def_p, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.def_m] = calcuEquipBaseAttr(equipVo.def_m, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.att_p_max] = calcuEquipBaseAttr(equipVo.att_p_max, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.att_m_max] = calcuEquipBaseAttr(equipVo.att_m_max, _pGoodsInfo, _pEquipPos);
			// Luck comes from the luck triple in extra_attr.
			attrDic[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);
			// 使用幻兽转质加成
			int transMult = (int)global::game.module.Alchemy.Reborn.RebornMode.GetRebornExp(_pGoodsInfo);
			// Min attack gets only base × reborn exp, with no strengthening or refine, unlike max
			// attack above.
			int[] attr = StringUtils.GetStringToInt(equipVo.att_p_min);
			attrDic[PropertyConst.att_p_min] = (attr != null && attr.Length > 0) ? attr[0] * transMult : 0;

			attr = StringUtils.GetStringToInt(equipVo.att_m_min);
			attrDic[PropertyConst.att_m_min] = (attr != null && attr.Length > 0) ? attr[0] * transMult : 0;
			return attrDic;
        }
        /// <summary>
        /// 获取装备属性(整型)
        /// </summary>
        public static Dictionary<PropertyConst, int> GetEquipPropertyInt(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos = null)
        {
            // Builds the same keys as GetEquipProperty, plus the ring attributes read from
            // extra_attr, as ints. _pEquipPos may be left null, which scores the item without slot
            // state.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null || _pGoodsInfo == null) return attrDic;
            attrDic[PropertyConst.hp] = calcuEquipBaseAttr(equipVo.hp, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.def_p] = calcuEquipBaseAttr(equipVo.def_p, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.def_m] = calcuEquipBaseAttr(equipVo.def_m, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.att_p_max] = calcuEquipBaseAttr(equipVo.att_p_max, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.att_m_max] = calcuEquipBaseAttr(equipVo.att_m_max, _pGoodsInfo, _pEquipPos);
            attrDic[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);

            // 戒指属性
            attrDic[PropertyConst.ring_hp] = newRingAttr(equipVo.extra_attr, PropertyConst.hp);
            // Like the ring_hp entry just above, each ring stat takes the value of the first
            // triple in extra_attr whose type matches, or 0.
            attrDic[PropertyConst.hurt_re] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_re);
            attrDic[PropertyConst.ratio_thunder] = newRingAttr(equipVo.extra_attr, PropertyConst.ratio_thunder);
            attrDic[PropertyConst.ratio_fire_wall] = newRingAttr(equipVo.extra_attr, PropertyConst.ratio_fire_wall);
            attrDic[PropertyConst.ratio_ice_frost] = newRingAttr(equipVo.extra_attr, PropertyConst.ratio_ice_frost);
            attrDic[PropertyConst.hurt_fire_wall] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_fire_wall);
            attrDic[PropertyConst.hurt_thunder] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_thunder);
            attrDic[PropertyConst.hurt_ice_frost] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_ice_frost);
            attrDic[PropertyConst.hurt_element] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_element);
            attrDic[PropertyConst.def_fire_wall] = newRingAttr(equipVo.extra_attr, PropertyConst.def_fire_wall);
            attrDic[PropertyConst.def_thunder] = newRingAttr(equipVo.extra_attr, PropertyConst.def_thunder);
            attrDic[PropertyConst.def_ice_frost] = newRingAttr(equipVo.extra_attr, PropertyConst.def_ice_frost);
            attrDic[PropertyConst.def_element] = newRingAttr(equipVo.extra_attr, PropertyConst.def_element);
            attrDic[PropertyConst.hurt_add] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_add);
            attrDic[PropertyConst.ratio_element] = newRingAttr(equipVo.extra_attr, PropertyConst.ratio_element);
            attrDic[PropertyConst.hurt_final] = newRingAttr(equipVo.extra_attr, PropertyConst.hurt_final);
            // 使用幻兽转质加成
            int transMult = (int)global::game.module.Alchemy.Reborn.RebornMode.GetRebornExp(_pGoodsInfo);
            int[] attr = StringUtils.GetStringToInt(equipVo.att_p_min);
            attrDic[PropertyConst.att_p_min] = (attr != null && attr.Length > 0) ? attr[0] * transMult : 0;

            attr = StringUtils.GetStringToInt(equipVo.att_m_min);
            attrDic[PropertyConst.att_m_min] = (attr != null && attr.Length > 0) ? attr[0] * transMult : 0;
            return attrDic;
        }
        /// <summary>
        /// 戒指的属性读取 str格式是"type,num,val"
        /// </summary>
        /// <param name="extraAttr"></param>
        /// <param name="attrType"></param>
        /// <returns></returns>
        private static int newRingAttr(uint[][] extraAttr, PropertyConst attrType)
        {
            // Each row is read as consecutive (type, num, val) triples, stepping by 3. The val of
            // the first triple whose type equals attrType is returned, and the middle number is
            // ignored. For example, a row {t, 1, 300} with t equal to attrType returns 300. A null
            // table or no match gives 0.
            if (extraAttr == null)
            {
                return 0;
            }
            foreach (uint[] row in extraAttr)
            {
                // The scan stops at the first match, so a later row with the same type is never
                // read.
                for (int i = 0; i < row.Length; i += 3)
                {
                    if(row[i] == (uint)attrType)
                    {
                        return (int)row[i + 2];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 打造属性额外属性计算
        /// </summary>
        /// <param name="extraAttr"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private static int calcuEquipExtraAttr(uint[][] extraAttr,PCustomDataType.PGoods _pGoodsInfo)
        {
            // The same triple scan as newRingAttr, with the type fixed to luck.
            if (extraAttr == null)
            {
                return 0;

            }
            foreach (uint[] row in extraAttr)
            {
                for (int i = 0; i < row.Length; i += 3)
                {
                    if (row[i] == (uint)PropertyConst.luck)
                    {
                        return (int)row[i + 2];
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// 打造属性基础属性计算
        /// </summary>
        /// <param name="str"></param>
        /// <param name="_pGoodsInfo"></param>
        /// <param name="_pEquipPos"></param>
        /// <returns></returns>
        private static int calcuEquipBaseAttr(string str, PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos)
        {
            // The stat string holds a base value and a per-level growth value. The result is base
            // × reborn exp + (strengthening total × growth + tier bonus) × refine ratio,
            // truncated. For example, "100,5" with reborn exp 1, grade 2, stren 3, tiers [20, 30]
            // and ratio 1.0 gives qhAllNum 10 + 20 + 3 = 33, so 100 + (165 + 50) = 315.
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            int[] tempArr = StringUtils.GetStringToInt(str);
            // A stat string with fewer than two numbers contributes nothing.
            if (tempArr == null || tempArr.Length < 2) return 0;
            uint transMult = 1;
            int allAddNum = tempArr[1];
            int qhAllNum = 0;
            float refineRatio = 1f;
            int qhLvMuilt = 0;
            if (_pGoodsInfo != null)
            {
                // 使用幻兽转质加成
                transMult = global::game.module.Alchemy.Reborn.RebornMode.GetRebornExp(_pGoodsInfo);
                refineRatio = (Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode>.Instance.GetAttrAddByPGoods(_pEquipPos) / 100f) + 1f;
                // Strengthening terms apply only when the item has PEquip data. A null slot state
                // gives grade 0 and stren 0.
                if (_pGoodsInfo.equip.Count > 0)
                {
                    int lv = _pEquipPos == null ? 0 : _pEquipPos.grade;
                    for (int j = 0; j < lv; j++)
                    {
                        qhAllNum += (j + 1) * 10;
                    }
                    qhAllNum += _pEquipPos == null ? 0 : _pEquipPos.stren;
                    if(lv > 0)
                    {
                        int[] tierBonuses = StringUtils.GetStringToInt(equipVo.advanced_att);
                        for (int j = 0; j < lv; j++)
                        {
                            if (tierBonuses.Length > j)
                                qhLvMuilt += tierBonuses[j];
                        }
                    }
                    
                }
            }
            // Same strengthening formula as GetEquipStrenFightPoint, with the reborn-scaled base
            // added.
            return (int)((tempArr[0] * transMult) + ((qhAllNum * allAddNum + qhLvMuilt )* refineRatio));
        }
        #endregion
		/// <summary>
		/// An expire value of 0 means the item never expires.
		/// </summary>
		public static bool isExpire(PCustomDataType.PGoods goods)
		{
            if (goods.expire == 0)
                return false;

            // Expired only once the server timestamp is strictly past expire, so it is still valid
            // at the exact expiry second.
            return ServerTime.Instance.Timestamp > goods.expire;
		}

        /// <summary>
        /// 获取装备的战斗力
        /// </summary>
        /// <param name="equipVo"></param>
        /// <param name="equip"></param>
        /// <returns></returns>
        public static double getEquipPower(com.game.data.SysEquipVo equipVo, PCustomDataType.PEquip equip, PCustomDataType.PEquipPos pEquipPos, bool useColor = true)
        {
			uint attr = (uint)getEquipAdditionProperty(equipVo, equip, pEquipPos,useColor);
			//获取打造属性基础数据
			int[] perpertyArr = StringUtils.GetStringToInt(equipVo.hp);
            uint atpMin = Convert.ToUInt32(perpertyArr.Length != 0 ? perpertyArr[0] : 0);
            if (atpMin != 0)
                atpMin = atpMin + attr;

            int effect = 100;
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
            if (colorVo != null && useColor)
                effect = colorVo.effect;

            // 有品阶属性增益
            if (effect > 100)
            {
                float rate = effect / 100f;
                atpMin = (uint)(atpMin * rate);
            }

            double combat = 0.0;
            double gemCombat = 0.0;
            double combatRes = Math.Round(combat + gemCombat);

            return combatRes;
        }

        /// <summary>
        /// 获取契约战力
        /// </summary>
        /// <returns></returns>
        public static uint GetQiYueFight()
        {
            // Each contract adds n × att[1] × weight. The weight depends on att[0]: 0.1 for type
            // 1, 0.5 for type 33, and 1 for anything else. For example, n = 3 with att {1, 200}
            // adds 60.
            double combat = 0.0;
            Dictionary<ContractType, Dictionary<int, PCustomDataType.PContract>> dic = ContractMode.Instance.dic;
            foreach (Dictionary<int, PCustomDataType.PContract> contracts in dic.Values)
            {
                foreach (PCustomDataType.PContract group in contracts.Values)
                {

                    SysContractVo contractVO = BaseDataMgr.instance.GetContractVO(group.type, group.lvl);
                    // The config row for this contract's type and level must exist, because att is
                    // read from it directly.
                    switch (contractVO.att[0])
                    {
                        case 1:
                            combat += group.n * contractVO.att[1] * 0.1;
                            break;
                        case 33:
                            combat += group.n * contractVO.att[1] * 0.5;
                            break;
                        default:
                            combat += group.n * contractVO.att[1];
                            break;

                    }
                }
            }
            // Math.Round with no mode uses banker's rounding, so a total of 2.5 gives 2.
            return (uint)Math.Round(combat);
        }


        /// <summary>
        /// 获取坐骑战力
        /// </summary>
        /// <returns></returns>
        public static ulong GetMountFight()
        {
            // Delegates entirely to MountMode.
            return Singleton<MountMode>.Instance.GetMountFightPoint();
        }

        /// <summary>
        /// 计算附灵战力
        /// </summary>
        /// <returns></returns>
        public static ulong GetAllEquipPolishFightPoint()
        {
            // Totals every slot's refinery values per attribute type, then adds PolishMode's
            // target-property score, computed with the player's job at level 1.
            Dictionary<PropertyConst, long> attrDic = new Dictionary<PropertyConst, long>();
            SysRefineryAttVo vo;
			foreach (PCustomDataType.PEquipPos pEquipPos in RoleMode.Instance.equipPos)//遍历装备部位
            {
                vo = BaseDataMgr.instance.GetDataById<SysRefineryAttVo>(pEquipPos.pos);
                for (int i = 0; i < pEquipPos.attrs.Count; i++)
                {
                    // The attribute type at position i is the first number of row i in the slot's
                    // refinery config, and the value is attrs[i]. The config needs at least as
                    // many rows as the slot has attrs.
                    PropertyConst pro = (PropertyConst)(StringUtils.GetArrayStringToInt2(vo.refinery)[i][0]);
                    int refineValue = (int)pEquipPos.attrs[i];
                    if (attrDic.ContainsKey(pro))
                    {
                        attrDic[pro] += refineValue;
                    }
                    else
                    {
                        attrDic.Add(pro, refineValue);
                    }
                }
            }
            return CalcFightPointLong(attrDic) + CalcFightPoint(Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishMode>.Instance.GetTargetProperty());
        }

        /// <summary>
        /// 计算炼魂战力
        /// </summary>
        /// <returns></returns>
        public static ulong GetAllEquipMarkFightPoint()
        {
            // Sums every mark on every slot per attribute, then scores the totals with the
            // player's job at level 1.
            Dictionary<PropertyConst, long> attrDic = new Dictionary<PropertyConst, long>();
            SysMarkVo vo;
			foreach (PCustomDataType.PEquipPos pEquipPos in RoleMode.Instance.equipPos)//遍历装备部位
            {
				foreach (PCustomDataType.PMarks markInfo in pEquipPos.marks)//遍历每个部位的法球属性
                {
                    vo = BaseDataMgr.instance.GetDataById<SysMarkVo>(markInfo.markId);
                    int[] ary = StringUtils.GetStringToInt(vo.value);
                    if (attrDic.ContainsKey((PropertyConst)vo.attr))
                    {
                        // A mark's value is base + step × (level − 1). For example, "50,10" at
                        // level 4 gives 80.
                        attrDic[(PropertyConst)vo.attr] += (ary[0] + (ary[1] * (markInfo.lvl - 1)));
                    }
                    else
                    {
                        attrDic.Add((PropertyConst)vo.attr, (ary[0] + (ary[1] * (markInfo.lvl - 1))));
                    }
                }
            }
            return CalcFightPointLong(attrDic);
        }

        /// <summary>
        /// 获取幸运战力
        /// </summary>
        /// <returns></returns>
        public static uint CalcLuckFightPoint(int luck)
        {
            // (AttMax − AttMin) / 10 × luck / 2. For example, max 500, min 300 and luck 3 give 30.
            // This is the same luck term that CalcFightPointLong folds into its attack average.
            return (uint)((MeVo.instance.AttMax - MeVo.instance.AttMin)/10f*luck / 2);
        }

        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, Dictionary<PropertyConst, int> addDic)
        {
            // Adds every entry of addDic into srcDic in place, summing values for keys that are
            // already present.
            foreach (PropertyConst pro in addDic.Keys)
            {
                int value = addDic[pro];
                AddProperyDic(srcDic, pro, value);
            }
        }

        public static void AddProperyDic(Dictionary<PropertyConst, long> srcDic, Dictionary<PropertyConst, long> addDic)
        {
            foreach (PropertyConst pro in addDic.Keys)
            {
                long value = addDic[pro];
                AddProperyDic(srcDic, pro, value);
            }
        }

        /// <summary>
        /// An existing key is incremented, and a missing key is inserted with the value.
        /// </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value)
        {
            if (srcDic.ContainsKey(key))
            {
                srcDic[key] += value;
            }
            else
            {
                srcDic[key] = value;
            }
        }

        /// <summary>
        /// Widens each int value to long while merging into a long dictionary.
        /// </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, long> srcDic, Dictionary<PropertyConst, int> addDic)
        {
            foreach (PropertyConst pro in addDic.Keys)
            {
                long value = addDic[pro];
                AddProperyDic(srcDic, pro, value);
            }
        }

        public static void AddProperyDic(Dictionary<PropertyConst, long> srcDic, PropertyConst key, long value)
        {
            if (srcDic.ContainsKey(key))
            {
                srcDic[key] += value;
            }
            else
            {
                srcDic[key] = value;
            }
        }

        /// <summary>
        /// 计算一件装备的战力
        /// </summary>
        /// <param name="_pGoodsInfo"></param>
        /// <param name="_pEquipPos"></param>
        /// <returns></returns>
        public static ulong CalcEquipFightPoint(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos = null)
        {
            // Collects one item's stats in a fixed order: base stats, gems for the slot, refine
            // and strengthen thresholds, the appraise attributes of equip[0] (which must exist),
            // holy appraise attributes, soul-star attributes and the polish attribute. It then
            // scores the total and adds the luck fight point.
            Dictionary<PropertyConst, long> attrDic = new Dictionary<PropertyConst, long>();
            SysEquipVo equipVo = VoUtils.GetEquiptVo(_pGoodsInfo);
            attrDic = GetEquipProperty(_pGoodsInfo, _pEquipPos);
            // Gem stats come from the slot state, so they follow the slot rather than the item
            // placed in it.
            Dictionary<PropertyConst, int> addDic = Singleton<RuneMode>.Instance.getEquiptGemProperDic(_pEquipPos);
            AddProperyDic(attrDic, addDic);

            //附灵属性
            int[][] _reAttribute = StringUtils.GetArrayStringToInt2(equipVo.refine_att);//用于拿到数量的数值
            // refine_att rows are {minimum refine level, attribute, value}, and every row whose
            // threshold is reached applies. For example, refine level 5 with rows at 3 and 5 adds
            // both.
            int _grade = _pEquipPos == null ? 0 : _pEquipPos.refine;//获取精炼级数
            foreach (int[] row in _reAttribute)
            {
                if (_grade >= row[0])
                {
                    AddProperyDic(attrDic, (PropertyConst)row[1], row[2]);
                }
            }

            //强化属性
            int[][] _srAttribute = StringUtils.GetArrayStringToInt2(equipVo.stren_att);//用于拿到数量的数值
            // stren_att works the same way as refine_att, with the slot's grade compared against
            // each row's first number.
            int _srLvl = _pEquipPos == null ? 0 : _pEquipPos.grade;//强化了几阶几级
            foreach (int[] row in _srAttribute)
            {
                if (_srLvl >= row[0])
                {
                    AddProperyDic(attrDic, (PropertyConst)row[1], row[2]);
                }
            }



            //装备打造属性：
            List<PCustomDataType.PEquipAppraise> propers = _pGoodsInfo.equip[0].appraiseAttr;
            // Percentage attributes are in ten-thousandths of the player's current stat of that
            // type. For example, val 500 on a stat of 2000 adds 100. Flat attributes add val
            // directly.
            foreach (PCustomDataType.PEquipAppraise proper in propers)
            {
                // Percentage values are truncated to long after the multiplication.
                if (proper.isPerc)
                {
                    long val = (long)VoUtils.GetAttrValueById(MeVo.instance, proper.type);
                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)(val * proper.val / 10000f));
                }
                else
                {

                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)proper.val);
                }
            }

            //圣装打造属性
            List<PCustomDataType.PEquipAppraise> propersHoly = _pGoodsInfo.equip[0].holyAppraiseAttr;
            // Holy appraise attributes follow the same percentage and flat rules.
            foreach (PCustomDataType.PEquipAppraise proper in propersHoly)
            {
                if (proper.isPerc)
                {
                    long val = (long)VoUtils.GetAttrValueById(MeVo.instance, proper.type);
                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)(val * proper.val / 10000f));
                }
                else
                {

                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)proper.val);
                }
            }


            //星魂(圣装才有的属性)属性
            List<KeyValuePair<string, PCustomDataType.PEquipAppraise>> carvesAttrs = SoulStarMode.Instance.getSoulStarProp(_pEquipPos, true);
            // Soul-star attributes come from the slot state and follow the same percentage and
            // flat rules.
            foreach (KeyValuePair<string, PCustomDataType.PEquipAppraise> pair in carvesAttrs)
            {
                PCustomDataType.PEquipAppraise proper = pair.Value;
                if (proper.isPerc)
                {
                    long val = (long)VoUtils.GetAttrValueById(MeVo.instance, proper.type);
                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)(val * proper.val / 10000f));
                }
                else
                {

                    AddProperyDic(attrDic, (PropertyConst)(int)proper.type, (long)proper.val);
                }
            }


            //装备幸运属性
            if (_pEquipPos != null && _pEquipPos.attrs.Count > 0)
            {
                //按4个为一组
                PropertyConst polishAttr = (PropertyConst)Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishMode>.Instance.getPlishAttrArray((byte)equipVo.pos)[0];
                // The polish bonus goes entirely to the first attribute of PolishMode's list for
                // this slot position, and its amount is the sum of the active polish group.
                int polishAttrSum = (int)GetPolishAttrSum(_pEquipPos);
                AddProperyDic(attrDic, polishAttr, polishAttrSum);
            }

            // Luck is scored separately from the attribute total and added afterwards. A null slot
            // state gives 0.
            uint fightPointLucky = _pEquipPos == null ? 0 : CalcLuckFightPoint(_pEquipPos.luck);
			ulong result = CalcEquipFightPoint(attrDic, equipVo) + fightPointLucky;


            return result;
        }


        /// <summary>
        /// 计算装备战斗力
        /// </summary>
        /// <param name="_equipVo"></param>
        /// <returns></returns>
        public static ulong CalcEquipFightPoint(Dictionary<PropertyConst, long> attrDic, SysEquipVo _equipVo)
        {
            // Scores at level 1, using the attack type of the equipment's own job rather than the
            // player's job.
            int atker_lv = 1; //如果是自己的装备时，lv应该为玩家等级
            return CalcFightPointLong(attrDic, VoUtils.getAttType(_equipVo.job), atker_lv);
        }

        /// <summary>
        /// The int-dictionary version copies into a long dictionary and narrows the ulong result to
        /// uint.
        /// </summary>
        public static uint CalcEquipFightPoint(Dictionary<PropertyConst, int> attrDic, SysEquipVo _equipVo)
        {
            Dictionary<PropertyConst, long> attrDicReal = new Dictionary<PropertyConst, long>();
            foreach (PropertyConst pro in attrDic.Keys)
            {
                attrDicReal.Add(pro, attrDic[pro]);
            }
            int atker_lv = 1; //如果是自己的装备时，lv应该为玩家等级

            ulong fightPoint = CalcFightPointLong(attrDicReal, VoUtils.getAttType(_equipVo.job), atker_lv);
            return (uint)fightPoint;
        }



        /// <summary>
        /// 战斗力计算 broadcast 和 am_fight相同
        /// </summary>
        /// <returns></returns>
        public static ulong CalcFightPointLong(Dictionary<PropertyConst, long> attrDic, bool useMyWX = false)
        {
            // Uses the player's job to choose physical or magic attack stats, with the level fixed
            // at 1.
            AttType type = VoUtils.getAttType((int)MeVo.instance.job);
            int lv = 1; //计算战斗力时，一定要使用玩家的ATK_MIN
            return CalcFightPointLong(attrDic, type, lv,useMyWX);
        }

        /// <summary>
        /// Copies into a long dictionary so that a single formula does the scoring.
        /// </summary>
        public static ulong CalcFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = false)
        {
            Dictionary<PropertyConst, long> attrDicReal = new Dictionary<PropertyConst, long>();
            foreach(PropertyConst pro in attrDic.Keys)
            {
                attrDicReal.Add(pro,attrDic[pro]);
            }
			AttType type = VoUtils.getAttType((int)MeVo.instance.job);
			int lv = 1; //计算战斗力时，一定要使用玩家的ATK_MIN
			return CalcFightPointLong(attrDicReal, type, lv,useMyWX);
        }

		/// <summary>
		/// Same copy step, but the caller supplies the attack type and level.
		/// </summary>
		public static ulong CalcFightPoint(Dictionary<PropertyConst,int> attrDic,AttType attType,int lvl,bool useMyWx=false)
		{
			Dictionary<PropertyConst, long> attrDicReal = new Dictionary<PropertyConst, long>();
			foreach(PropertyConst pro in attrDic.Keys)
			{
				attrDicReal.Add(pro,attrDic[pro]);
			}
			return CalcFightPointLong (attrDicReal, attType, lvl, useMyWx);
		}

		public static ulong CalcFightPointLong(Dictionary<PropertyConst,long> attrDic,
			AttType attType, 
			int lvl,
			bool useMyWx=false)
        {
            // An empty dictionary scores 0 immediately.
            if (attrDic.Keys.Count <= 0) return 0;
			// 各项属性
			long hp = attrDic.ContainsKey(PropertyConst.hp) ? attrDic[PropertyConst.hp] : 0L;
            int mp = attrDic.ContainsKey(PropertyConst.mp) ? (int)attrDic[PropertyConst.mp] : 0;
            long min_atk, max_atk, hurt;
            // The attack type selects the physical or magic min attack, max attack and hurt. Stats
            // of the other type are ignored for these terms.
            if (attType == AttType.phy)
            {
                min_atk = attrDic.ContainsKey(PropertyConst.att_p_min) ? attrDic[PropertyConst.att_p_min] : 0L;
                max_atk = attrDic.ContainsKey(PropertyConst.att_p_max) ? attrDic[PropertyConst.att_p_max] : 0L;
                hurt = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0L;
            }
            else
            {
				min_atk = attrDic.ContainsKey(PropertyConst.att_m_min) ? attrDic[PropertyConst.att_m_min] : 0L;
				max_atk = attrDic.ContainsKey(PropertyConst.att_m_max) ? attrDic[PropertyConst.att_m_max] : 0L;
				hurt = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0L;
            }
			// 加伤害及攻击上限，下限
			if(attrDic.ContainsKey(PropertyConst.hurt)){
				// The generic hurt, att_max and att_min add on top of the type-specific values.
				hurt+= attrDic[PropertyConst.hurt];
			}
			if(attrDic.ContainsKey(PropertyConst.att_max)){
				max_atk+=attrDic[PropertyConst.att_max];
			}
			if(attrDic.ContainsKey(PropertyConst.att_min)){
				min_atk+=attrDic[PropertyConst.att_min];
			}

			long luck = attrDic.ContainsKey(PropertyConst.luck) ? attrDic[PropertyConst.luck] : 0L;
			long def_p = attrDic.ContainsKey(PropertyConst.def_p) ? attrDic[PropertyConst.def_p] : 0L;
			long def_m = attrDic.ContainsKey(PropertyConst.def_m) ? attrDic[PropertyConst.def_m] : 0L;
			long def_re = attrDic.ContainsKey(PropertyConst.def_re) ? attrDic[PropertyConst.def_re] : 0L;
			long hit = attrDic.ContainsKey(PropertyConst.hit) ? attrDic[PropertyConst.hit] : 0L;
			long dodge = attrDic.ContainsKey(PropertyConst.dodge) ? attrDic[PropertyConst.dodge] : 0L;
			long crit = attrDic.ContainsKey(PropertyConst.crit) ? attrDic[PropertyConst.crit] : 0L;
			long flex = attrDic.ContainsKey(PropertyConst.flex) ? attrDic[PropertyConst.flex] : 0L;
			long hurtre_p = attrDic.ContainsKey(PropertyConst.hurt_re_p) ? attrDic[PropertyConst.hurt_re_p] : 0L;
			long hurtre_m = attrDic.ContainsKey(PropertyConst.hurt_re_m) ? attrDic[PropertyConst.hurt_re_m] : 0L;
			long hurtre = attrDic.ContainsKey(PropertyConst.hurt_re) ? attrDic[PropertyConst.hurt_re] : 0L;
			long hurt_add=0L;
			// The type-specific hurt_add also follows the attack type.
			if(attType==AttType.phy){
				hurt_add=attrDic.ContainsKey(PropertyConst.hurt_add_p)?attrDic[PropertyConst.hurt_add_p]:0L;
			}else{
				hurt_add=attrDic.ContainsKey(PropertyConst.hurt_add_m)?attrDic[PropertyConst.hurt_add_m]:0L;
			}
			long hurt_p = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0L;
			long hurt_m = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0L;
			long hurt_final= attrDic.ContainsKey(PropertyConst.hurt_final) ? attrDic[PropertyConst.hurt_final] : 0L;
			//属性克制加成使用自己属性来计算
			long ratio_fireWall = useMyWx? (int)MeVo.instance.RatioFireWall: 
				(attrDic.ContainsKey(PropertyConst.ratio_fire_wall)?attrDic[PropertyConst.ratio_fire_wall]:0L);

			// With useMyWx, the three element ratios come from the player's current stats instead
			// of the dictionary.
			long ratio_thunder = useMyWx? (int)MeVo.instance.RatioThunder :
				(attrDic.ContainsKey(PropertyConst.ratio_thunder)?attrDic[PropertyConst.ratio_thunder]:0L);

			long ratio_iceFrost =useMyWx? (int)MeVo.instance.RatioIceFrost :
				(attrDic.ContainsKey(PropertyConst.ratio_ice_frost)?attrDic[PropertyConst.ratio_ice_frost]:0L);

			long hurt_fireWall = attrDic.ContainsKey(PropertyConst.hurt_fire_wall) ? attrDic[PropertyConst.hurt_fire_wall] : 0L;
			long hurt_thunder = attrDic.ContainsKey(PropertyConst.hurt_thunder) ? attrDic[PropertyConst.hurt_thunder] : 0L;
			long hurt_iceFrost = attrDic.ContainsKey(PropertyConst.hurt_ice_frost) ? attrDic[PropertyConst.hurt_ice_frost] : 0L;
			long def_fireWall = attrDic.ContainsKey(PropertyConst.def_fire_wall) ? attrDic[PropertyConst.def_fire_wall] : 0L;
			long def_thunder = attrDic.ContainsKey(PropertyConst.def_thunder) ? attrDic[PropertyConst.def_thunder] : 0L;
			long def_iceFrost = attrDic.ContainsKey(PropertyConst.def_ice_frost) ? attrDic[PropertyConst.def_ice_frost] : 0L;
			//元素伤害则火土水属性都增加
			if(attrDic.ContainsKey(PropertyConst.hurt_element)){
				// A generic element hurt adds to all three element hurts.
				long val = attrDic[PropertyConst.hurt_element];
				hurt_fireWall+= val;
				hurt_thunder+= val;
				hurt_iceFrost+= val;
			}
			// 元素防御则火土水防御都增加
			if(attrDic.ContainsKey(PropertyConst.def_element)){
				// A generic element defense adds to all three element defenses.
				long val = attrDic[PropertyConst.def_element];
				def_fireWall+= val;
				def_thunder+= val;
				def_iceFrost+= val;
			}
            //09版伤害计算: 攻击下限+战斗幸运*（攻击上限-攻击下限）/10
			float fightPoint = ((min_atk + max_atk + ((max_atk - min_atk) / 10f * luck)) / 2) 
				+ def_p + def_m + (useMyWx?0.1f:0.2f) * hp + 4f * hurt_final + hurt
        + lvl * (hit / 100f + dodge / 100f + crit / 100f + flex / 100f )
        + lvl * hurtre_p / 100f
        + lvl * hurtre_m / 100f
				+ lvl * def_re / 100f
				+ lvl * hurt_add / 100f
				+ ratio_fireWall * hurt_fireWall * 4f / 10000f
				+ ratio_thunder * hurt_thunder * 4f / 10000f
				+ ratio_iceFrost * hurt_iceFrost * 4f / 10000f
				+ (ratio_fireWall+ratio_thunder+ratio_iceFrost)/10000f/3f*(def_fireWall+def_thunder+def_iceFrost)/3f*4f;
			// The score is (min + max + (max − min) / 10 × luck) / 2 + defenses + 0.2 × hp (0.1
			// with useMyWx) + 4 × hurt_final + hurt, plus lvl/100 times the hit, dodge, crit,
			// flex, hurt-resist, def_re and hurt_add values, plus element terms. For example, min
			// 100, max 200, luck 0, def_p 50 and hp 1000 give 150 + 50 + 200 = 400. Each element
			// adds ratio × hurt × 4 / 10000. It rounds away from zero.
			return (ulong)Math.Round(fightPoint, MidpointRounding.AwayFromZero);
		}

        public static int ConverAttrByRate(BaseRoleVo vo, PropertyConst type, int rateVal)
        {
            // rateVal is in ten-thousandths of the role's current stat, rounded up. For example,
            // Hp 12345 at rate 1500 gives ceiling(1851.75) = 1852. Types without a case return 0.
            double rate = rateVal / 10000f;
            double val = 0;
            switch (type)
            {
                case PropertyConst.hp:
                    val = Math.Ceiling(vo.Hp * rate);
                    break;
                case PropertyConst.mp:
                    val = Math.Ceiling(vo.Mp * rate);
                    break;
                case PropertyConst.att_p_min:
                    val = Math.Ceiling(vo.AttPMin * rate);
                    break;
                case PropertyConst.att_p_max:
                    val = Math.Ceiling(vo.AttPMax * rate);
                    break;
                case PropertyConst.att_m_min:
                    val = Math.Ceiling(vo.AttMMin * rate);
                    break;
                case PropertyConst.att_m_max:
                    val = Math.Ceiling(vo.AttMMax * rate);
                    break;
                case PropertyConst.def_p:
                    val = Math.Ceiling(vo.DefP * rate);
                    break;
                case PropertyConst.def_m:
                    val = Math.Ceiling(vo.DefM * rate);
                    break;
                case PropertyConst.def_re:
                    val = Math.Ceiling(vo.DefRe * rate);
                    break;
                case PropertyConst.hit:
                    val = Math.Ceiling(vo.Hit * rate);
                    break;
                case PropertyConst.dodge:
                    val = Math.Ceiling(vo.Dodge * rate);
                    break;
                case PropertyConst.crit:
                    val = Math.Ceiling(vo.Crit * rate);
                    break;
                case PropertyConst.flex:
                    val = Math.Ceiling(vo.Flex * rate);
                    break;
                case PropertyConst.hurt_re_p:
                    val = Math.Ceiling(vo.HurtReP * rate);
                    break;
                case PropertyConst.hurt_re_m:
                    val = Math.Ceiling(vo.HurtReM * rate);
                    break;
                case PropertyConst.hurt_re:
                    val = Math.Ceiling(vo.HurtRe * rate);
                    break;
                case PropertyConst.hurt_p:
                    val = Math.Ceiling(vo.HurtP * rate);
                    break;
                case PropertyConst.hurt_m:
                    val = Math.Ceiling(vo.HurtM * rate);
                    break;
                case PropertyConst.hurt:
                    val = Math.Ceiling(vo.Hurt * rate);
                    break;
                case PropertyConst.hurt_final:
                    val = Math.Ceiling(vo.HurtFinal * rate);
                    break;
                case PropertyConst.speed:
                    val = Math.Ceiling(vo.Speed * rate);
                    break;
                case PropertyConst.att_speed:
                    val = Math.Ceiling(vo.AttSpeed * rate);
                    break;
                case PropertyConst.hp_cur:
                    val = Math.Ceiling(vo.CurHp * rate);
                    break;
                case PropertyConst.mp_cur:
                    val = Math.Ceiling(vo.CurMp * rate);
                    break;
                case PropertyConst.hurt_add:
                    val = Math.Ceiling(vo.HurtAddPer * rate);
                    break;
                case PropertyConst.hurt_add_p:
                    val = Math.Ceiling(vo.HurtAddPerP * rate);
                    break;
                case PropertyConst.hurt_add_m:
                    val = Math.Ceiling(vo.HurtAddPerM * rate);
                    break;

            }
            // The double result is truncated to int, so stats whose ceiling exceeds the int range
            // do not fit.
            return (int)val;
        }


        /// <summary>
        /// 获取装备附加的附灵属性
        /// </summary>
        /// <param name="equipVo"></param>
        /// <param name="equip"></param>
        /// <returns></returns>
        public static int getEquipAdditionProperty(SysEquipVo equipVo, PCustomDataType.PEquip equip, PCustomDataType.PEquipPos pEquipPos, bool useColor = true)
        {
            // Returns 0 when equip is null, and also when pEquipPos is null at the end. Only the
            // strengthening gain is returned, with no base value.
            if (equip == null)
            {
                return 0;
            }
            //强化
            SysColorVo _colorVo = BaseDataMgr.instance.getColorVo(1);

            int[] perpertyArr = StringUtils.GetStringToInt(equipVo.stren_type);
            // stren_type must parse to at least one number, because index 0 is read directly.
            int propertyId = perpertyArr[0];
            AttType type = VoUtils.getAttType(equipVo);
            int number = 0;
            int[] tempAtrr = null;
            switch (propertyId)
            {
                case (int)PropertyConst.att:
                    if (type == AttType.phy)
                    {
                        tempAtrr = StringUtils.GetStringToInt(equipVo.att_p_max);
                    }
                    else
                    {
                        tempAtrr = StringUtils.GetStringToInt(equipVo.att_m_max);
                    }
                    number = tempAtrr[1];
                    break;
                case (int)PropertyConst.def:
                    if (type == AttType.phy)
                    {
                        tempAtrr = StringUtils.GetStringToInt(equipVo.def_p);
                    }
                    else
                    {
                        tempAtrr = StringUtils.GetStringToInt(equipVo.def_m);
                    }
                    number = tempAtrr[1];
                    break;
                case (int)PropertyConst.hp:
                    int[] tempHpArr = StringUtils.GetStringToInt(equipVo.hp);
                    number = tempHpArr[1];
                    break;
            }
            // The effect always comes from color row 1, or is 100 when useColor is false. The
            // result is growth × stren × rate / 100. For example, growth 5, stren 10 and rate 100
            // give 50.
            int rate = _colorVo.effect;
            if (!useColor)
                rate = 100;
            //获得的强化加成值
            return pEquipPos==null?0: (int)((number * pEquipPos.stren) * rate/100f);
        }


        public static Dictionary<PropertyConst, int> GetFashionBaseAttrs(SysClosetVo closetVo, uint star = 1)
        {
            // Star levels are one-based and clamped into 0 to Fashion_Max_Star as an index. Star 0
            // and star 1 both read index 0.
            int starLv = ((int)star) - 1; //获得索引值
            if (starLv < 0)
                starLv = 0;

            if (starLv > ClosetMode.Fashion_Max_Star)
                starLv = ClosetMode.Fashion_Max_Star;

            // The closet id must also be an equipment id, because the hp string is taken from the
            // SysEquipVo with the same id. Only an hp entry is produced.
            SysEquipVo equipVO = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)closetVo.id); 

            int hp = equipVO.hp.Length > 2 ? StringUtils.GetStringToInt(equipVO.hp)[starLv] : 0;

            Dictionary<PropertyConst, int> attrValDict = new Dictionary<PropertyConst, int>();
            attrValDict.Add(PropertyConst.hp, hp);

            return attrValDict;
        }

        /// <summary>
        /// 获取真实时装真实属性
        /// </summary>
        /// <param name="closetVo"></param>
        /// <param name="star"></param>
        /// <param name="equiped"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetFashionRealAttrs(SysClosetVo closetVo, uint star = 1, bool equiped = false)
        {
            // When the fashion is equipped, the base values are returned unchanged.
            Dictionary<PropertyConst, int> attrValDict = GetFashionBaseAttrs(closetVo, star);
            if (equiped)
            {
                return attrValDict;
            }
            // Star 0 zeroes every value, even though the base lookup above read index 0.
            if (star == 0)
            {
                for (int i = 0; i < attrValDict.Count; i++)
                {
                    PropertyConst key = attrValDict.ElementAt(i).Key;
                    attrValDict[key] = 0;
                }
            }
            return attrValDict; 
        }

        /// <summary>
        /// 获取神武
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public static uint getJobGoodWeapon(int job)
        {
            // Jobs 1 to 3 map to fixed weapon ids, and any other job returns 0.
            if (job == 1)
            {
                return 20000;
            }
            else if (job == 2)
            {
                return 20001;
            }
            else if (job == 3)
            {
                return 20002;
            }
            return 0;
        }
		/// <summary>
		/// 获取翅膀
		/// </summary>
		/// <param name="job"></param>
		/// <returns></returns>
		public static uint getJobGoodWing(int job)
		{
			// Unlike the weapon and fashion lookups, an unmatched job here returns a nonzero
			// default id.
			if (job == 1)
			{
				return 50011;
			}
			else if (job == 2)
			{
				return 50013;
			}
			else if (job == 3)
			{
				return 50012;
			}
			return 50009;
		}
		/// <summary>
		/// 获取时装
		/// </summary>
		/// <param name="job"></param>
		/// <returns></returns>
		public static uint getJobGoodFashion(int job)
		{
			// Jobs 1 to 3 map to fixed fashion ids, and any other job returns 0.
			if (job == 1)
			{
				return 1001;
			}
			else if (job == 2)
			{
				return 1002;
			}
			else if (job == 3)
			{
				return 1003;
			}
			return 0;
		}
        /// <summary>
        /// 获取当前附灵法阵的符文总值
        /// </summary>
        /// <returns></returns>
        public static uint GetPolishAttrSum(PCustomDataType.PEquipPos pEquipPos)
        {
            // A null slot state gives 0.
            if (pEquipPos == null)
                return 0;
            uint sum = 0;
            // Sums up to three attrs starting at PolishMode.polishIndex × 3, with the count capped
            // by the total attrs count. For example, polishIndex 1 with six attrs sums attrs[3] to
            // attrs[5].
            for (int i = 0; i < (pEquipPos.attrs.Count >= 3 ? 3 : pEquipPos.attrs.Count); i++)
            {
                sum += pEquipPos.attrs[i + Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishMode>.Instance.polishIndex * 3];
            }

            return sum;
        }
       
        /// <summary>
        /// 比较在身上的装备，是否需要替换
        /// </summary>
        /// <param name="bagSrc"></param>
        /// <returns></returns>
        public static bool CompareOnBodyEquipt(PCustomDataType.PGoods bagSrc)
        {
            // Returns false for null or non-equipment input. Otherwise it decides whether the bag
            // item would beat what is worn in the same slot.
            bool result = false;
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                SysEquipVo bagEquipVo = VoUtils.GetEquiptVo(bagSrc);

                PCustomDataType.PGoods currEquipSrc =  GetEquipByPos((byte)bagEquipVo.pos);
                // An empty slot always counts as an upgrade.
                if (currEquipSrc == null) return true;

                SysEquipVo currEquipVo = VoUtils.GetEquiptVo(currEquipSrc);
                // Items for a different job never count as an upgrade.
                if (bagEquipVo.job != currEquipVo.job) return false; 

                // The worn item is deep-copied before the bag item's data is copied over it, so
                // the worn item itself stays unchanged. The copy keeps the worn item's pos, so the
                // same slot state applies to both.
                PCustomDataType.PGoods cacheCurrEquipSrc = currEquipSrc.DeepCopy();
                CopyEquipAttr(cacheCurrEquipSrc, bagSrc);

                PCustomDataType.PEquipPos equipPos = RoleMode.Instance.GetEquipPos(currEquipSrc.pos);
                // Both items are scored against the same slot state, so slot gains cancel out.
                // Only a strictly higher bag score returns true.
                ulong currEquiptFightPoint = GoodsConst.CalcEquipFightPoint(currEquipSrc, equipPos);
                ulong bagEquiptFightPoint = GoodsConst.CalcEquipFightPoint(cacheCurrEquipSrc, equipPos);


                if (bagEquiptFightPoint > currEquiptFightPoint)
                    return true;
            }
            return result;
        }


        /// <summary>
        /// 拷贝装备属性
        /// </summary>
        /// <param name="target"></param>
        /// <param name="src"></param>
        public static void CopyEquipAttr(PCustomDataType.PGoods target, PCustomDataType.PGoods src)
        {
			// Overwrites the identity, praise and first-PEquip data of target with those of src,
			// so both need an equip[0] entry.
			target.id = src.id;
			target.goodsId = src.goodsId;
			target.praise = src.praise;
            // The appraise lists are assigned by reference, so the target then shares src's list
            // objects.
            target.equip[0].appraiseAttr = src.equip[0].appraiseAttr;
            target.equip[0].holyAppraiseAttr = src.equip[0].holyAppraiseAttr;
            target.equip[0].transLvl = src.equip[0].transLvl;
			target.equip[0].transExp = src.equip[0].transExp;
        }

        public static string GetEquiptNameByTransLv(uint goodsId, uint transLvl)
        {
            // Level 0 keeps the plain name. Otherwise a middle dot, the level and a localized
            // suffix are appended, so level 2 gives name·2 followed by the suffix.
            SysEquipVo equipVO = BaseDataMgr.instance.getEquipVo(goodsId);
            string name = equipVO.name;
            if (transLvl > 0)
            {
                name = name + "·" + transLvl + LanguageManager.GetWord("GoodsConst_1300"); //转质
            }

            return name;
        }

        public static bool isSingleMarryRing(uint goodsId)
        {
            // A fixed set of three ring ids, rebuilt on every call.
            List<uint> singleRingIds = new List<uint>() { 60004, 60008, 60012 };
            return singleRingIds.Contains(goodsId);
        }

        /// <summary>
        /// 获取物品当前所在的仓库
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static byte GetGoodsRepos(PCustomDataType.PGoods goods)
        {
            // Searches by instance id in the order bag, worn, constellation, holy constellation.
            // Unlike GetEquipPGoodsInfoById, it does not search RoleMode.otherList.
            foreach (PCustomDataType.PGoods info in GoodsMode.Instance.AllDic.Values)
            {
                if(info.id == goods.id)
                {
                    return GoodsConst.REPOS_BAG;
                }
            }
            foreach (PCustomDataType.PGoods info in RoleMode.Instance.equipList)
            {
                if (info.id == goods.id)
                {
                    return GoodsConst.REPOS_EQUIP;
                }
            }
            foreach (PCustomDataType.PGoods info in com.game.module.Constellation.ConstellationMode.Instance.equipList)
            {
                if(info.id == goods.id)
                {
                    return GoodsConst.REPOS_CONSTELLATION;
                }
            }
            foreach (PCustomDataType.PGoods info in com.game.module.Constellation.ConstellationMode.Instance.equipHolyList)
            {
                if (info.id == goods.id)
                {
                    return GoodsConst.REPOS_CONSTELLATION_HOLY;
                }
            }
            // 0 means the item was found in none of the four lists.
            return 0;
        }

        public static string getEquipAttrStr(PCustomDataType.PGoods goodsInfo, bool isHoly = false)
        {
            string msg = string.Empty;
            // isHoly chooses which appraise list of equip[0] is listed. Each attribute becomes
            // "name：value" wrapped in its own color and ended with a newline.
            List<PCustomDataType.PEquipAppraise> attrs = isHoly ? goodsInfo.equip[0].holyAppraiseAttr : goodsInfo.equip[0].appraiseAttr;
            foreach(PCustomDataType.PEquipAppraise attr in attrs)
            {
                // Percentage values are stored in ten-thousandths, so dividing by 100 gives a
                // percent. For example, val 500 shows as 5%, which matches the val / 10000 scaling
                // in CalcEquipFightPoint.
                string val = attr.isPerc? attr.val/100 + "%" : attr.val.ToString();
                string info = PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：" + val;
                msg += ColorUtils.GetEquipColor(attr.color, info) + "\n";
            }
            return msg;
        }

        public static string getEquipAttrStr(List<PCustomDataType.PEquipAppraise> attrs)
        {
            // The same formatting as above, for a list supplied directly by the caller.
            string msg = string.Empty;
            foreach (PCustomDataType.PEquipAppraise attr in attrs)
            {
                string val = attr.isPerc ? attr.val / 100 + "%" : attr.val.ToString();
                string info = PlayerConst.getPropertyNameById((PropertyConst)attr.type) + "：" + val;
                msg += ColorUtils.GetEquipColor(attr.color, info) + "\n";
            }
            return msg;
        }


	}
}
