/*
 * Field-only record; activation is jagged, so its rows may differ in length or be null.
 */
namespace com.game.data
{
    public class SysMedicineVo
    {
        public uint unikey;
        public string name;
        public int icon;
        public int silver;
        public int need_lvl;
        public uint[][] activation;
    }
}
