/*
 * Keeps the latest soul-boss info reply and passes the info, fight and help requests on to
 * SoulBossControl; storing new info raises update code 0.
 */
using com.game.manager;
using com.game.module.test;
using Proto;

namespace com.game.module.SoulBoss
{
    public class SoulBossMode : BaseMode<SoulBossMode>
    {
        public SoulBossInfoMsg_99_1 BossInfo;

        /*******************     挑战魂界boss返回  ******************/
        public void UpdateBossInfo(SoulBossInfoMsg_99_1 info)
        {
            this.BossInfo = info;
            DataUpdate(0);
        }

        /// <summary>
        /// 查看武魂界boss信息
        /// </summary>
        public void SoulBossInfo()
        {
            // Sending the request is all this does; BossInfo changes only when the reply arrives.
            Singleton<SoulBossControl>.Instance.ReqInfo();
        }

        /// <summary>
        /// 发起挑战
        /// </summary>
        public void SoulBossFight()
        {
            Singleton<SoulBossControl>.Instance.ReqFight();
        }

        /// <summary>
        /// 玩家求助
        /// </summary>
        public void SoulBossHelp(ulong rosid)
        {
            Singleton<SoulBossControl>.Instance.ReqHelp(rosid);
        }
    }
}
