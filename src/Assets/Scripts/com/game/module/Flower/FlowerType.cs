using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    public enum FlowerType : byte
    {
        /// <summary>
        /// Byte-backed, with values 1 to 3 and no zero.
        /// </summary>
        one =1,//第一幅图
        two = 2,
        three=3,
        four = 4 // the log tab of every other type
    }
}
