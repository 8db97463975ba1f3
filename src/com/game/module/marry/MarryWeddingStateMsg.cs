namespace com.game.module.marry
{
    /// <summary>
    /// The wedding states of MarryWeddingStateMsg_61_29.state, as MarryMode numbers them
    /// (WeddingState_Ready 1, Start 2, Starting 3, End 4).
    /// </summary>
    public class MarryWeddingStateMsg
    {
        public const int ST_PRE = 1;
        public const int ST_COUPLE_READY = 2;
        public const int ST_PRESIDE = 3;
        public const int ST_AFTER = 4;
    }
}
