/*
 * Keeps the sound id from its node and plays it through SoundMgr's UI audio when the action runs.
 */
namespace Com.Game.Module.Story
{
    /// <summary>Plays the sound "@id".</summary>
    public class PlayAudioAction : BaseAction
    {
        private string audioId;

        public override void ParseNode(XMLNode node)
        {
            audioId = node.GetValue("@id");
        }

        public override void Run()
        {
            com.game.sound.SoundMgr.Instance.PlayUIAudio(audioId);
        }
    }
}
