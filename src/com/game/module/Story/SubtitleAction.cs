namespace Com.Game.Module.Story
{
    /// <summary>A subtitle line: "@content" is shown as a message for "@time" seconds.</summary>
    public class SubtitleAction : AsideAction
    {
    }
}
