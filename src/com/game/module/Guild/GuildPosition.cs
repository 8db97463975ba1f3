/*
 * Guild ranks from President = 1 down to Trainee = 5, so a lower number is a higher rank.
 */
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public enum GuildPosition
    {
        /**族长 */
        President = 1,
        /**副族长 */
        VicePresident = 2,
        /**精英 */
        EliteMember = 3,
        /**成员 */
        NormalMember = 4,
        /**见习成员 */
        Trainee = 5
    }
}
