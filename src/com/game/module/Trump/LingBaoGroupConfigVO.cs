/*
 * Holds an opening level and description, plus an open flag.
 */
namespace Com.Game.Module.Trump
{
    public class LingBaoGroupConfigVO
    {
        public int openLv;
        public string desc;
        /// <summary>
        /// Left false by the constructor.
        /// </summary>
        public bool isOpen;

        public LingBaoGroupConfigVO(int lv, string desc)
        {
            this.openLv = lv;
            this.desc = desc;
        }
    }
}
