namespace Com.Game.Module.Story
{
    /// <summary>A talk step whose script shows the speaker's head; it plays as TalkAction.</summary>
    public class TalkHeadAction : TalkAction
    {
    }
}
