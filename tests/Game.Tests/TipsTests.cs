/*
 * Holds a mail attachment down to check the goods tips popup. While pressed, the popup opens with
 * the item's name and description keys, and it closes as soon as the press is released. The mail
 * window is closed at the end and the server is stopped in finally.
 */
using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using Com.Game.Module.Tips;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TipsTests
    {
        [Fact]
        public void PressingAMailsAttachmentShowsItsTipsAndLettingGoClosesThem()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // The first shipped mail's first attachment, item 1001, held down.
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_youjian");
                Client.TapShown("ViewTree/MiddleLayer/MailView/tab/ckb_mail");
                // Waits for the detail's first item slot to be active, so the mail's attachments
                // have been drawn.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/MailView/mail/detail/items/0")?.activeInHierarchy == true);
                ItemContainer slot = EngineLoop.Find("ViewTree/MiddleLayer/MailView/mail/detail/items/0").GetComponent<ItemContainer>();
                GoodsTipsView view = GoodsTipsView.Instance;

                EngineLoop.press(slot.gameObject); // held, as a finger does
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(1);
                Assert.Contains("item_1001", view.gameObject.transform.Find("background/label_goods_name_value").GetComponent<UILabel>().text);
                Assert.Equal("item_1001_desc", view.gameObject.transform.Find("background/label_goods_tip").GetComponent<UILabel>().text);

                // Releasing alone closes the tips; no frames are stepped before the check.
                EngineLoop.release();
                Assert.False(view.IsOpened);
                Singleton<com.game.module.Mail.MailView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
