using com.game.Public.Message;

namespace Com.Game.Module.Story
{
    /// <summary>Narration: "@content" is shown as a message for "@time" seconds.</summary>
    public class AsideAction : TalkAction
    {
        protected override void Show()
        {
            MessageManager.Show(content);
        }
    }
}
