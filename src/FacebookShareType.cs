/// <summary>
/// Facebook share triggers: LEVEL_UP is 1, TRUMP is 2.
/// </summary>
public enum FacebookShareType
{
    LEVEL_UP = 1,
    TRUMP = 2,
}
