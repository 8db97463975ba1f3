namespace com.game.consts
{
    /// <summary>Panel ids (UIGuideConst ids).</summary>
    public enum PanelIdEnum
    {
        EquipZhuanZhi = 224
    }

    /// <summary>Names of widgets found by path.</summary>
    public class IdConst
    {
        public const string BTN_CLOSE = "btn_close";
    }
}
