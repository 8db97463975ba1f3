/*
 * Field-only record; model_url is a byte holding only 0 to 255, while change is a signed int
 * array.
 */
namespace com.game.data
{
    public class SysNpcVo
    {
        public uint unikey;
        public string name;
        public int npcId;
        public uint mapid;
        public int halfImgAtlas;
        public string halfImgSprite;
        public int model;
        public int print;
        /// <summary>
        /// is_job reads false unless assigned.
        /// </summary>
        public bool is_job;
        public byte model_url;
        public int[] change;
        public int towards;
        public string function;
        public int enter_num;
        public int title;
        public string fixspeak;
        public string function_name;
    }
}
