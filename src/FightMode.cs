/// <summary>
/// Fight modes numbered 0 to 5, NORMAL first, SERV_GUILD last.
/// </summary>
public enum FightMode
{
    NORMAL = 0,
    PEACE = 1,
    GUILD = 2,
    ALL = 3,
    SERV = 4,
    SERV_GUILD = 5,
}
