/// <summary>
/// Display kinds from Pet = 1 to FightSprit = 7, each one above the last.
/// </summary>
public enum DisplayCloseType
{
    Pet = 1,
    Mount,
    Fashion,
    Sprite,
    Title,
    Weapon,
    FightSprit
}
