/*
 * Fixed string keys that name individual confirmation dialogs. Because they are const, callers get
 * the string value built into their own code, so a changed value only takes effect once those
 * callers are rebuilt. The class has no state, so the empty constructor exists only to allow an
 * instance.
 */
namespace com.game.Public.Confirm
{
    /// <summary>
    /// Code that stores or compares these keys sees the string value, not the constant's name, so
    /// renaming a constant is harmless but changing its value changes what matches.
    /// </summary>
    public class ConfirmCommands
    {
        public const string ActExchange_Item = "ActExchange_Item";
        public const string ADVENTURE_DAMIN_SD = "ADVENTURE_DAMIN_SD";
        public const string BATCH_STREN_MARRY_RING = "BATCH_STREN_MARRY_RING";
        public const string BRAVEDUEL_AUTO = "BRAVEDUEL_AUTO";
        public const string BUY_TRUMP_SKILLPOINT = "BUY_TRUMP_SKILLPOINT";
        public const string BUY_VIGOUR = "BUY_VIGOUR";
        public const string BuyDoubleReward = "BuyDoubleReward";
        public const string BuyFightAwakeSkillGoods = "BuyFightAwakeSkillGoods";
        public const string BuyMountEvolutionGoods = "BuyMountEvolutionGoods";
        public const string CARD_PREVIEW = "CARD_PREVIEW";
        public const string CARD_RESET = "CARD_RESET";
        public const string CLOSE_FUMO_DIAM = "CLOSE_FUMO_DIAM";
        public const string CLOSE_FUMO_FLASH = "CLOSE_FUMO_FLASH";
        public const string CLOSET_RECAST = "CLOSET_RECAST";
        public const string ClosetStrenBuy = "ClosetStrenBuy";
        public const string CONNECT_SERVER_ERROR = "CONNECT_SERVER_ERROR";
        public const string CONVOY_ONKEY = "CONVOY_ONKEY";
        /// <summary>
        /// The value is "CONVOY_ITEM", not the constant's name, so string lookups must use that
        /// text.
        /// </summary>
        public const string CONVOY_REFRESH_ITEM = "CONVOY_ITEM";
        public const string DAMIN_SD = "DAMIN_SD";
        public const string DEAD = "DEAD";
        public const string DelGuildDepotItem = "DelGuildDepotItem";
        public const string DelGuildMember = "DelGuildMember";
        public const string DIGGER_BOX = "DIGGER_BOX";
        public const string DIVINATION_FLASH = "DIVINATION_FLASH";
        public const string DIVINATION_RESET = "DIVINATION_RESET";
        public const string Equip_Destory = "Equip_Destory";
        public const string Fireworks = "Fireworks";
        public const string Flower_send_by_diam = "Flower_send_by_diam";
        public const string GEM_CUTTING = "GEM_CUTTING";
        /// <summary>
        /// The value has no underscores ("GEMREFINEBACK"), unlike the constant's name.
        /// </summary>
        public const string GEM_REFINE_BACK = "GEMREFINEBACK";
        /// <summary>
        /// The value has no underscores ("GEMREFINESTART"), unlike the constant's name.
        /// </summary>
        public const string GEM_REFINE_START = "GEMREFINESTART";
        public const string GOODS_INTENSIFY = "GOODS_INTENSIFY";
        /// <summary>
        /// The value is camel-case "guardActive", and string comparison is case-sensitive, so
        /// "GUARD_ACTIVE" would not match it.
        /// </summary>
        public const string GUARD_ACTIVE = "guardActive";
        public const string GUARD_SPRITE_STRENG = "GUARD_SPRITE_STRENG";
        public const string GUILD_GUILDSLAY_BUYROUNDTIMES = "GUILD_GUILDSLAY_BUYROUNDTIMES";
        public const string GUILD_TREASURES_BUYSHOVEL = "GUILD_TREASURES_BUYSHOVEL";
        /// <summary>
        /// This key differs from GUILD_TREASURES_BUYSHOVEL only by the "_1" suffix, so the two are
        /// stored and matched as separate keys.
        /// </summary>
        public const string GUILD_TREASURES_BUYSHOVEL_1 = "GUILD_TREASURES_BUYSHOVEL_1";
        public const string GUILD_TREASURES_FLASH = "GUILD_TREASURES_FLASH";
        public const string GUILD_TREASURES_SPEEDUP = "GUILD_TREASURES_SPEEDUP";
        public const string GuildFeed = "GuildFeed";
        public const string Identify_Item = "Identify_Item";
        public const string JOB_DUEL_BET = "JOB_DUEL_BET";
        public const string magic_loop_awaken = "magic_loop_awaken";
        public const string magic_loop_upgrade = "magic_loop_upgrade";
        public const string MARK_TEN = "MARK_TEN";
        public const string MARK_TEN_DIAM = "MARK_TEN_DIAM";
        public const string MARK_USE_TIP = "MARK_USE_TIP";
        public const string Mark_Recycle = "Mark_Recycle";
        public const string MedicinePurifyAutoBuyt = "MedicinePurifyAutoBuyt";
        public const string MOUNT_TRAIN_ONEKEY = "MOUNT_TRAIN_ONEKEY";
        /// <summary>
        /// OK and OK_CANCEL name dialog forms by their buttons, not by a feature.
        /// </summary>
        public const string OK = "OK";
        public const string OK_CANCEL = "OK_CANCEL";
        public const string ONE_KEY_CARD_REFINE1 = "ONE_KEY_CARD_REFINE1";
        public const string ONE_KEY_CARD_REFINE2 = "ONE_KEY_CARD_REFINE2";
        public const string ONE_KEY_CARD_REFINE_IN_BAG = "ONE_KEY_CARD_REFINE_IN_BAG";
        public const string ONE_KEY_INFUSE = "ONE_KEY_INFUSE";
        public const string ONE_KEY_ZHUXIN = "ONE_KEY_ZHUXIN";
        public const string Polish = "Polish";
        public const string Polish_Item = "Polish_Item";
        public const string Polish_up = "Polish_up";
        public const string Power_Up = "Power_Up";
        public const string RedPacket = "RedPacket";
        public const string Refine_equip = "Refine_equip";
        public const string RESET_COPY_COUNT = "RESET_COPY_COUNT";
        public const string RESOURCE_FIGHT = "RESOURCE_FIGHT";
        public const string Revive_item = "Revive_item";
        public const string SELECT_ONE = "SELECT_ONE";
        public const string SHENSHOU_QIFU = "SHENSHOU_QIFU";
        public const string Sprinkle = "Sprinkle";
        public const string soul_star_carve = "soul_star_carve";
        public const string soul_star_fumo = "soul_star_fumo";
        public const string soul_star_refine = "soul_star_refine";
        public const string SoulCatch = "SoulCatch";
        public const string SoulEat = "SoulEat";
        public const string SoulOneKeyEat = "SoulOneKeyEat";
        public const string stren_Item = "stren_Item";
        public const string STROE_REFRESH = "STROE_REFRESH";
        public const string TaskQuickFinishUseDiam = "TaskQuickFinishUseDiam";
        public const string TaskQuickFinishUseItem = "TaskQuickFinishUseItem";
        public const string TEMPER_12 = "TEMPER_12";
        public const string TEMPER_ITEM = "TEMPER_ITEM";
        public const string TEMPER_LOCK_ITEM = "TEMPER_LOCK_ITEM";
        public const string train_Item = "train_Item";
        public const string train_save = "train_save";
        public const string TRUMP_MARK_USE_TIP = "TRUMP_MARK_USE_TIP";
        public const string TRUMP_TRAIN = "TRUMP_TRAIN";
        public const string WantedTaskRefresh = "WantedTaskRefresh";
        public const string WingAdvanced = "WingAdvanced";
        public const string WING_AWAKEN = "WING_AWAKEN";
        /// <summary>
        /// The value is "GUARD_ITEM_STAR", not the constant's name.
        /// </summary>
        public const string AUTO_BUY_GUARD_STAR = "GUARD_ITEM_STAR";
        /// <summary>
        /// The value is "GUARD_ITEM_LOCK", not the constant's name.
        /// </summary>
        public const string AUTO_BUY_GUARD_LOCK = "GUARD_ITEM_LOCK";

        public ConfirmCommands()
        {
        }
    }
}
