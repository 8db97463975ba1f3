using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using PCustomDataType;

namespace com.game.module.tiangong
{
    /// <summary>
    /// One slot of the workshop: the player's record of it (pvo) and what follows from it, the
    /// slot's config row, the growth rows of its level and the next (null at the last level), and
    /// the pet placed in it. Setting pvo, or update() after its fields change, refreshes them.
    /// </summary>
    public class TianGongItemVO
    {
        private PTiangong _pvo;

        public SysTianGongVo tiangongVO;
        public SysTianGongGrowUpVo growUpVO;
        public SysTianGongGrowUpVo nextGrowUpVO;
        public TrumpVo trumpVO;

        public PTiangong pvo
        {
            get { return _pvo; }
            set
            {
                _pvo = value;
                update();
            }
        }

        /// <summary>The slot opens at its config level.</summary>
        public bool isLock
        {
            get { return MeVo.instance.Level < tiangongVO.lvl; }
        }

        public void update()
        {
            tiangongVO = BaseDataMgr.instance.GetDataById<SysTianGongVo>((uint)_pvo.id);
            growUpVO = BaseDataMgr.instance.GetDataById<SysTianGongGrowUpVo>((uint)_pvo.lvl);
            nextGrowUpVO = BaseDataMgr.instance.GetDataById<SysTianGongGrowUpVo>((uint)_pvo.lvl + 1);
            trumpVO = _pvo.trumpId == 0 ? null : Singleton<TrumpMode>.Instance.GetTrumpById(_pvo.trumpId);
        }
    }
}
