/*
 * Base component that caches its character's BaseRoleVo in Start and calls CheckDeath every frame.
 * CheckDeath is an empty virtual hook here. MeController must be assigned before Start runs.
 */
using UnityEngine;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.effect;
using com.u3d.bases.display.controler;
using com.u3d.bases.loader;
using com.game.module.map;
using com.game.vo;
using com.game.manager;

namespace com.u3d.bases.controller
{
    public class DeathController : MonoBehaviour
    {
        public ActionControler MeController;
        protected BaseRoleVo MeBaseRoleVo;
        public DeathController()
            : base()
        { }

        void Start()
        {
            // Uses 'as', so the field is null when the display's data is not a BaseRoleVo.
            MeBaseRoleVo = MeController.Me.GetVo() as BaseRoleVo;
        }

        void Update()
        {
            CheckDeath();
        }

        protected virtual void CheckDeath()
        {
        }

    }
}
