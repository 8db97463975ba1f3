/*
 * Sends equipment identify requests for module 14 and handles the server's replies, with a
 * parallel holy set that mirrors the regular one. Each public method writes its fields into a
 * fresh MemoryStream through Module_14 and sends it with module 14 and a sub-command. NetListener
 * registers one handler per reply. Each handler closes the waiting view, reads the reply message
 * from the stream, and on code 0 pushes the result into the IdentifyMode singleton; any other code
 * shows the error. IdentifyMode is told which set a result belongs to by its last flag: false for
 * regular, true for holy.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.module.effect;
using com.game.module.test;
using com.net.debug;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyControl : BaseControl<IdentifyControl>
    {
        public IdentifyControl()
        {
        }

        protected override void NetListener()
        {
            // Each command string is paired with the request whose message it reads: "3604" reads
            // the 14_20 reply, "3617" the 14_33 reply, and so on; numerically 14 × 256 + 20 =
            // 3604.
            AppNet.main.addCMD("3604", OnIdentify);
            AppNet.main.addCMD("3617", OnAppraiseInfo);
            AppNet.main.addCMD("3618", OnAppraiseSave);
            AppNet.main.addCMD("3644", OnHolyIdentify);
            AppNet.main.addCMD("3645", OnHolyAppraiseInfo);
            AppNet.main.addCMD("3646", OnHolyAppraiseSave);
        }

        #region 鉴定

        private void OnIdentify(INetData data)
        {
            // The waiting view is closed before the code is checked, so it closes on failure
            // replies too.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltAppraiseMsg_14_20 msg = new SmeltAppraiseMsg_14_20();
            msg.read(data.GetMemoryStream());

            // Code 0 is success; any other code raises DataUpdate(27) and is shown through
            // ErrorCodeManager.
            if (msg.code == 0)
            {
                // In the first view type only the effect plays, and the mode updates in the
                // effect's callback. In any other type the attributes are stored at once.
                if (Singleton<IdentifyView>.Instance.identifyViewType == IdentifyView.IdentifyViewType.first)
                {
                    EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, delegate ()
                    {
                        // The lambda captures msg, so equipId is read only when the effect
                        // finishes.
                        Singleton<IdentifyMode>.Instance.onIdentify(msg.equipId);
                    }, true);
                }
                else
                {
                    // Wraps the reply into a one-element list shaped like the list the 14_33 info
                    // reply carries, so UpdateAppraiseInfo takes both the same way. Attribute
                    // arrays whose list is null or empty are dropped; if all are empty, the entry
                    // still goes through with an empty attr list.
                    List<PEquipAppraiseList> attrs = new List<PEquipAppraiseList>();
                    PEquipAppraiseList attr = new PEquipAppraiseList();
                    List<PEquipAppraiseArray> appraiseAttr = new List<PEquipAppraiseArray>();
                    foreach (var item in msg.appraiseAttr)
                    {
                        if (item.list != null && item.list.Count > 0)
                        {
                            appraiseAttr.Add(item);
                        }
                    }
                    attr.id = msg.equipId;
                    attr.attr = appraiseAttr;
                    attrs.Add(attr);
                    // isClear is passed through from the reply, whereas the info handler always
                    // passes true.
                    Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(attrs, msg.isClear, false);
                    // 26 follows a successful store and 27 a failure, in the holy handler as well.
                    Singleton<IdentifyMode>.Instance.DataUpdate(26);
                }
                // Sent on every successful regular identify, whichever view type is showing; the
                // holy handler sends no step.
                StatisLog.SendNewbieStep(10400);
            }
            else
            {
                Singleton<IdentifyMode>.Instance.DataUpdate(27);

                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region 鉴定增强随机信息
        private void OnAppraiseInfo(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltAppraiseInfoMsg_14_33 msg = new SmeltAppraiseInfoMsg_14_33();
            msg.read(data.GetMemoryStream());

            // The whole list from the reply is stored as received, always with isClear true and no
            // code check.
            Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(msg.list, true, false);
        }

        private void OnAppraiseSave(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltAppraiseSaveMsg_14_34 msg = new SmeltAppraiseSaveMsg_14_34();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // Only the id from the reply is forwarded; the saved slot index isn't echoed here.
                Singleton<IdentifyMode>.Instance.UpdateAppraiseSave(msg.id, false);
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion


        /// <summary>
        /// num and color are cast to byte, so values above 255 wrap, for example 300 becomes 44.
        /// Module_14 takes isClear before num and color, unlike this parameter order.
        /// </summary>
        public void Identify(byte repos, uint equipId, bool isAutoBuy, bool isMulti, int num = 0, int color = 0, bool isClear = true)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_20(ms, repos, equipId, isAutoBuy, isClear, (byte)num, (byte)color, isMulti);
            AppNet.gameNet.send(ms, 14, 20);
        }

        /// <summary>
        /// Same request as the raw overload, with the repository worked out from the goods by
        /// GoodsConst.GetGoodsRepos.
        /// </summary>
        public void Identify(PGoods goods, bool isAutoBuy, bool isMulti, int num = 0, int color = 0, bool isClear = true)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_20(ms, GoodsConst.GetGoodsRepos(goods), goods.id, isAutoBuy, isClear, (byte)num, (byte)color, isMulti);
            AppNet.gameNet.send(ms, 14, 20);
        }

        /// <summary>
        /// Carries no fields of its own; the reply arrives in OnAppraiseInfo.
        /// </summary>
        public void AppraiseInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_33(ms);
            AppNet.gameNet.send(ms, 14, 33);
        }

        /// <summary>
        /// index defaults to 1 when no slot is given.
        /// </summary>
        public void AppraiseSave(byte repos, uint equipId, byte index = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_34(ms, repos, equipId, index);
            AppNet.gameNet.send(ms, 14, 34);
        }

        public void AppraiseSave(PGoods equip, byte index = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_34(ms, GoodsConst.GetGoodsRepos(equip), equip.id, index);
            AppNet.gameNet.send(ms, 14, 34);
        }

        #region 神器鉴定

        private void OnHolyIdentify(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltHolyAppraiseMsg_14_60 msg = new SmeltHolyAppraiseMsg_14_60();
            msg.read(data.GetMemoryStream());

            // Unlike the regular identify, there is no first-view-type branch: attributes are
            // always stored at once and no effect plays.
            if (msg.code == 0)
            {
                List<PEquipAppraiseList> attrs = new List<PEquipAppraiseList>();
                PEquipAppraiseList attr = new PEquipAppraiseList();
                List<PEquipAppraiseArray> appraiseAttr = new List<PEquipAppraiseArray>();
                foreach (var item in msg.holyAppraiseAttr)
                {
                    if (item.list != null && item.list.Count > 0)
                    {
                        appraiseAttr.Add(item);
                    }
                }
                attr.id = msg.equipId;
                attr.attr = appraiseAttr;
                attrs.Add(attr);
                Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(attrs, msg.isClear, true);
                Singleton<IdentifyMode>.Instance.DataUpdate(26);
            }
            else
            {
                Singleton<IdentifyMode>.Instance.DataUpdate(27);

                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region 神器鉴定增强随机信息
        private void OnHolyAppraiseInfo(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltHolyAppraiseInfoMsg_14_61 msg = new SmeltHolyAppraiseInfoMsg_14_61();
            msg.read(data.GetMemoryStream());

            // Same as OnAppraiseInfo but flagged true so IdentifyMode keeps it with the holy data.
            Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(msg.list, true, true);
        }

        private void OnHolyAppraiseSave(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            SmeltHolyAppraiseSaveMsg_14_62 msg = new SmeltHolyAppraiseSaveMsg_14_62();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<IdentifyMode>.Instance.UpdateAppraiseSave(msg.id, true);
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion


        /// <summary>
        /// There is no isMulti parameter; the last Module_14 argument is fixed at false here, while
        /// the PGoods overload passes true.
        /// </summary>
        public void IdentifyHoly(byte repos, uint equipId, bool isAutoBuy, int num = 0, int color = 0, bool isClear = true)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_60(ms, repos, equipId, isAutoBuy, isClear, (byte)num, (byte)color, false);
            AppNet.gameNet.send(ms, 14, 60);
        }

        public void IdentifyHoly(PGoods goods, bool isAutoBuy, int num = 0, int color = 0, bool isClear = true)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_60(ms, GoodsConst.GetGoodsRepos(goods), goods.id, isAutoBuy, isClear, (byte)num, (byte)color, true);
            AppNet.gameNet.send(ms, 14, 60);
        }

        public void HolyAppraiseInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_61(ms);
            AppNet.gameNet.send(ms, 14, 61);
        }

        /// <summary>
        /// Mirrors AppraiseSave with sub-command 62; the reply goes to OnHolyAppraiseSave.
        /// </summary>
        public void HolyAppraiseSave(byte repos, uint equipId, byte index = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_62(ms, repos, equipId, index);
            AppNet.gameNet.send(ms, 14, 62);
        }

        public void HolyAppraiseSave(PGoods equip, byte index = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_62(ms, GoodsConst.GetGoodsRepos(equip), equip.id, index);
            AppNet.gameNet.send(ms, 14, 62);
        }
    }
}
