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
        // The bag: equipment 20001 (instance 91, not yet identified) and 5 identify stones 100011.
        private const string Bag = "reply 5.1 u8 1 [ u32 20001 u16 1 [ [ ] [ ] [ ] [ ] u8 1 u8 0 u16 0 u64 500 ] u32 91 u8 1 u32 0 u32 0 u8 0 [ ] u32 0" +
            " | u32 100011 u16 5 [ ] u32 92 u8 2 u32 0 u32 0 u8 0 [ ] u32 0 ]\n";

        [Fact]
        public void IdentifyingAnEquipmentIsAnsweredAndTheModeAnnouncesIt()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 5.1\n" + Bag + "on 14.20\nreply 14.20 u16 0 u32 91 [ ] bool true\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<GoodsMode>.Instance.GetPGoodsById(91) != null);
                Assert.True(IdentifyPGoods.CanIdentify(Singleton<GoodsMode>.Instance.GetPGoodsById(91)));
                Assert.False(IdentifyPGoods.IsIdentify(Singleton<GoodsMode>.Instance.GetPGoodsById(91)));

                // What the identify view's button sends for the chosen bag equipment (a first identify).
                List<uint> done = new List<uint>();
                DataUpateHandlerWithParam onDone = (sender, code, param) => { if (code == IdentifyMode.UPDATE_IDENTIFY_SUCC) done.Add((uint)param); };
                Singleton<IdentifyMode>.Instance.dataUpdatedWithParam += onDone;
                Singleton<IdentifyControl>.Instance.Identify(1, 91, false, false);
                Client.Frames(() => done.Count > 0);
                Singleton<IdentifyMode>.Instance.dataUpdatedWithParam -= onDone;
                Assert.Equal(new[] { 91u }, done);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
