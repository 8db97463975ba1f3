/*
 * Field-only record; type and subtype are bytes holding 0 to 255.
 */
namespace com.game.data
{
    public class SysTreasurePreview
    {
        public uint unikey;
        public uint id;
        public byte type;
        public byte subtype;
    }
}
