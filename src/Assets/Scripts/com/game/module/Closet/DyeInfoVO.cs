/*
 * Builds a dye record from either wardrobe dye message, turning its remaining seconds into an
 * absolute server-time deadline and looking up the dye source in the wardrobe table.
 */
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Closet
{
    public class DyeInfoVO
    {
        public int overTime;
        public uint id;
        public byte multi;
        public uint dyeSource;
        public DyeInfoVO(Proto.WardrobeDyeInfoMsg_72_11 info)
        {
            this.update(info.id, info.multi, info.restTime);
        }
        public DyeInfoVO(Proto.WardrobeDyeMsg_72_12 info)
        {
            this.update(info.id, info.multi, info.restTime);
        }
        private void update(uint id, byte multi, uint restTime)
        {
            // Deadline is the current server timestamp plus restTime, e.g. 1000 + 60 gives
            // overTime 1060.
            overTime = (int)(global::com.game.module.SystemData.ServerTime.Instance.Timestamp + restTime);
            this.id = id;
            this.multi = multi;
            // The table lookup is skipped for id 0, leaving dyeSource at 0.
            if (id != 0)
                dyeSource = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id).dye_source;
        }
    }
}
