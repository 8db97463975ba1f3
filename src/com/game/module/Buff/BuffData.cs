/*
 * Holds one active buff on a role, built from its server PBuff and the config for its id and
 * level. TriggerEvent runs the buff's periodic effect through BuffEffect at the configured
 * interval.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;

namespace Com.Game.Module.Buff
{
    public class BuffData
    {
        public uint id;
        public byte type;
        public PCustomDataType.PBuff pBuff;
        public float endTime;
        public SysBuffVo buffVo;

		private float lastTriggerTime;
        public BuffData(PCustomDataType.PBuff pBuff)
        {
            this.pBuff = pBuff;
            this.id = pBuff.id;
            this.type = pBuff.type;
            // val is in milliseconds, so 5000 ends five seconds of real time from now.
            this.endTime = UnityEngine.Time.realtimeSinceStartup + (float)pBuff.val / 1000f;
			buffVo = BaseDataMgr.instance.GetSysBuffVo (pBuff.id, pBuff.lvl);
			lastTriggerTime = UnityEngine.Time.realtimeSinceStartup - pBuff.lastEffectTime;
        }

		public void TriggerEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay)
		{
			if (buffVo == null || buffVo.last_interval <= 0) {
				return;
			}
			// The interval is in milliseconds, so 2000 fires at most every two seconds. The timer
			// restarts from now, not from the due time.
			if (UnityEngine.Time.realtimeSinceStartup - lastTriggerTime >= buffVo.last_interval / 1000f) {
				lastTriggerTime = UnityEngine.Time.realtimeSinceStartup;
				Singleton<BuffEffect>.Instance.TriggerEvent(this, roleVo, actionDisplay);
			}
		}
    }
}
