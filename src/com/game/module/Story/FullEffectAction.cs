namespace Com.Game.Module.Story
{
    /// <summary>Plays the screen effect "@effect" and is done when it ends.</summary>
    public class FullEffectAction : BaseAction
    {
        protected string effect;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            effect = node.GetValue("@effect");
        }

        public override void Run()
        {
            com.game.module.effect.EffectMgr.Instance.CreateUIEffect(effect, default(UnityEngine.Vector3), Finish);
        }
    }
}
