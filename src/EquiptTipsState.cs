/// <summary>
/// 装备状态
/// </summary>
public enum EquiptTipsState
{
    /// <summary>
    /// NoBtns is 0, so an unset state shows no buttons.
    /// </summary>
    NoBtns=0,       //没有功能按钮
    BagShow=1,      //背包字样
    BagShowCompare = 2, //背包对比字样
    EquipListShow = 3, //装备列表界面的Tips
    FuncBtns=4,     //功能按钮
}
