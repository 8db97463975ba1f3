using com.game;
using com.game.module.Alchemy.Medicine;
using com.game.module.MedicinePurify;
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
            // Medicine type 1 at level 5, purify level 1 with 30 exp; the purify (39.4) raises it to purify level 2 and the fight point to 900.
            GameServer.Server server = Client.Serve(Client.World + "on 39.1\nreply 39.1 u32 800 [ u8 1 u16 5 u32 0 u8 1 u32 30 ]\n" +
                "on 39.4\nreply 39.4 u16 0 u32 900 [ u8 1 u16 5 u32 0 u8 2 u32 10 ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                MedicineMode mode = Singleton<MedicineMode>.Instance;
                mode.medicineInfos = null;
                Singleton<MedicineControl>.Instance.medicineList();
                Client.Frames(() => mode.medicineInfos != null);
                // As the medicine screen's purify button opens it.
                MedicinePurifyView view = Singleton<MedicinePurifyView>.Instance;
                view.OpenView(1);
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("name").text != "");
                Assert.Equal("medicine_1", view.FindInChild<UILabel>("name").text);
                Assert.Equal("30/120", view.FindInChild<UILabel>("slider/value").text);
                Assert.Equal("300", view.FindInChild<UILabel>("gold").text);

                bool updated = false;
                DataUpateHandler handler = (sender, code) => updated |= code == mode.UPDATE_MEDICINE;
                mode.dataUpdated += handler;
                Singleton<MedicinePurifyControl>.Instance.CallPurify(1, 1, false);
                Client.Frames(() => updated);
                mode.dataUpdated -= handler;
                Assert.Equal(900u, mode.totalFightValue);
                Assert.Equal(2, mode.GetMedicineByType(1).purifyLvl);
                Assert.Equal(1, mode.oldMedicine.purifyLvl);
                Assert.Equal("-", view.FindInChild<UILabel>("gold").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
