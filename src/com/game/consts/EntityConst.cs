/*
 * Groups integer constants: display types taken from EntityType, the drop kinds 900 to 902 with
 * the split character used in money drop names, and the trigger and target kinds of a change of
 * figure.
 */
using com.game.vo;

namespace com.game.consts
{
    /// <summary>
    /// The types that DisplayCreater gives each display's vo (see EntityType), the drop kinds, and
    /// the kinds of change of figure.
    /// </summary>
    public class EntityConst
    {
        /// <summary>
        /// ME and OTHER_ROLE have the same value, so the type alone does not tell the own player
        /// from other players, and the two cannot both be case labels in one switch.
        /// </summary>
        public const int ME = EntityType.EntityType_Player;
        public const int OTHER_ROLE = EntityType.EntityType_Player;
        public const int FOLLOW_ROLE = EntityType.EntityType_Follow;
        public const int NPC = EntityType.EntityType_NPC;
        public const int MONSTER = EntityType.EntityType_Monster;
        public const int PET_ROLE = EntityType.EntityType_Pet;
        public const int GUARD_ROLE = EntityType.EntityType_Guard;
        public const int TRAPS_ROLE = EntityType.EntityType_Trap;
        public const int MAP_POINT = EntityType.EntityType_Map_Point;
        public const int ELF_ROLE = EntityType.EntityType_Elf;
        public const int MONUMENT_ROLE = EntityType.EntityType_MONUMENT;
        public const int KING_ROLE = EntityType.EntityType_KING_STATUA;
        public const int GUILD_ROLE = EntityType.EntityType_Guild_TEMPERANCE;
        /// <summary>A money drop's name is "900_kind_amount".</summary>
        public const int MONEY_DROP = 900;
        public const int REWARD = 901;
        public const int DROP_BOX = 902;
        /// <summary>
        /// Splitting "900_2_300" on this character gives "900", "2" and "300".
        /// </summary>
        public const string MONEY_SPLIT_CHAR = "_";
        public const int EQUIP_FASHION = GoodsConst.POS_FASHION;
        /// <summary>
        /// Trigger kinds and target kinds are separate sets; 1 means skill in one set and NPC in
        /// the other.
        /// </summary>
        public const int CHANGED_TRIGGER_TYPE_SKILL = 1;
        public const int CHANGED_TRIGGER_TYPE_TRAP = 2;
        public const int CHANGED_TARGET_TYPE_NPC = 1;
        public const int CHANGED_TARGET_TYPE_NPC_Model = 2;
        public const int CHANGED_TARGET_TYPE_PET = 3;
    }
}
