/*
 * Starting grade per color, ascending 0, 2, 5, 8, 12; the gaps grow from 2 to 4.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 各阶对应的颜色
    /// </summary>
    public enum petQualityColor
    {
        greenBase = 0,
        blueBase = 2,
        purpleBase = 5,
        orangeBase = 8,
        goldBase = 12
      
    }
}
