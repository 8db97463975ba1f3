/*
 * Role data whose template row comes from trumpId through GetSysTrump. It also holds a skill id, a
 * fight value and references to its master's data and display object.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class TrumptVo : BaseRoleVo
    {
        /// <summary>
        /// 魔灵模板id
        /// </summary>
        public uint trumpId;

        private SysTrumpVo _sysTrump;

        public SysTrumpVo SysTrump
        {
            get
            {
                // Loaded on first read and kept even if trumpId changes later.
                if (_sysTrump == null)
                {
                    _sysTrump = BaseDataMgr.instance.GetSysTrump(trumpId);
                }
                return _sysTrump;
            }
        }

        public uint SkillId;

        public uint fight;

        /// <summary>
        /// 主人数据
        /// </summary>
        public PlayerVo MasterVo;

        /// <summary>
        /// 主人的显示层对象
        /// </summary>
        public PlayerDisplay MasterDisplay;
    }
}
