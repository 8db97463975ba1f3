/*
 * A plain config row that holds, besides its id, one string column per weekday from monday to
 * sunday.
 */
namespace com.game.data
{
    public class SysWeekActivityVo
    {
        public uint unikey;
        public uint id;
        public string monday;
        public string tuesday;
        public string wednesday;
        public string thursday;
        public string friday;
        public string saturday;
        public string sunday;
    }
}
