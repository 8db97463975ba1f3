namespace com.game.module.GuardSprite
{
    /// <summary>
    /// The values run 0 to 5 in order, so numeric comparisons follow the listed progression.
    /// </summary>
    public enum GuardState 
    {
        None =0,        // 未开启
        No_Active = 1,   // 未激活
        Prev_No_Active =2,   //未激活但可以进给
        Can_Active =3,// 可以激活
        Active =4,       // 已激活
        Equipt=5         //已装备
    }
}
