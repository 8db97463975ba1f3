namespace Assets.Scripts.com.game.module.Identify
{
    /// <summary>The identify screen's tabs' function ids (UIGuideConst ids where it has them).</summary>
    public enum ActionOpenConst : uint
    {
        JINGZHU = 176,
        EQUIP_ZHUANXI = 187,
        EQUIPLEVEL = 224,
        HOLY_APPRAISE = 272
    }
}
