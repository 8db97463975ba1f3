using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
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
