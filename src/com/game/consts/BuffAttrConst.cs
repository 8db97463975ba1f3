namespace com.game.consts
{
    /// <summary>Buff attribute ids (SysBuffVo.valueArray[0]) that BuffMode handles itself.</summary>
    public class BuffAttrConst
    {
        public const int BUFF_ABSORB_ID = 116;
        public const int BUFF_DAMAGESHARE_ID = 117;
        public const int BUFF_R_HURT_ID = 118;
        public const int BUFF_SUCKBLOOD_ID = 119;
        public const int BUFF_MOVE_SPEED_ID = 120;
    }
}
