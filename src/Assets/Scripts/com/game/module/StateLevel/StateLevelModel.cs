using com.game.module.test;
using com.game.vo;

namespace Assets.Scripts.com.game.module.StateLevel
{
    /// <summary>
    /// The player's realm level (43_1): its id (a SysLevelVo row) and typeInfo, the progress of
    /// its kinds of tasks (43_2 updates only that); the reward states got by kind (43_3). A new
    /// higher level asks for the level-up screen (needOpenUpView). DevilMeBaseAttrVo is the
    /// player's base attributes in the realm's trial map.
    /// </summary>
    public class StateLevelModel : BaseMode<StateLevelModel>
    {
        public readonly int MSG_GET_LEVEL_INFO = 1;
        public readonly int MSG_GET_REWARD = 2;

        public uint stateLevelId;
        public uint typeInfo;
        public bool needOpenUpView;
        public PlayerVo DevilMeBaseAttrVo;
        /// <summary>The state of the last reward got and its kind.</summary>
        public byte rewardState;
        public byte rewardType;

        public void updateLevelInfo(uint id, uint typeInfo)
        {
            // The first level info is not a rise.
            needOpenUpView = stateLevelId != 0 && id > stateLevelId;
            stateLevelId = id;
            updateLevelInfo(typeInfo);
        }

        public void updateLevelInfo(uint typeInfo)
        {
            this.typeInfo = typeInfo;
            DataUpdate(MSG_GET_LEVEL_INFO);
        }

        public void updateLevelReward(byte state, byte type)
        {
            rewardState = state;
            rewardType = type;
            DataUpdate(MSG_GET_REWARD);
        }
    }
}
