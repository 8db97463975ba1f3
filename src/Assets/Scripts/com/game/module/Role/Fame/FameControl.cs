/*
 * Routes the server's fame messages: each handler decodes its message from the stream, then
 * updates FameModel or the title of the matching player. A points notice stores the points, raises
 * the value event and recomputes the upgrade tip. An upgrade reply either shows its error code or
 * recomputes the tip and raises the level event. A level notice changes a player's title.
 */
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameControl : BaseControl<FameControl>
    {
        #region 初始化
        protected override void NetListener()
        {
            // Each command string is bound to one handler, and each handler decodes a module 84
            // message. FameModel sends its upgrade request on that same module.
            AppNet.main.addCMD("21505", Fun_84_1);
            AppNet.main.addCMD("21506", Fun_84_2);
            AppNet.main.addCMD("21507", Fun_84_3);
        }
        #endregion

        #region 处理信息

        //通知声望

        public void Fun_84_1(INetData data)
        {
            var _revM = new FamePointMsg_84_1();
            _revM.read(data.GetMemoryStream());

            // The points must be stored before the tip is recomputed, because updateShowTips
            // compares MyPoint with the next level's requirement.
            Singleton<FameModel>.Instance.MyPoint = _revM.point;
            Singleton<FameModel>.Instance.DataUpdate(FameModel.UPDATE_fameValue);
            Singleton<FameModel>.Instance.updateShowTips();
        }

        //声望升级

        public void Fun_84_2(INetData data)
        {
            var _revM = new FameUpgradeMsg_84_2();
            _revM.read(data.GetMemoryStream());


            // A non-zero code means the upgrade failed. Only a zero code refreshes the tip and
            // raises the level event.
            if (_revM.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(_revM.code);
            }
            else
            {

                Singleton<FameModel>.Instance.updateShowTips();

                Singleton<FameModel>.Instance.DataUpdate(FameModel.UPDATE_lvl);
            }
        }

        //等级通知

        public void Fun_84_3(INetData data)
        {
            var _revM = new FameUpdateLvlMsg_84_3();
            _revM.read(data.GetMemoryStream());

            // A level notice can be about another player; getPlayer's result is used only when the
            // player is present.
            if (_revM.id == MeVo.instance.Id)
            {
                MeVo.instance.FameTitleId = _revM.lvl;
                MeVo.instance.UpdateTitleInfo();
            }
            else
            {
                var pVo = PlayerMgr.instance.getPlayer(_revM.id);
                if (pVo != null)
                {
                    pVo.FameTitleId = _revM.lvl;
                    pVo.UpdateTitleInfo();
                }
            }
        }
    }
    #endregion
}
