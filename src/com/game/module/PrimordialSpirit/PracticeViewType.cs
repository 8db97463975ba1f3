/*
 * Practice view pages; values are 0, 1, 3 and 4, so no member has value 2.
 */
namespace com.game.module.PrimordialSpirit
{
	public enum PracticeViewType
    {
        PrimordialSpirit = 0,
        Medicine = 1,
        Power = 3,
        Contract = 4,
	}
}
