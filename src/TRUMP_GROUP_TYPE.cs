/// <summary>
/// 五灵珠组队保存类型
/// </summary>
public  enum TRUMP_GROUP_TYPE
{
    /// <summary>
    /// Temp is 0 and the default; no member uses 8.
    /// </summary>
    Temp = 0,
    NORMAL = 1, //普通
    FENG_YUN_BANG = 2, //风云榜	
    DOU_ZHAN_FA_CHANG = 3, //斗战法场
    DianFengDuiJue = 4,//巅峰对决
    ZiFuDefense = 5,//斗士防守
    ZiFuAttack = 6,//斗士进攻
    JobDuel = 7,  //作业切磋
    trumpFight = 9,//五灵之战
    NONE = 8, // no formation; skipped where formations are searched
}
