/*
 * A plain record with no logic; exp is uint but silver is a signed int.
 */
namespace com.game.data
{
    public class SysEquipTrans
    {
        public uint unikey;
        public uint exp;
        public int silver;
    }
}
