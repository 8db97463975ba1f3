/*
 * Drives the game client end to end against a scripted server. The test enters the world, taps
 * through the main screen into the purify window and checks the first medicine's labels. It then
 * taps purify and waits on the medicine mode's update event before checking the new levels and
 * labels. The handler is attached only around that tap and detached after it, so no subscriber is
 * left behind for later tests. The finally block stops the server even when an assertion fails.
 */
using com.game;
using com.game.module.Alchemy.Medicine;
using com.game.module.MedicinePurify;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MedicinePurifyTests
    {
        [Fact]
        public void ThePurifyScreenShowsTheMedicineAndAPurifyFromTheServerMovesItOn()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                MedicineMode mode = Singleton<MedicineMode>.Instance;
                // The function grid's medicine button opens the practice window's medicine tab,
                // whose purify button opens the purify window on the first medicine.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/PrimordialSpiritView/Medicine/right/btn_purify")?.activeInHierarchy == true);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/Medicine/right/btn_purify");
                MedicinePurifyView view = Singleton<MedicinePurifyView>.Instance;
                // The wait also needs a non-empty name, so the assertions below don't read the
                // label before the window has filled it.
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("name").text != "");
                Assert.Equal("medicine_1", view.FindInChild<UILabel>("name").text);
                Assert.Equal("30/120", view.FindInChild<UILabel>("slider/value").text);
                Assert.Equal("300", view.FindInChild<UILabel>("gold").text);

                bool updated = false;
                // The |= keeps the flag true once the medicine update has come, even if other
                // update codes fire after it.
                DataUpateHandler handler = (sender, code) => updated |= code == mode.UPDATE_MEDICINE;
                mode.dataUpdated += handler;
                // A purify takes one of item 100001 from the bag and 300 gold.
                Client.Tap("ViewTree/MiddleLayer/MedicinePurifyView/btnPurify");
                Client.Frames(() => updated);
                mode.dataUpdated -= handler;
                Assert.Equal(900u, mode.totalFightValue);
                Assert.Equal(2, mode.GetMedicineByType(1).purifyLvl);
                // oldMedicine keeps the medicine as it was before the purify: level 1 here,
                // against level 2 in the current medicine.
                Assert.Equal(1, mode.oldMedicine.purifyLvl);
                // Purify level 3 comes next.
                Assert.Equal("10/200", view.FindInChild<UILabel>("slider/value").text);
                Assert.Equal("400", view.FindInChild<UILabel>("gold").text);
                view.CloseView();
                Singleton<PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
