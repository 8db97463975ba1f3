using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The base of the roles' AI: whether it fights by itself (SetAi) or only helps between the
    /// player's inputs (SetHalfAi). A subclass decides what the AI does.
    /// </summary>
    public class AiControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        protected bool IsAi;
        public bool isHalfAi;
        /// <summary>A skill was cast and the role waits before attacking again.</summary>
        protected bool HasUseSkill;
        protected float HasUseSkillTime;
        /// <summary>The role that this AI drives.</summary>
        protected BaseRoleVo BaseRoleVo;

        public virtual void Init()
        {
        }

        public virtual void SetAi(bool value)
        {
            IsAi = value;
        }

        public virtual void SetHalfAi(bool value)
        {
            isHalfAi = value;
        }

        protected virtual bool CheckCanHalfAi()
        {
            return true;
        }

        public virtual void UpdateOther()
        {
        }

        /// <summary>
        /// A change of the role's HP shown over it (a hit, a heal): the role's HP listeners are told
        /// so that its bar follows curHp.
        /// </summary>
        public void AddHudView(bool isCrit, bool isDodge, bool isParry, long value, ulong curHp, Color color, bool isSkill = false, bool isPet = false)
        {
            if (MeController == null || MeController.Me == null)
            {
                return;
            }
            BaseRoleVo vo = MeController.Me.GetVo() as BaseRoleVo;
            if (vo != null)
            {
                vo.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            }
        }
    }
}
