/*
 * Field-only record; attr and unlock_attr are jagged, so each row may hold a different count.
 */
namespace com.game.data
{
    public class SysMagicLoopListVo
    {
        public uint unikey;
        public uint id;
        public string patern;
        public string name;
        public uint[] unlock;
        public uint[][] attr;
        public uint[] cost;
        public uint[][] unlock_attr;
    }
}
