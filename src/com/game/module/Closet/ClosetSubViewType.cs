/*
 * Closet sub-view tabs with implicit values 0 to 2.
 */
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public enum ClosetSubViewType
    {
        /**幻化 */
        huanhua,
        /**强化 */
        qianghua,
        /**炼器 */
        coloration
    }
}
