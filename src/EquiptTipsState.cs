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
    /// <summary>
    /// A piece the own pet wears (TrumpEquipView): taken off or melted, as in the equipment list.
    /// </summary>
    CanWear = EquipListShow,
    /// <summary>
    /// A piece another player's pet wears: no buttons.
    /// </summary>
    OtherShow = NoBtns,
}
