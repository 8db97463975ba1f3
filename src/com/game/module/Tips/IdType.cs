using UnityEngine;
namespace Com.Game.Module.Tips
{
    /// <summary>
    /// 物品 ID
    /// </summary>
    public enum IdType : byte
    {
        /// <summary>
        /// Byte-backed; GOODSID is 0 and the default.
        /// </summary>
        GOODSID = 0,
        UNIQUEID = 1
    }
}
