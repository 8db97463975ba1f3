/*
 * Field-only record; place, award, order and other_award are unparsed strings.
 */
namespace com.game.data
{
    public class SysTreasure
    {
        public uint unikey;
        public int id;
        public string place;
        public string award;
        public string order;
        public string other_award;
    }
}
