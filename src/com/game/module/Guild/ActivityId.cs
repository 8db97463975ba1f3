namespace Com.Game.Module.Guild
{
    /// <summary>
    ///ACTIVITY_ID	int	此活动在SERVER端标记的ID，服务器将在这个界面输入的操作类型('TYPE')。
    ///	ID_WEEK_BENEFIT	1	周礼
    ///	ID_GIFT_BOX	2	礼盒
    ///	ID_SALARY	3	供奉
    ///	ID_SKILL	4	技能
    ///	ID_DEPOT	5	宝库
    ///	ID_QIFU	6	祈福
    ///	ID_LUCK_DICE	7	掷骰子
    ///	ID_TASK	8	任务
    ///	ID_COPY	9	副本
    ///	ID_BATTLE	10	帮战
    ///	ID_ROBBER	11	劫镖
    ///	ID_STAR_MAZE	12	星辰迷宫
    ///	ID_MTASK	13	主线任务
    ///	ID_ANIMAL 14 升级成兽
    /// </summary>
    public enum ActivityId
    {
        /// <summary>
        /// Only the first member is explicit and the rest count up, so ID_ANIMAL is 14 as listed
        /// above; add new members only at the end.
        /// </summary>
        ID_WEEK_BENEFIT=1,ID_GIFT_BOX,ID_SALARY,ID_SKILL,ID_DEPOT,ID_QIFU,ID_LUCK_DICE,ID_TASK,ID_COPY,ID_BATTLE,ID_ROBBER,ID_STAR_MAZE,ID_MTASK,ID_ANIMAL
    }
}
