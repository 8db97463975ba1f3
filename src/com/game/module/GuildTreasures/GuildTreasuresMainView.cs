/*
 * Hosts the guild treasure window and its three tab panes. Init binds the close and rule buttons.
 * It attaches GuildTreasuresView, GuildTreasureMyView and GuildTreasureHelpView to the
 * "treasures", "my" and "help" children and opens each one. It then wires the three left-side
 * toggles to show or hide those panes. openType is set through OpenViewBytType before OpenView and
 * picks which toggle starts active: 1 selects the player's digs, 2 the help pane, and any other
 * value leaves the prefab defaults. CloseView closes all three panes before closing the window
 * itself.
 */
using com.game.Public.Rules;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Waiting;

namespace com.game.module.GuildTreasures
{
    class GuildTreasuresMainView : BaseView<GuildTreasuresMainView>
    {
        public override string url
        {
            get { return "UI/GuildTreasures/GuildTreasuresView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override int panelID
        {
            // The same id is passed to RulesView when the rule widget is clicked.
            get { return 236; }
        }
        /// <summary>
        /// Only Init reads this, so it only affects which tab is chosen when the window is built.
        /// </summary>
        byte openType = 0;
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                this.CloseView();
            };
            this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID,null);
            };
            // Each pane gets its gameObject before its OpenView call, because the pane looks up
            // its widgets under that object.
            Singleton<GuildTreasuresView>.Instance.gameObject = this.FindChild("treasures");
            Singleton<GuildTreasuresView>.Instance.OpenView();
            Singleton<GuildTreasureMyView>.Instance.gameObject = this.FindChild("my");
            Singleton<GuildTreasureMyView>.Instance.OpenView();
            Singleton<GuildTreasureHelpView>.Instance.gameObject = this.FindChild("help");
            Singleton<GuildTreasureHelpView>.Instance.OpenView();
            var treasures = this.FindInChild<UIToggle>("left/ckb_treasures");
            treasures.onStateChange = OnTreasures;
            var my = this.FindInChild<UIToggle>("left/ckb_my");
            my.onStateChange = OnMy;
            var help = this.FindInChild<UIToggle>("left/ckb_help");
            help.onStateChange = OnHelp;
            // startsActive is set after the handlers are wired. The chosen toggle's onStateChange
            // then shows its pane.
            if (openType == 1)
            {
                treasures.startsActive = false;
                my.startsActive = true;
                help.startsActive = false;

            }
            else if (openType == 2)
            {
                treasures.startsActive = false;
                my.startsActive = false;
                help.startsActive = true;
            }
        }

        private void OnHelp(bool state)
        {
            if (state)
            {
                Singleton<GuildTreasureHelpView>.Instance.Show(true);
            }
            else
            {
                Singleton<GuildTreasureHelpView>.Instance.Show(false);
            }
        }

        private void OnMy(bool state)
        {
            if (state)
            {
                Singleton<GuildTreasureMyView>.Instance.Show(true);
            }
            else
            {
                Singleton<GuildTreasureMyView>.Instance.Show(false);
            }
        }

        private void OnTreasures(bool state)
        {
            if (state)
            {
                // This pane has no Show method, so it is toggled through its gameObject. It starts
                // hidden by its own Init.
                Singleton<GuildTreasuresView>.Instance.gameObject.SetActive(true);
            }
            else
            {
                Singleton<GuildTreasuresView>.Instance.gameObject.SetActive(false);
            }
        }

        public override void CloseView()
        {
            // The panes are closed first so they drop their update handlers before the host
            // closes.
            Singleton<GuildTreasuresView>.Instance.CloseView();
            Singleton<GuildTreasureMyView>.Instance.CloseView();
            Singleton<GuildTreasureHelpView>.Instance.CloseView();
            base.CloseView();
        }

        public void OpenViewBytType(byte type)
        {
            // Stores the tab choice before OpenView so Init can read it.
            openType = type;
            OpenView();
        }
    }
}
