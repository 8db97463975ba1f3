using com.game.module.Alchemy.Medicine;
using com.game.module.MedicinePurify;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MedicinePurifyTests
    {
        [Fact]
        public void APurifyFromTheServerReplacesTheMedicineAndKeepsTheOldOne()
        {
            // Medicine type 1 at level 5, purify level 1; the purify (39.4) raises it to purify level 2 and the fight point to 900.
            GameServer.Server server = Client.Serve("on 39.1\nreply 39.1 u32 800 [ u8 1 u16 5 u32 0 u8 1 u32 0 ]\n" +
                "on 39.4\nreply 39.4 u16 0 u32 900 [ u8 1 u16 5 u32 0 u8 2 u32 10 ]\n");
            try
            {
                Client.Connect();
                MedicineMode mode = Singleton<MedicineMode>.Instance;
                mode.medicineInfos = null;
                Singleton<MedicineControl>.Instance.medicineList();
                Client.Frames(() => mode.medicineInfos != null);

                bool updated = false;
                DataUpateHandler handler = (sender, code) => updated |= code == mode.UPDATE_MEDICINE;
                mode.dataUpdated += handler;
                Singleton<MedicinePurifyControl>.Instance.CallPurify(1, 1, false);
                Client.Frames(() => updated);
                mode.dataUpdated -= handler;
                Assert.Equal(900u, mode.totalFightValue);
                Assert.Equal(2, mode.GetMedicineByType(1).purifyLvl);
                Assert.Equal(1, mode.oldMedicine.purifyLvl);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
