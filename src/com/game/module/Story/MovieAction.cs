namespace Com.Game.Module.Story
{
    /// <summary>Plays the screen clip "@movie" (an interface effect) and is done when it ends.</summary>
    public class MovieAction : FullEffectAction
    {
        public override void ParseNode(XMLNode node)
        {
            effect = node.GetValue("@movie");
        }
    }
}
