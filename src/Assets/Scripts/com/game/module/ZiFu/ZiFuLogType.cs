using UnityEngine;
namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// 结果类型
    /// </summary>
    public enum ZiFuLogType:byte
    {
        /// <summary>
        /// Byte-backed; defense is 1 and attack is 2.
        /// </summary>
        defense = 1,//防守
        attack = 2,//进攻

    }
}
