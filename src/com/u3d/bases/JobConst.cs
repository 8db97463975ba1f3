/*
 * Jobs start at 1, so a job of 0 matches no member.
 */
namespace com.u3d.bases
{
    /// <summary>The jobs (DisplayVo.job).</summary>
    public enum JobConst
    {
        swordman = 1,
        hunter = 2,
        magic = 3
    }
}
