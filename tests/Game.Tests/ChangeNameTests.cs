/*
 * Tests renaming the player with the bag's rename card against a scripted server: the name typed
 * into the rename dialog goes through the server's name check, then through a confirm. The first
 * test lets the check pass and follows the new name into the player's data, his figure and the
 * main view. The second overrides the check's reply with an error code and checks that the dialog
 * stays open and the name is unchanged.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ChangeNameTests
    {
        [Fact]
        public void ANameThatPassesTheCheckIsConfirmedAndRenamesThePlayer()
        {
            // The bag's rename card 100088 (slot 18) opens the rename (its row's direction 88); the world's 3.8
            // accepts the name; its 3.7 renames role 10001.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // The server is created with Client.Serve and entered here, so that a test can
                // give it its own script first, as the second test does.
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // Slot index 17 is zero-based, so it is the bag's eighteenth slot, where the
                // rename card lies.
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/17");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                Transform view = Screen.Opened(ViewLayer.TopUILabyer, "ChangeNameView");
                view.Find("input").GetComponent<UIInput>().value = "newhero";
                EngineLoop.click(view.Find("btn_ok").gameObject);
                // The confirm appears only after the server's check answers, so the wait needs
                // both a current confirm view and its label; either can be null until then.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips != null);
                Assert.Equal("ChangeNameControl_300", ConfirmMgr.Instance.CurrentConfirmView.labTips.text); // the word (with the name) is not shipped

                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // The rename lands only after the confirm's OK and the server's reply, so the name
                // is polled before being asserted.
                Client.Frames(() => MeVo.instance.Name == "newhero");
                Assert.Equal("newhero", MeVo.instance.Name);
                Assert.Equal("newhero", AppMap.Instance.me.GetVo().Name);
                // The figure's name over his head, and through it the top left's.
                Assert.Equal("newhero", NGUITools.FindInChild<UILabel>(AppMap.Instance.me.Controller.GoName, "obj/label").text);
                // EndsWith is used because the top-left label puts other text before the name.
                Assert.EndsWith(" newhero", EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/juese/name").GetComponent<UILabel>().text);
                // A successful rename must also hide the dialog.
                Assert.False(view.gameObject.activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedNameShowsTheErrorAndKeepsTheDialogOpen()
        {
            // 3.8 refuses the name with code 301; no rename may follow.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 3.8\nreply 3.8 u16 301\n");
            try
            {
                Client.EnterWorld(server);
                // The name is saved before the attempt so it can be compared once the refusal has
                // been shown.
                string nameBefore = MeVo.instance.Name;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/17");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                Transform view = Screen.Opened(ViewLayer.TopUILabyer, "ChangeNameView");
                view.Find("input").GetComponent<UIInput>().value = "taken";
                EngineLoop.click(view.Find("btn_ok").gameObject);
                // The refusal only shows as text in the top UI layer, so the layer's dump is
                // polled for the error code.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 301"));

                // Code 301 has no message of its own, so the shown text is the generic
                // undefined-code line in red.
                Assert.Contains("[ff0000]Errorcode 301 is not defined[-]", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.True(view.gameObject.activeInHierarchy);
                Assert.Equal(nameBefore, MeVo.instance.Name);
                // The dialog is still open here, so it is closed by its own button before the bag
                // is closed.
                EngineLoop.click(view.Find("btn_close").gameObject);
                Client.Tap("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
