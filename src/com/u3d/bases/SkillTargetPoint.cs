namespace com.u3d.bases
{
    /// <summary>Tiles per world unit, for placing a skill's target on the path grid.</summary>
    public class SkillTargetPoint
    {
        public const float BASE_RATE = 1.6070609f;
    }
}
