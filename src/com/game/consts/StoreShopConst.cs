/*
 * Defines the store and money enums plus lookups that turn them into an icon name or a display
 * name. getMoneyIconByStoreType picks the money type each store charges in, then reuses
 * getMoneyIconByMoneyType for the icon. Every lookup falls back to string.Empty when it has no
 * branch for the input, so callers get an empty string rather than null.
 */
using com.game.data;
namespace com.game.consts
{
	public class StoreShopConst
	{
		/// <summary>
		/// Byte-backed enum. After the explicit 1, values count up: ARENA is 2, GUILD is 5 and
		/// PVPDUEL is 6.
		/// </summary>
		public enum StoreType : byte
		{
			SHOPTYPE_GERNAL = 1,
			SHOPTYPE_ARENA,
			SHOPTYPE_YUANZHENG,
			SHOPTYPE_WANGXIANTAI,
			SHOPTYPE_GUILD,
			SHOPTYPE_PVPDUEL,
			/// <summary>
			/// The explicit 8 leaves 7 unused. The members after it continue as NPCSHOP 9 and CTD
			/// 10, then Mall 11 through type_climbtower 19.
			/// </summary>
			SHOPTYPE_LIVENESS = 8,
			SHOPTYPE_NPCSHOP,
			SHOPTYPE_CTD,
			// Stores that callers pass only to name the mall page; ConversionView has no page for them.
			Mall, Currency, SMELTING, STORE_TYPE_LIMIT, MARRY, STAR_MAZE, HeavenTreasuerStore, LimitStore, type_climbtower,
			// Other names of the stores above: arena, liveness (HY), CTD and guild (JZ).
			ARENA = SHOPTYPE_ARENA, COLLECT = SHOPTYPE_LIVENESS, VIP_WAR = SHOPTYPE_CTD, GUIILD_DONATE = SHOPTYPE_GUILD
		}

		/// <summary>
		/// int-backed and starting at 0, so Hot is 0 and Diam_Bind_First is 11. Hot has no branch
		/// in either lookup and yields an empty string.
		/// </summary>
		public enum MoneyType
		{
			Hot,
			Diamond,
			Gold,
			ARENA,
			EXPEDITION,
			SPIRIT,
			Contribution,
			DragonCard,
			Liveness,
			CTD,
			Diam_Bind,
			Diam_Bind_First
		}

		/// <summary>
		/// Holds 2. The explicit cast is needed because an enum member does not convert to byte
		/// implicitly, even in a const.
		/// </summary>
		public const byte CONVERSION = (byte)StoreType.SHOPTYPE_ARENA;

		public const int ITEMNUMBER_6 = 6;

		public const int ITEMNUMBER_12 = 20;

		public const int GOODSTATE_CAN_BUY = 0;

		public const int GOODSTATE_CANNOT_BUY = 1;

		public const string NPC_SHOP_NPC_ID = "100006";

		public const uint NPC_SHOP_MAP_ID = 10000u;

		/// <summary>
		/// Gold, Diamond and the two bound diamond types map to named sprites, and both bound types
		/// share icon_bz_1. The other currencies map to six-digit numeric strings. Hot, or any
		/// undefined value, returns an empty string.
		/// </summary>
		public static string getMoneyIconByMoneyType(StoreShopConst.MoneyType moneyType)
		{
			if (moneyType == StoreShopConst.MoneyType.Gold)
			{
				return "icon_yb_1";
			}
			if (moneyType == StoreShopConst.MoneyType.Diamond)
			{
				return "icon_ls_1";
			}
			if (moneyType == StoreShopConst.MoneyType.ARENA)
			{
				return "900007";
			}
			if (moneyType == StoreShopConst.MoneyType.EXPEDITION)
			{
				return "900019";
			}
			if (moneyType == StoreShopConst.MoneyType.SPIRIT)
			{
				return "900020";
			}
			if (moneyType == StoreShopConst.MoneyType.Contribution)
			{
				return "900010";
			}
			if (moneyType == StoreShopConst.MoneyType.DragonCard)
			{
				return "900011";
			}
			if (moneyType == StoreShopConst.MoneyType.Liveness)
			{
				return "900015";
			}
			if (moneyType == StoreShopConst.MoneyType.CTD)
			{
				return "900037";
			}
			if (moneyType == StoreShopConst.MoneyType.Diam_Bind)
			{
				return "icon_bz_1";
			}
			if (moneyType == StoreShopConst.MoneyType.Diam_Bind_First)
			{
				return "icon_bz_1";
			}
			return string.Empty;
		}

		/// <summary>
		/// Only four money types have names, read through LanguageManager by key. Both bound
		/// diamond types use the same key, and everything else returns an empty string.
		/// </summary>
		public static string getMoneyNameByMoneyType(StoreShopConst.MoneyType moneyType)
		{
			if (moneyType == StoreShopConst.MoneyType.Gold)
			{
				return LanguageManager.GetWord("VoUtils_200");
			}
			if (moneyType == StoreShopConst.MoneyType.Diamond)
			{
				return LanguageManager.GetWord("VoUtils_100");
			}
			if (moneyType == StoreShopConst.MoneyType.Diam_Bind)
			{
				return LanguageManager.GetWord("VoUtils_300");
			}
			if (moneyType == StoreShopConst.MoneyType.Diam_Bind_First)
			{
				return LanguageManager.GetWord("VoUtils_300");
			}
			return string.Empty;
		}

		/// <summary>
		/// Alias members share their target's value and so take the same branch; for example,
		/// VIP_WAR (10) gets the CTD icon. Store types with no branch, such as Mall through
		/// type_climbtower, keep the initial string.Empty.
		/// </summary>
		public static string getMoneyIconByStoreType(StoreShopConst.StoreType shopType)
		{
			string result = string.Empty;
			if (shopType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Gold);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.ARENA);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.EXPEDITION);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.SPIRIT);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Contribution);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.DragonCard);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Liveness);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_NPCSHOP)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Diamond);
			}
			else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
			{
				result = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.CTD);
			}
			return result;
		}
	}
}
