/*
 * Field-only record; activity_end is a uint array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysListActivityVo
    {
        public uint unikey;
        public int type;
        public int rank;
        public string name;
        public string reward;
        public uint[] activity_end;
    }
}
