/*
 * Growth and cost formulas: exponential growth from a base, and a linear cultivation formula built
 * on f(lv) = lv + 4.
 */
using System;

public class FormulaUtils
{
    /// <summary>
    /// The double third argument picks this overload over the int one.
    /// </summary>
    public static int strength(int @base, int level, double ratio)
    {
        return (int)Math.Floor(@base * Math.Pow(ratio, level));
    }

    public static int xianshu(int baseCost, int level, double ratio)
    {
        return (int)Math.Floor(baseCost * Math.Pow(ratio, level));
    }

    static int f(int lv) {
        int a = 1;
        int b = 4;
        return lv * a + b;
    }

    //强化培养系统公式计算： 等级  * 系数 * 培养等级 * 万分比
    //培养这块公式很懒，因为N多表都要配，特意和策划确定了。
    ///策划说：这个公式算出来的数值对部分属性不合理，让开发进行处理。
    //例如策划配出来的第一条数值：1000  99%。根据这个公式，1000 * 99.99% * 等级 会导致总的伤害翻倍，显得很略蛋疼。
    //所以这个函数中没有采用老的公式，而是在这个公式的基础上，进行修改
    //目前这个强化培养表适用所有的基础属性
    public static int strength(int baseValue, int lv, int ratio)
    {
        float baseF = 0.01f;
        // The product is integer, then scaled by 0.01, e.g. base 100, lv 2, ratio 50: f = 6, 6 ×
        // 50 × 2 = 600, × 0.01 = 6, result 106.
        return (int)System.Math.Floor(baseValue + f(lv) * ratio * lv * baseF);
    }

    public static int stregthCost(int baseCost, int lv)
    {
        // E.g. baseCost 10 at lv 2 costs 10 × 6 = 60.
        return baseCost * f(lv);
    }
}
