namespace com.game.module.Alchemy
{
    public class MedicineItemInfo
    {
        //道具名称+经验
        public uint goodsId;  // 道具id
        /// <summary>
        /// Experience is kept as text, not a number.
        /// </summary>
        public string exp;    // 经验值
        public string name;	  // 道具名难
        public int count;     // 道具数量

    }
}
