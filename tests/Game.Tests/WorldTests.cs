using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WorldTests
    {
        // PMapRole of player 20002 "visitor" (level 12, job 1) at tile 22, 20, with every list empty.
        private const string Visitor = "u64 20002 str visitor u8 1 u16 12 u8 1 u32 10000 u16 22 u16 20 u64 100 u64 100 [ ] u32 0 u32 0 [ ] " +
            "u8 0 u8 0 u64 50 u32 0 u8 0 u8 0 u32 0 u8 0 [ ] [ ] u8 0 u8 0 u64 0 str \"\" u32 0 u8 0 u32 0 str \"\" u8 0 u16 0 u16 0 u8 0 " +
            "[ ] u8 0 u32 0 u32 0 u32 0 u8 0 u8 0 u16 1 u8 0 u32 0 [ ]";

        [Fact]
        public void APlayerComingIntoSightGetsADisplayOnTheMapAndLeavingTakesItAway()
        {
            // Entering the map brings 4.2 with the visitor; the player's next move (4.4) brings 4.3.
            GameServer.Server server = Client.Serve(Client.World + "reply 4.2 [ " + Visitor + " ]\non 4.4\nreply 4.3 [ u64 20002 ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppMap.Instance.GetPlayer("20002") != null);
                Assert.Equal("visitor", PlayerMgr.instance.getPlayer(20002).Name);
                Assert.NotNull(AppMap.Instance.me);

                Singleton<MapMode>.Instance.SendRoleMovePath(new List<PPath>());
                Client.Frames(() => AppMap.Instance.GetPlayer("20002") == null);
                Assert.Null(AppMap.Instance.GetPlayer("20002"));
                Assert.Null(PlayerMgr.instance.getPlayer(20002));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        // A 5x5 map whose only walkable tiles form a U: columns 0 and 4 and row 4.
        private static MapDataVo WalledMap()
        {
            var map = new MapDataVo { tileRow = 5, tileCol = 5, tiles = new int[5, 5] };
            for (int y = 0; y < 5; y++)
                for (int x = 0; x < 5; x++)
                    map.tiles[y, x] = x == 0 || x == 4 || y == 4 ? eTileType.WALKABLE : 0;
            return map;
        }

        [Fact]
        public void APathGoesRoundAWallAndStopsWhenABarrierClosesTheGap()
        {
            var astar = new Astar(WalledMap());
            List<Vector2> path = astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1);
            Assert.Contains(new Vector2(2, 4), path);
            Assert.Equal(new Vector2(4, 0), path[path.Count - 1]);
            Assert.False(astar.checkCanGo(0.1f, 0.1f, 4f * 0.62225395f, 0.1f));

            astar.setTileWalkable(2, 4, false);
            Assert.Null(astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1));
        }

        [Fact]
        public void AMergedPathKeepsOnlyTheTurnsAndTheEnd()
        {
            var astar = new Astar(WalledMap());
            List<Vector2> path = astar.FindPath(new Vector2(0, 0), new Vector2(4, 0), 1, true);
            Assert.Equal(new List<Vector2> { new Vector2(0, 4), new Vector2(4, 4), new Vector2(4, 0) }, path);
        }
    }
}
