using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Arena data. No arena reply exists in Proto, so only what other modules set or read is kept.
    /// </summary>
    public class ArenaMode : BaseMode<ArenaMode>
    {
        public readonly int UPDATE_RED_POINT = 1;

        /// <summary>Starting attributes of the opponent in the arena map (60001).</summary>
        public PlayerVo baseVsPlayerAttr { get; set; }

        /// <summary>A challenger without a name gets a random name of its sex, picked by its id.</summary>
        public static string GetChallengerName(int sex, ulong id, string name)
        {
            return string.IsNullOrEmpty(name) ? Singleton<RoleRandomNameMode>.Instance.getRandomName(sex, id) : name;
        }
    }
}
