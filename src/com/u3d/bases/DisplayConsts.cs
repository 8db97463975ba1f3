namespace com.u3d.bases
{
    /// <summary>What a click on the map found under the pointer.</summary>
    public class DisplayConsts
    {
        public const int DISPLAY_USELESS = 0;
        public const int DISPLAY_NPC = 1;
        public const int DISPLAY_FUNC_NPC = 2;
        public const int DISPLAY_MONSTER = 3;
        public const int DISPLAY_FUNC_PLAYER = 4;
        public const int DISPLAY_PORTAL = 5;
        public const int DISPLAY_PICK_OBJECT = 6;
        public const int DISPLAY_RES_OBJECT = 7;
        public const int DISPLAY_BLUE_EQUIP = 8;
        public const int DISPLAY_PURPLE_EQUIP = 9;
    }
}
