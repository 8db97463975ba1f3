/*
 * Flower log kinds stored as byte values 1 to 4.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    public enum LogType : byte
    {
        flower9 = 1,//第一幅图
        flower99 = 2,
        flower999=3,
        giveFlower=4
    }
}
