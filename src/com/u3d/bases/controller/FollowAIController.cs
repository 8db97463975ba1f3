/*
 * A JianShiAiController variant that never uses skills and follows a master. PlayerMgr removes it
 * from following once its follow time ends.
 */
using com.game.module.map;
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display.controler;
using com.game.module.fight.vo;
using com.game.data;
using com.game.Public.Hud;

namespace com.u3d.bases.controller
{
    public class FollowAIController : JianShiAiController
    {
        private ulong _masterId = 0;//跟随的目标，如果主角没有 跟随目标，就跟随主角。

        public FollowAIController() : base()
        {

        }

        public override void Init()
        {
            _canUseSkill = false;
            // followEndTime arrives as a duration and becomes an absolute time here: 30 at time
            // 100 gives 130. A second Init call would push it later again.
            _mePlayerVo.followEndTime += Time.time;

            if (_mePlayerVo.followMasterId == MeVo.instance.Id)
            {
                _masterId = MeVo.instance.Id;
            }
            else
            {
                _masterId = _mePlayerVo.followMasterId;
            }
        }

        public override void UpdateOther()
        {
            if (Time.time >= _mePlayerVo.followEndTime)
            {
                // Checked on every UpdateOther call once the end time has passed.
                PlayerMgr.instance.removeFollow(_mePlayerVo.Id, _masterId);
            }
        }
    }
}
