namespace Assets.Scripts.com.game.consts
{
    /// <summary>Object types the buff requests send: 1 monster, 2 player, 3 trump (as BuffControl.SendPetBuff).</summary>
    public class CardScoreConst
    {
        public const int DATA_TYPE_MON = 1;
        public const int DATA_TYPE_PLAYER = 2;
        public const int DATA_TYPE_TRUMP = 3;
    }
}
