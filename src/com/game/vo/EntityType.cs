namespace com.game.vo
{
    /// <summary>
    /// The type of what stands on the map, as DisplayVo.Type holds it; a display's key is
    /// "type_id", so one id can stand once per type. The local player and other players share one
    /// type.
    /// </summary>
    public class EntityType
    {
        public const int EntityType_Player = 100;
        public const int ENTITY_TYPE_ROLE = EntityType_Player;
        public const int EntityType_Follow = 101;
        public const int EntityType_OtherPlayer = 102;
        public const int EntityType_NPC = 200;
        public const int TYPE_NPC = EntityType_ServerNPC;
        public const int TYPE_BLUE_NAME_NPC = 201;
        public const int EntityType_ServerNPC = 300;
        public const int EntityType_Monster = 400;
        public const int ENTITY_TYPE_MONSTER = EntityType_Monster;
        public const int EntityType_Collection = 401;
        public const int EntityType_Pet = 402;
        public const int EntityType_OnmyPet = 403;
        public const int EntityType_Guard = 404;
        public const int EntityType_Mount = 405;
        public const int EntityType_Trap = 500;
        public const int EntityType_CardEffect = 600;
        public const int EntityType_Reliced = 601;
        public const int EntityType_Skill = 602;
        public const int EntityType_Copy_Point = 603;
        public const int EntityType_FightWarning = 604;
        public const int EntityType_TransformMagicEffect = 605;
        public const int EntityType_CopyEffect = 606;
        public const int EntityType_SkillEffect = 607;
        public const int EntityType_FightEffect = 608;
        public const int EntityType_Map_Point = 609;
        public const int EntityType_Elf = 700;
        public const int EntityType_MONUMENT = 800;
        public const int EntityType_KING_STATUA = 801;
        public const int EntityType_Guild_TEMPERANCE = 802;
    }
}
