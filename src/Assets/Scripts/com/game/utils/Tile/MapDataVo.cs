using System.Collections.Generic;
using com.game.data;
using com.game.manager;

namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// The data of one map resource: its scene name, size, tile grid (tiles[row, col] holds
    /// eTileType flags), elements, transfers and barriers.
    /// </summary>
    public class MapDataVo
    {
        public string name;
        public float width;
        public float height;
        public int tileRow;
        public int tileCol;
        public int[,] tiles = new int[0, 0];
        public MapElementVo[] elements = new MapElementVo[0];
        public MapTransferVo[] transfers = new MapTransferVo[0];
        public MapElementVo[] barriers = new MapElementVo[0];

        /// <summary>
        /// Reads a layout's text, one directive a line ("#" starts a comment): "size COLS ROWS" makes
        /// every tile walkable; "element TYPE ID X Z [GROUP]" places an element (ItemType) at world
        /// x, z, GROUP being the monster wave (or barrier group) it belongs to; "transfer ID X Z" a transfer
        /// point (its SysTransPosVo row) at world x, z.
        /// </summary>
        public void Read(string text)
        {
            List<MapElementVo> parsedElements = new List<MapElementVo>();
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (w.Length >= 3 && w[0] == "size")
                {
                    tileCol = int.Parse(w[1]);
                    tileRow = int.Parse(w[2]);
                    tiles = new int[tileRow, tileCol];
                    for (int y = 0; y < tileRow; y++)
                        for (int x = 0; x < tileCol; x++)
                            tiles[y, x] = eTileType.WALKABLE;
                    width = tileCol / Astar.ToTile;
                    height = tileRow / Astar.ToTile;
                }
                else if (w.Length >= 5 && w[0] == "element")
                {
                    var inv = System.Globalization.CultureInfo.InvariantCulture;
                    parsedElements.Add(new MapElementVo { itemType = int.Parse(w[1]), id = int.Parse(w[2]), x = float.Parse(w[3], inv), z = float.Parse(w[4], inv), monsterBarrierGroup = w.Length > 5 ? int.Parse(w[5]) : 0 });
                }
                else if (w.Length >= 4 && w[0] == "transfer")
                {
                    var inv = System.Globalization.CultureInfo.InvariantCulture;
                    transfers = new List<MapTransferVo>(transfers) { new MapTransferVo { id = int.Parse(w[1]), x = float.Parse(w[2], inv), z = float.Parse(w[3], inv) } }.ToArray();
                }
            }
            elements = parsedElements.ToArray();
        }

        private MapElementVo GetElement(ItemType type)
        {
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType == (int)type)
                {
                    return vo;
                }
            }
            return null;
        }

        public MapElementVo getStartPointVo()
        {
            return GetElement(ItemType.START_POINT);
        }

        public MapElementVo getBornPointVo()
        {
            return GetElement(ItemType.BORN_POINT);
        }

        public MapElementVo getEndPointVo()
        {
            return GetElement(ItemType.END_POINT);
        }

        /// <summary>The first transfer to another map.</summary>
        public MapTransferVo getTransPointVo()
        {
            foreach (MapTransferVo vo in transfers)
            {
                if (!vo.isCopyPoint)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>The dungeon entry of the map.</summary>
        public MapTransferVo getCopyPointVo()
        {
            foreach (MapTransferVo vo in transfers)
            {
                if (vo.isCopyPoint)
                {
                    return vo;
                }
            }
            return null;
        }

        public MapTransferVo getTransferVoById(int id)
        {
            foreach (MapTransferVo vo in transfers)
            {
                if (vo.id == id)
                {
                    return vo;
                }
            }
            return null;
        }

        public List<MapElementVo> getMapBackGroundVos()
        {
            List<MapElementVo> backgrounds = new List<MapElementVo>();
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType == (int)ItemType.BACKGROUND)
                {
                    backgrounds.Add(vo);
                }
            }
            return backgrounds;
        }

        /// <summary>How many monsters the map places; with bossOnly only the bosses (quality 3).</summary>
        public int getMonstersInMap(bool bossOnly)
        {
            int count = 0;
            foreach (MapElementVo vo in elements)
            {
                if (vo.itemType != (int)ItemType.MONSTER)
                {
                    continue;
                }
                if (bossOnly)
                {
                    SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)vo.id);
                    if (monster == null || monster.quality != 3)
                    {
                        continue;
                    }
                }
                count++;
            }
            return count;
        }
    }
}
