/// <summary>
/// Three parent kinds, Alchemy, Power and Mark, as 0 to 2.
/// </summary>
public enum SimpleEquipParentType
{
    Alchemy = 0,
    Power = 1,
    Mark = 2,
}
