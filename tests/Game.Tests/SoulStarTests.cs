using System.Collections.Generic;
using com.game;
using Com.Game.Module.Role;
using com.game.module.SoulStar;
using com.game.module.test;
using PCustomDataType;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulStarTests
    {
        [Fact]
        public void StrengtheningASlotsStarSoulSetsItsLevelAndExp()
        {
            // Slot 1 strengthened with soul 5: level 3, exp 40.
            GameServer.Server server = Client.Serve("on 14.52\nreply 14.52 u16 0 u8 1 u16 3 u32 40\n");
            try
            {
                Client.Connect();
                PEquipPos slot = new PEquipPos { pos = 1 };
                Singleton<RoleMode>.Instance.UpdateEquipPos(new List<PEquipPos> { slot });
                List<int> codes = new List<int>();
                Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += (sender, code, param) => codes.Add(code);
                Singleton<SoulStarControl>.Instance.requestStren(1, new List<uint> { 5 });
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { SoulStarMode.UPDATE_SOUL_STAR_VIEW }, codes);
                Assert.Same(slot, Singleton<RoleMode>.Instance.GetEquipPos(1));
                Assert.Equal(3u, slot.starSoulLvl);
                Assert.Equal(40u, slot.starSoulExp);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
