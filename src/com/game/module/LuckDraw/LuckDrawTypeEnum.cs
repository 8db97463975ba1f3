using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// Gold draws use 0–2, diamond draws 10–12, and HunXia is 13.
    /// </summary>
    public enum LuckDrawTypeEnum : int
	{
		/**免费金币抽*/
		GoldFree=0,
		/**金币一次*/
		GoldOnce=1,
		/**金币十抽*/
		GoldTen=2,
		/**免费钻石抽 */
		DiamFree=10,
		/**钻石一次 */
		DiamOnce=11,
		/**钻石十抽*/
		DiamTen=12,
        /**魂匣*/
        HunXia = 13
	}
}
