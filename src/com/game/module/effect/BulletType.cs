/*
 * Bullet behaviours numbered contiguously from 1 to 16 with no gaps and no 0 member, so
 * default(BulletType) names no bullet kind.
 */
namespace com.game.module.effect
{
    public enum BulletType
    {
        Normal = 1,
        Push = 2,
        Penetration = 3,
        Penetration_OneDamage = 4,
        Auto = 5,
        Auto_Warning = 6,
        Use_Warning = 7,
        Trace = 8,
        SinPath = 9,
        FollowOwner = 10,
		AutoWidth = 11,
		Link = 12,
		Rotation = 13,
		Random_Warning = 14, //随机落点
        Return = 15,
        Ray = 16,// 射线效果
    }
}
