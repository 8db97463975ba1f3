using UnityEngine;
namespace com.game.vo
{
    /// <summary>
    /// Plain data for one effect. eulerAngles and posOffset default to zero, so leaving them unset
    /// means no rotation and no offset.
    /// </summary>
    public class EffectVo
    {
        public string id;
        public string name;
        public string url;
        public float waitTime;
        public Vector3 position;
        /// <summary>
        /// true表示会转向
        /// </summary>
        public bool isChangeDir = false;
        /// <summary>
        /// 方向
        /// </summary>
        public int direction;
        /// <summary>
        /// 速度
        /// </summary>
        public float speed;
        /// <summary>
        /// 目标
        /// </summary>
        public GameObject target;
        /// <summary>
        /// 旋转信息
        /// </summary>
        public Vector3 eulerAngles = Vector3.zero;

        /// <summary>
        /// 特效偏移量
        /// </summary>
        public Vector3 posOffset = Vector3.zero;
    }
}
