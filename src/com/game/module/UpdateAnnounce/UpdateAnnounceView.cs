/*
 * Shows a notice on the top layer. ShowWindow keeps the title and text and opens the view, and
 * HandleAfterOpenView then writes them into the labels that Init found, so each opening shows
 * whatever was passed last.
 */
using com.game.module.test;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>The update notice window: a title, the notice text and a close button.</summary>
    public class UpdateAnnounceView : BaseView<UpdateAnnounceView>
    {
        private UILabel labTitle;
        private UILabel labContent;
        private string title;
        private string content;

        public override string url
        {
            get { return "UI/UpdateAnnounce/UpdateAnnounceView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("title");
            labContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public void ShowWindow(string title, string content)
        {
            // The strings are stored rather than written at once because the labels are filled
            // only in HandleAfterOpenView.
            this.title = title;
            this.content = content;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            labTitle.text = title;
            labContent.text = content;
        }
    }
}
