using com.u3d.bases.consts;
using UnityEngine;

namespace com.u3d.bases.consts
{
    /// <summary>
    /// Tuning values. Stiff times are in milliseconds but STIFF_PROTECT_TIME is in seconds.
    /// CheckHurtStiff divides HIT_CLIP_FRAME_TIME by the stiff time to get the animation speed.
    /// </summary>
    public class Global
    {
        /**玩家角色默认重量**/
        public const float HERO_WEIGHT = 1;
        /**主角移动速度 **/
        public const int ROLE_RUN_SPEED = 3888;
        /**主角默认僵直血量*/
        public const int ROLE_STIFF_OPP = 6000;
        /**主角的僵直时间*/
        public const uint ROLE_STIFF_TIME = 800;
        /**最大僵直血量*/
        public const int MAX_STIFF_OPP = 10000;
        /**僵直加血量*/
        public const int ADD_STIFF_OPP = 1000;
        /**正常攻击，默认400毫秒是打击时间，也就是打击的出现帧**/
        public const float HIT_CLIP_FRAME_TIME = 400;
        /**进入僵直后的保护时间，在这个时间内不会改变僵直状态**/
        public const float STIFF_PROTECT_TIME = 0.5f;
        /**主角动作播放的速度**/
        public const float ROLE_PLAY_SPEED = 1;
        /**怪物动作播放的速度**/
        public const float MONSTER_PLAY_SPEED = 1;

        /**地图Y坐标最小值**/
        public static float MIN_Y = 0.2f;
        /**地图Y坐标最大值**/
        public static float MAX_Y = 2.0f;

        /// <summary>
        /// 文本默认字体大小
        /// </summary>
        public const int DEFAULT_FONT_SIZE = 25;

        /// <summary>Head text start height, as a ratio of the collider height (yRatio of ShowHeadInfoByTarget).</summary>
        public const float FlyHeight = 1;
    }
}
