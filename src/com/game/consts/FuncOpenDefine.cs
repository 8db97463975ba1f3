namespace Com.Game.Consts
{
    /// <summary>Function-open ids; each name ends in its id.</summary>
    public class FuncOpenDefine
    {
        public enum FuncId
        {
            FuMoShi_3040 = 3040,
            XinmaiDuan_3050 = 3050,
            XiLian_3060 = 3060,
            ZhuangBeiChongSheng_3070 = 3070,
            Temper_5030 = 5030,
            Xunshou_7260 = 7260
        }
    }
}
