namespace com.game.consts
{
    /// <summary>
    /// Buff kinds: the last types of PBuff.type (SysBuffVo.last_type 1-4 in BuffMode.MakePBuff),
    /// the object types of the buff requests (1 monster, 2 player, 3 trump, as BuffControl sends
    /// them), SysBuffVo.type values and special buff ids.
    /// </summary>
    public class BuffConst
    {
        public const byte BuffEffect_Last_Time = 1;
        public const byte BuffEffect_Last_Affect = 2;
        public const byte BuffEffect_Last_Passive = 3;
        public const byte BuffEffectStateBegin = 4;
        public const byte BuffEffectStateEnd = 5;
        public const byte Target_Type_Monster = 1;
        public const byte Target_Type_Player = 2;
        public const byte Target_Type_Me = 2;
        public const byte Target_Type_UnMe = 3;
        public const int Type_Stack = 2;
        public const int Type_Immune = 3;
        /// <summary>valueArray[1] of an absorb buff: the amount is basis points of max HP.</summary>
        public const int Buff_Absorb_Type_Percent = 1;
        public const uint Sleep = 100003;
        public const int BuffID_PetActive_Assimilate = 100010;
    }
}
