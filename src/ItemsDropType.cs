/// <summary>
/// The type part of a drop's name "type-itemId-count" (see DropGoodsController): 1 drug, 2 energy,
/// 698 fight power, 700 gold.
/// </summary>
public class ItemsDropType
{
    public const int DRUG = 1;
    public const int ENERGY = 2;
    public const int PROMOTE_POWER = 698;
    public const int SYSTEM_ITEM = 699;
    public const int GOLD = 700;
}
