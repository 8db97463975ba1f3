/*
 * Keeps a guard about dis units from its master, running at most once every 0.01 s. actionMgr is
 * set to state 0 when the guard is already close and to 1 while it moves. Each step faces the
 * guard toward a point on the line from the master through the guard. It then closes the fraction
 * moveLerp × deltaTime of the gap to that point, so movement slows as it nears.
 */
using UnityEngine;
using com.u3d.bases.display.controler;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.module.fight.arpg;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
namespace com.u3d.bases.controller
{
    public class GuardBaseController : MonoBehaviour
    {
        public GuardVo guardVo;
        public BaseControler baseControler;
        public ActionMgr actionMgr;
        private readonly float PI2 = Mathf.PI * 2;

        public float dis=1.0f;     //距离 --- 必须要开大于目标距离

        private Vector3 targetPos = new Vector3();
        private Vector3 lastMasterPos = new Vector3();
        public float moveLerp = 2.8f;
        private float radian;
        private float timeInterval;

        private void Update()
        {
            timeInterval += Time.deltaTime;
            if (timeInterval < 0.01f)
            {
                return;
            }
            // The Lerp below uses the current frame's deltaTime, not the accumulated interval.
            timeInterval = 0;

            if (baseControler == null || baseControler.Me == null || baseControler.Me.GoBase == null)
            {
                return;
            }
			if (guardVo != null && guardVo.MasterDisplay != null && guardVo.MasterDisplay.GoBase != null && guardVo.MasterDisplay.GoCloth != null)
            {
                Vector3 mPos = guardVo.MasterDisplay.GoBase.transform.position;//主目标Me，角色
                Vector3 myCenterPos = baseControler.Me.GoBase.transform.position;
                float h=0;
                // Within dis + 0.1 (1.1 by default) the guard stands still in state 0.
                if (Vector3.Distance(mPos, myCenterPos) <= dis+0.1f)
                {
                    actionMgr.SetState(0);
                    return;
                }
                if (guardVo.SysGuardVo != null)
                {
                    h = guardVo.SysGuardVo.height / 1000.0f;
                }
                
                // The target lies on the ray from the master through the guard, at dis from the
                // master: master at the origin, guard at (3, 0, 0) and dis 1 give (1, 0, 0).
                Vector3 endp = mPos + (myCenterPos - mPos).normalized * dis;

                baseControler.Me.Controller.transform.LookAt(endp);
                // With moveLerp 2.8 and a 1/60 s frame, each step covers about 4.7% of the
                // remaining gap.
                baseControler.Me.GoBase.transform.position = Vector3.Lerp(myCenterPos, endp, moveLerp * Time.deltaTime);
                actionMgr.SetState(1);
            }
        }
    }
}
