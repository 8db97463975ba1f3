using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game;
using com.game.module.Alchemy.Gem;
using com.game.module.Alchemy.Medicine;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class AlchemyTests
    {
        [Fact]
        public void StrengtheningAnEquipPositionStoresItsNewRateAndTellsTheView()
        {
            // The shipped world: position 1 (asked on entering) at rate 100; strengthening it succeeds with
            // rate 300. (The alchemy button's equipment page strengthens the worn piece chosen there.)
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => Singleton<RoleMode>.Instance.GetEquipPos(1) != null);
                Assert.Equal(100u, Singleton<RoleMode>.Instance.GetEquipPos(1).strenRate);

                List<object> results = new List<object>();
                Singleton<StrengthenMode>.Instance.dataUpdatedWithParam += (sender, code, param) => results.Add(param);
                Singleton<StrengthenControl>.Instance.startStren(1, 1, false);
                Client.Frames(() => results.Count > 0);

                Assert.Equal(new object[] { true }, results);
                Assert.Equal(300u, Singleton<RoleMode>.Instance.GetEquipPos(1).strenRate);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void MedicinesPushedOnEnteringAreReplacedByTheUpgradedOne()
        {
            // Medicines 3 and 1 at level 1, power 500; upgrading 1 gives level 2 and power 600.
            GameServer.Server server = Client.Serve(Client.World + "reply 39.1 u32 500 [ u8 3 u16 1 u32 0 u8 0 u32 0 | u8 1 u16 1 u32 5 u8 0 u32 0 ]\n" +
                "on 39.2\nreply 39.2 u16 0 u8 1 u16 2 u32 0 u8 0 u32 0 u32 600\n");
            try
            {
                MedicineMode mode = Singleton<MedicineMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Client.EnterWorld(server);
                Client.Frames(() => codes.Contains(mode.UPDATE_MEDICINE_LIST));
                Assert.Equal(new byte[] { 1, 3 }, mode.medicineInfos.ConvertAll(m => m.type));

                Singleton<MedicineControl>.Instance.medicineUpgrade(1);
                Client.Frames(() => codes.Contains(mode.UPDATE_MEDICINE));
                Assert.Equal(600u, mode.totalFightValue);
                Assert.Equal(2, mode.GetMedicineByType(1).lvl);
                Assert.Equal(1, mode.oldMedicine.lvl);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void CarvingAGemGivesTheNewGemsIdAndAToast()
        {
            // The shipped world: carving stone 1001 into equipment 5 gives item 1002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                List<object> results = new List<object>();
                Singleton<GemMode>.Instance.dataUpdatedWithParam += (sender, code, param) => results.Add(code + ":" + param);
                Singleton<GemControl>.Instance.Cut(5, 1001, false);
                Client.Frames(() => results.Count > 0);

                Assert.Equal(new object[] { "1:1002" }, results);
                Assert.Contains("GemControl_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
