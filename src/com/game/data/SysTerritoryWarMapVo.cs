/*
 * Field-only record; button_id is a string, while the other ids are ints.
 */
namespace com.game.data
{
    public class SysTerritoryWarMapVo
    {
        public uint unikey;
        public int id;
        public int war_map_id;
        public int title_id;
        public string button_id;
    }
}
