using System.Collections.Generic;
using Assets.Scripts.com.game.module.Identify;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IdentifyTests
    {
        [Fact]
        public void IdentifyingAnEquipmentIsAnsweredAndTheModeAnnouncesIt()
        {
            // The shipped bag: equipment 20001 (instance 103, not yet identified); identifying it (14.20) is answered.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<GoodsMode>.Instance.GetPGoodsById(103) != null);
                Assert.True(IdentifyPGoods.CanIdentify(Singleton<GoodsMode>.Instance.GetPGoodsById(103)));
                Assert.False(IdentifyPGoods.IsIdentify(Singleton<GoodsMode>.Instance.GetPGoodsById(103)));

                // What the identify view's button sends for the chosen bag equipment (a first identify).
                List<uint> done = new List<uint>();
                DataUpateHandlerWithParam onDone = (sender, code, param) => { if (code == IdentifyMode.UPDATE_IDENTIFY_SUCC) done.Add((uint)param); };
                Singleton<IdentifyMode>.Instance.dataUpdatedWithParam += onDone;
                Singleton<IdentifyControl>.Instance.Identify(1, 103, false, false);
                Client.Frames(() => done.Count > 0);
                Singleton<IdentifyMode>.Instance.dataUpdatedWithParam -= onDone;
                Assert.Equal(new[] { 103u }, done);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
