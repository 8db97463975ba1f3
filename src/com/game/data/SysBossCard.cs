/*
 * Data row for one boss card, with fields only; att is a three-level jagged array, so each inner
 * array may have its own length.
 */
namespace com.game.data
{
    public class SysBossCard
    {
        public uint unikey;
        //ID
        public uint id;
        //类型
        public uint type;
        //名称
        public string name;
        //图标
        public uint icon;
        //碎片颜色(1绿色,2蓝色,3紫色,4橙色,5金色)
        public uint color;
        //碎片数量
        public uint fragment;
        //需要碎片数量
        public uint[] number;
        //属性[唯一ID][碎片数量]
        public uint[][][] att;
    }
}
