/*
 * Action names are lower-case strings, and Move's value is "run", so compare against these
 * constants rather than the member names.
 */
namespace com.u3d.bases
{
    /// <summary>The kinds of ActionVo.ActionType.</summary>
    public class XDefine
    {
        public const string ActionType_Attack = "attack";
        public const string ActionType_Injured = "injured";
        public const string ActionType_Death = "death";
        public const string ActionType_Move = "run";
    }
}
