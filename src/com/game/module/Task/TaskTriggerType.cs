using com.game.module.Guide;

namespace com.game.module.Task
{
    /// <summary>The guide rows (SysGuideVo) that main-screen buttons wait for before they show.</summary>
    public enum TaskTriggerType
    {
        /// <summary>The treasure pavilion's button opens the luck draw, so it waits for that guide.</summary>
        OpenShare = GuideType.GuideLuckDraw
    }
}
