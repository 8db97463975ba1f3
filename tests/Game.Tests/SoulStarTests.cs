/*
 * Exercises the star soul window, opened from the experience screen's entry 256 with tab ckb_jjkq,
 * against a local server with the shipped world. Tabs ckb_1 to ckb_5 show panel1 to panel5: embed,
 * refine, strengthen, enchant and carve. The right list holds the bag's or the worn souls' cells.
 * Tests tap through these, wait for the server's answer to redraw a label, and assert the text,
 * sprite names or list contents. PutOn is the shared setup that wears two souls; each finally
 * closes SoulStarView and ExperienceView, then stops the server.
 */
using com.game.module.SoulStar;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulStarTests
    {
        /// <summary>
        /// View is the window's path prefix, with a trailing slash so child paths append directly.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/SoulStarView/";

        [Fact]
        public void TheStarSoulsStrengthTabShowsTheWornEquipmentAndAStrengtheningItsNewLevel()
        {
            // Shipped: equipment 21001 worn at position 1 (5.1 store 2, 14.2); the experience screen's
            // third tab lists the star souls (256). The bag's soul 383 fed (14.52: level 3, exp 40) is gone (5.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string stren = "ViewTree/MiddleLayer/SoulStarView/panel3/";
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/left/ckb_3");
                // Before any feeding, the worn equipment's strength shows Lv.0.
                Assert.Equal("Lv.0", Client.Shown(stren + "lvl1").GetComponent<UILabel>().text);

                // The first right-list cell holds soul 383 before it is fed.
                Assert.Equal(383u, Client.Shown(View + "rightList/item1").GetComponent<ItemContainer>().GoodsInfo.id);
                Client.Tap(View + "rightList/item1");
                Client.TapShown(stren + "btn_tupo");
                // The wait holds until the 14.52 answer redraws the level as Lv.3.
                Client.Frames(() => EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text == "Lv.3");
                Assert.Equal("Lv.3", EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text);
                // The progress label shows the answer's 40 exp over 100.
                Assert.Equal("40/100", EngineLoop.Find(stren + "progress/value").GetComponent<UILabel>().text);
                // Once 383 is used up, the list redraws and 382 moves into the first cell.
                Client.Frames(() => EngineLoop.Find(View + "rightList/item1").GetComponent<ItemContainer>().GoodsInfo.id == 382);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStarSoulsWindowOpenedAgainShowsAStrengtheningsNewLevel()
        {
            // Destroyed on close: the window loaded again builds its bag cells anew and takes the 14.52 answer.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string stren = "ViewTree/MiddleLayer/SoulStarView/panel3/";
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                // The window is closed by its own button, then the experience view; the frame
                // after lets the objects be destroyed before the second Join loads the window
                // anew.
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
                EngineLoop.Frame();
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/left/ckb_3");
                Client.Tap(View + "rightList/item1");
                Client.TapShown(stren + "btn_tupo");
                Client.Frames(() => EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text == "Lv.3");
                Assert.Equal("Lv.3", EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTabsAndTheStrengtheningsPickerAreOneGroupSoATabTappedAgainStaysOn()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                // The last tap returns to ckb_1, a tab already selected before, to see that it
                // stays on.
                foreach (string tab in new[] { "ckb_1", "ckb_2", "ckb_1" })
                    Client.TapShown(View + "left/" + tab);
                Assert.True(EngineLoop.Find(View + "left/ckb_1").GetComponent<UIToggle>().value);
                Assert.False(EngineLoop.Find(View + "left/ckb_2").GetComponent<UIToggle>().value);
                // With ckb_1 on, panel1 and its btn_emb show while panel2 stays hidden.
                Assert.True(Client.Shown(View + "panel1/btn_emb").activeInHierarchy);
                Assert.False(EngineLoop.Find(View + "panel2").activeInHierarchy);
                Client.Tap(View + "left/ckb_3");
                Client.TapShown(View + "panel3/btn_starSelect");
                // Cell 2 of the colour picker is tapped twice; the asserts show that the second
                // tap leaves it on and that cell 1 stays off.
                Client.TapShown(View + "panel3/colorView/Grid/2");
                Client.Tap(View + "panel3/colorView/Grid/2");
                Assert.True(EngineLoop.Find(View + "panel3/colorView/Grid/2").GetComponent<UIToggle>().value);
                Assert.False(EngineLoop.Find(View + "panel3/colorView/Grid/1").GetComponent<UIToggle>().value);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>The star souls' embed tab on position 1, whose btn_emb puts on souls 800001 and 800002 at once (14.51 with 14.2).</summary>
        private static void PutOn()
        {
            ExperienceTests.Join(256, "ckb_jjkq");
            Client.TapShown(View + "left/ckb_1");
            Client.TapShown(View + "panel1/btn_emb");
            // soul_3(Clone) appearing is taken as the sign that the put-on answer has been drawn.
            Client.Shown(View + "soul_3(Clone)");
        }

        [Fact]
        public void TheEmbedTabsOneKeyPutOnShowsTheWornSoulsAndTheirAttributes()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PutOn();
                // Both souls' sprites are named as the answer gives them: 800001_5 on soul_5 and
                // 800002_3 on soul_3.
                Assert.Equal("800001_5", Client.Shown(View + "soul_5(Clone)").GetComponent<UISprite>().spriteName);
                Assert.Equal("800002_3", EngineLoop.Find(View + "soul_3(Clone)").GetComponent<UISprite>().spriteName);
                // The worn souls add mp 20 to the attribute panel's third row.
                Assert.Contains("PropertyConst.mp：[-][4e321e]20", EngineLoop.Find(View + "panel1/attrsPanel/attr3").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRefineTabRefinesTheBagsFirstSoulAndLocksIt()
        {
            // The bag's souls (5.1 of store 1, type 23): 382 (800002, level 3) first; refined to level 4 (14.49, 5.1), locked (14.53).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // refine is the refine panel's info path, which the labels and lock button below
            // share.
            const string refine = View + "panel2/infoPanel/";
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown(View + "left/ckb_2");
                Assert.Equal(382u, Client.Shown(View + "rightList/item1").GetComponent<ItemContainer>().GoodsInfo.id);
                UILabel attr = Client.Shown(refine + "curBaseAttr").GetComponent<UILabel>();
                // Soul 382's base mp reads +90 before refining and +120 after it.
                Assert.Equal("PropertyConst.mp：+90", attr.text);
                Client.TapShown(View + "panel2/btn_cuiLian");
                Client.Frames(() => attr.text == "PropertyConst.mp：+120");
                // The stone count label colours the 4 held apart from the 1 needed.
                Assert.Equal("[279800]4[-][4e321e]/1[-]", Client.Shown(refine + "bottom/stoneNum").GetComponent<UILabel>().text);
                Client.TapShown(refine + "btn_lock");
                UILabel lockLabel = Client.Shown(refine + "btn_lock/label").GetComponent<UILabel>();
                // The lock button's label turns to SoulStarRefine_400 when the lock answer
                // arrives, and the list cell's lock mark shows.
                Client.Frames(() => lockLabel.text == "SoulStarRefine_400");
                Assert.True(Client.Shown(View + "rightList/item1/lock").activeSelf);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheEnchantAndCarveTabsListTheWornSoulAndEnchantAndCarveIt()
        {
            // Worn soul 211 (level 5, 4 stars) heads both lists once the bag is there: enchanted (14.59), carved to colour 1 (14.63).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PutOn();
                Client.TapShown(View + "left/ckb_4");
                // Soul 211 heads both the enchant list and, below, the carve list.
                Assert.Equal(211u, Client.Shown(View + "rightList/item1").GetComponent<ItemContainer>().GoodsInfo.id);
                Client.TapShown(View + "panel4/btn_fumo");
                UILabel attrs = Client.Shown(View + "panel4/infoPanel/attachAttr").GetComponent<UILabel>();
                // The enchant answer adds hp 60 to the attached attributes.
                Client.Frames(() => attrs.text.Contains("PropertyConst.hp：60"));
                Assert.Contains("PropertyConst.hp：60", attrs.text);
                Client.TapShown(View + "left/ckb_5");
                Assert.Equal(211u, Client.Shown(View + "rightList/item1").GetComponent<ItemContainer>().GoodsInfo.id);
                Client.TapShown(View + "panel5/btn_carve");
                UILabel name = Client.Shown(View + "panel5/infoPanel/soulName").GetComponent<UILabel>();
                Client.Frames(() => name.text.StartsWith("carve_1"));
                // After the carve, the soul's name starts with carve_1 and the bottom panel is
                // hidden.
                Assert.False(EngineLoop.Find(View + "panel5/infoPanel/bottom").activeSelf);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWornSoulDraggedOntoFreeTilesMovesThere()
        {
            // Soul 211 (soul_5, place 1) pressed and dragged 68 pixels right lands on place 2's centre: the move (14.54).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                PutOn();
                GameObject soul = Client.Shown(View + "soul_5(Clone)");
                // The press and one frame start the drag before it moves 68 pixels; three frames
                // let the drag register before release.
                EngineLoop.press(soul);
                EngineLoop.Frame();
                EngineLoop.drag(new Vector2(68, 0));
                EngineLoop.Frames(3);
                EngineLoop.release();
                // The wait holds until the reply is logged, then 20 more frames let the soul
                // settle before its position is read.
                Client.Frames(() => log.ToString().Contains("reply 14.54"));
                EngineLoop.Frames(20);
                Assert.Contains("request 14.54 ", log.ToString());
                // Place 2's centre is at local (-110, 135, 0), and pos is set to 2.
                Assert.Equal(new Vector3(-110, 135, 0), soul.transform.localPosition);
                Assert.Equal(2, soul.GetComponent<Soul_Button>().pos);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWornSoulsTipsTakeItOff()
        {
            // Soul 212's tips (the take-off, 14.50): position 1 anew wears 211 only.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PutOn();
                // Tapping soul_3 opens its tips, and btn_used there takes it off.
                Client.Tap(View + "soul_3(Clone)");
                Client.TapShown("ViewTree/TopUILabyer/SoulStarTipsView/btn_used");
                // The wait holds until soul_3 goes inactive; soul_5 stays worn.
                Client.Frames(() => !EngineLoop.Find(View + "soul_3(Clone)").activeInHierarchy);
                Assert.False(EngineLoop.Find(View + "soul_3(Clone)").activeInHierarchy);
                Assert.True(EngineLoop.Find(View + "soul_5(Clone)").activeInHierarchy);
                // With soul_3 off, mp no longer appears in the third attribute row.
                Assert.DoesNotContain("PropertyConst.mp", EngineLoop.Find(View + "panel1/attrsPanel/attr3").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
