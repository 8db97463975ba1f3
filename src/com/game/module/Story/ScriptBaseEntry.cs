namespace Com.Game.Module.Story
{
    /// <summary>
    /// What starts a story: StoryFactory.GetEntry makes one from the story's "entry" node type, and
    /// the entry keeps the story node whose actions it starts.
    /// </summary>
    public class ScriptBaseEntry : IParseNode
    {
        public XMLNode Story;

        public virtual void ParseNode(XMLNode node)
        {
        }
    }
}
