namespace com.u3d.bases
{
    /// <summary>What a monster's death report tells: it died, or its death has played out.</summary>
    public enum MsgID
    {
        MsgIDNoticeEntityDie = 1,
        MsgIDNoticeEntityDieFinish = 2
    }
}
