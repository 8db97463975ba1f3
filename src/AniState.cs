/// <summary>Animation states of a display's ActionMgr.State that the views test.</summary>
public class AniState
{
    public const int Die = ActionState.DEATH;
}
