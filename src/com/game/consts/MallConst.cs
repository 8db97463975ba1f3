using com.game.data;
using com.game.manager;

namespace com.game.consts
{
    public class MallConst
    {
        /// <summary>The id (unikey) of the mall entry that sells goodsId; 0 when no entry sells it.</summary>
        public static uint GetMallId(uint goodsId)
        {
            foreach (object row in BaseDataMgr.instance.GetDicByType<SysVipMallVo>().Values)
            {
                SysVipMallVo vo = (SysVipMallVo)row;
                if (vo.id == goodsId)
                {
                    return vo.unikey;
                }
            }
            return 0;
        }
    }
}
