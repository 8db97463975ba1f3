/*
 * Guard role data whose template row is fetched by guardID and kept until guardID changes.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class GuardVo : BaseRoleVo
    {
        /// <summary>
        /// 守卫模板id
        /// </summary>
        public int guardID;

        private SysGuardVo _sysGuardVo;

        public SysGuardVo SysGuardVo
        {
            get
            {
                if (_sysGuardVo == null || _sysGuardVo.id != guardID)
                {
                    _sysGuardVo = BaseDataMgr.instance.GetDataById<SysGuardVo>((uint) guardID);
                }
                return _sysGuardVo;
            }
            // Assigning replaces the cached row. If the assigned row's id differs from guardID,
            // the next read swaps it out.
            set { _sysGuardVo = value; }
        }

        /// <summary>
        /// 被买方的角色对象
        /// </summary>
        public PlayerDisplay MasterDisplay;
    }
}
