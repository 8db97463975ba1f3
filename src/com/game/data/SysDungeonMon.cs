/*
 * A plain record pairing an int map_id with a list string; it has no logic.
 */
namespace com.game.data
{
    public class SysDungeonMon
    {
        public uint unikey;
        public int map_id;
        public string list;
    }
}
