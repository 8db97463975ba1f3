/*
 * Plain record of public fields with no logic; unassigned ints read 0 and strings read null.
 */
namespace com.game.data
{
    public class SysLevelVo
    {
        public uint unikey;
        public int id;
        public string lvl_name;
        public int reward_title;
        public string reward_item;
        public int spirit;
        public int equipment;
        public int medicine;
        public int trump;
        public int equip;
        /// <summary>
        /// Each *_award string sits beside an int field with the same stem, and nothing here keeps
        /// the two in step.
        /// </summary>
        public string spirit_award;
        public string equipment_award;
        public string medicine_award;
        public string trump_award;
        public string equip_award;
        public int map;
        public int res_id;
        public string attr;
        public int capacity;
    }
}
