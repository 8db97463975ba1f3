/*
 * Codes for what a map click hit, compared with a display's type. The NPC, function NPC, monster,
 * player and portal codes take EntityType's values so the two compare directly, while 0 and 6 to 9
 * are set as literals here.
 */
namespace com.u3d.bases
{
    /// <summary>What a click on the map found under the pointer: the display's type (EntityType).</summary>
    public class DisplayConsts
    {
        public const int DISPLAY_USELESS = 0;
        public const int DISPLAY_NPC = com.game.vo.EntityType.EntityType_ServerNPC;
        public const int DISPLAY_FUNC_NPC = com.game.vo.EntityType.EntityType_NPC;
        public const int DISPLAY_MONSTER = com.game.vo.EntityType.EntityType_Monster;
        public const int DISPLAY_FUNC_PLAYER = com.game.vo.EntityType.EntityType_Player;
        public const int DISPLAY_PORTAL = com.game.vo.EntityType.EntityType_Map_Point;
        public const int DISPLAY_PICK_OBJECT = 6;
        public const int DISPLAY_RES_OBJECT = 7;
        public const int DISPLAY_BLUE_EQUIP = 8;
        public const int DISPLAY_PURPLE_EQUIP = 9;
    }
}
