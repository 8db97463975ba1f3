namespace Com.Game.Consts
{
    /// <summary>Panel ids (UIGuideConst ids); the equip-forge screen is opened for UI_GUIDE_EQUIP.</summary>
    public enum SysModuleFunction
    {
        Alchemy = 2
    }
}
