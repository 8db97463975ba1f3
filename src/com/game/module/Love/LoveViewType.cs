/*
 * Love view pages numbered 0 to 6, with None as value 0 and the default.
 */
namespace com.game.module.Love
{
	public enum LoveViewType
	{
        None = 0,
        PersonalZone = 1,
        LoveTask = 2,
        PersonalZoneRecord = 3,
        Marry = 4,
        IntimateReward = 5,
        Skill = 6,
    }
}
