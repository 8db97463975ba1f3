namespace Com.Game.Module.Story
{
    /// <summary>Shows the emotion effect "@emotion" on the role "@id".</summary>
    public class EmotionAction : EffectOnAction
    {
        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            effect = node.GetValue("@emotion");
        }
    }
}
