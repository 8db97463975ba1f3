using com.game.module.test;
using com.game.vo;

namespace Assets.Scripts.com.game.module.StateLevel
{
    /// <summary>
    /// The player's realm level (43_1): its id (a SysLevelVo row) and typeInfo, the progress of
    /// its kinds of tasks (a bit a kind done; 43_2 updates only that); the rewards got (43_3). A new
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
        /// <summary>The rewards got (a bit a kind, as typeInfo) and the kind last got.</summary>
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
