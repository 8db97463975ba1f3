namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能学习的状态
    /// </summary>
    public enum SkillState
    {
        /// <summary>
        /// Learn is 0 and the default; Max is 3.
        /// </summary>
        Learn=0,//学习

        Upgrade=1,//升级

        Change=2,//替换

        Max=3//满级
    }
}
