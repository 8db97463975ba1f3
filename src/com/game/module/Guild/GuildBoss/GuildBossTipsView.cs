/*
 * Over records the end type and then opens the view; once it is open, HandleAfterOpenView turns
 * that type into a language key for the label.
 */
using com.game.module.test;

namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// Tells that the guild boss event has ended (reply 31/32); the text is chosen by the end type.
    /// </summary>
    public class GuildBossTipsView : BaseView<GuildBossTipsView>
    {
        private byte endType;
        private UILabel labTips;

        public override string url
        {
            get { return "UI/Guild/GuildBossTips.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            labTips = FindInChild<UILabel>("tips");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
        }

        public void Over(byte type)
        {
            // Set before OpenView, because the text is built from it after opening.
            endType = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // For example, end type 2 gives the key "GuildBossTipsView_200".
            labTips.text = LanguageManager.GetWord("GuildBossTipsView_" + endType + "00");
        }
    }
}
