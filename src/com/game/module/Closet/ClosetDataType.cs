/*
 * Closet data filters; all is 0, the default, and the others are 1 to 3.
 */
namespace Com.Game.Module.Closet
{
    public enum ClosetDataType
    {
		god = 1,
		fashion = 2,
		wing = 3,
        /**全部 */
        all = 0
	}
}
