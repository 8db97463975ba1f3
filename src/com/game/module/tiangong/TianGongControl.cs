/*
 * Client side of message module 50: request methods serialize arguments with Module_50 into a
 * MemoryStream and send them as (50, n), and handlers registered in NetListener decode the
 * replies. A reply either replaces TianGongMode's PTiangong list or patches the pvo of the item
 * found in TianGongView.tiangongItemDic. It then calls updateAllFightPoint, so suit and total
 * fight point are recomputed before events go out. Any id a success reply names must already be a
 * key of that dictionary.
 */
using PCustomDataType;
using System;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using UnityEngine;
using Com.Game.Module.Trump;
using com.game.module.tiangong.view;
using com.game.module.test;
using Com.Game.Module.Waiting;
using System.IO;

namespace com.game.module.tiangong
{
    public class TianGongControl:BaseControl<TianGongControl>
    {
        private TianGongView view = Singleton<TianGongView>.Instance;

        public TianGongControl()
        {
        }


        protected override void NetListener()
        {
            // Each key is bound to the handler for the reply whose number ends in the same digit.
            AppNet.main.addCMD("12801", Fun_50_1);
            AppNet.main.addCMD("12802", Fun_50_2);
            AppNet.main.addCMD("12803", Fun_50_3);
            AppNet.main.addCMD("12804", Fun_50_4);
            AppNet.main.addCMD("12805", Fun_50_5);
        }

        /**
         * 请求天工坊列表信息
         **/
        public void GetTiangongInfoList()
        {
            MemoryStream ms = new MemoryStream();
            Module_50.write_50_1(ms);
            AppNet.gameNet.send(ms, 50, 1);
        }

        private void Fun_50_1(INetData receiveData)
        {
            TiangongInfoMsg_50_1 msg = new TiangongInfoMsg_50_1();
            msg.read(receiveData.GetMemoryStream());

            // Replaces the list rather than merging, so slots missing from the reply are dropped;
            // totals come from the new list before GET_TIANGONG_LIST is broadcast.
            Singleton<TianGongMode>.Instance.tiangongList = msg.info;

            Singleton<TianGongMode>.Instance.updateAllFightPoint();
            Singleton<TianGongMode>.Instance.DataUpdate(TianGongMode.GET_TIANGONG_LIST);
        }

        /**
         * 申请升级天工坊
         **/
        public void TiangongLevelUpReq(Byte id, uint goodsId, uint num)
        {
            MemoryStream ms = new MemoryStream();
            Module_50.write_50_2(ms, id, goodsId, num);
            AppNet.gameNet.send(ms, 50, 2);

            // Stays open until Fun_50_2 closes it, on success or error.
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_50_2(INetData receiveData)
        {
            TiangongLvlUpMsg_50_2 msg = new TiangongLvlUpMsg_50_2();
            msg.read(receiveData.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();

            // A nonzero code leaves the local item untouched and only shows the error.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Looks up the item by the id the server returns. The server's exp, lvl and
                // fightPoint overwrite local values, and update() runs before totals are
                // recomputed. Listeners of TIANGONG_VO_UPDATE therefore get vo after update().
                TianGongItemVO vo = Singleton<TianGongView>.Instance.tiangongItemDic[msg.id].itemVO;
                vo.pvo.exp = msg.exp;
                vo.pvo.lvl = msg.lvl;
                vo.pvo.fightPoint = msg.fightPoint;
                vo.update();

                Singleton<TianGongMode>.Instance.updateAllFightPoint();
                Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, vo);
            }
        }

        /**
         * 申请镶嵌天工坊
         **/
        public void TiangongInlayTrump(Byte id, uint trumpId)
        {
            MemoryStream ms = new MemoryStream();
            Module_50.write_50_3(ms, id, trumpId);
            AppNet.gameNet.send(ms, 50, 3);
        }

        private void Fun_50_3(INetData receiveData)
        {
            TiangongInlayTrumpMsg_50_3 msg = new TiangongInlayTrumpMsg_50_3();
            msg.read(receiveData.GetMemoryStream());

            // Closed here along with the trump selection view, whether or not the request
            // succeeded, even though TiangongInlayTrump does not open it.
            Singleton<WaitingView>.Instance.CloseView();

            Singleton<TianGongSelectTrumpView>.Instance.CloseView();


            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                TianGongItemVO vo = Singleton<TianGongView>.Instance.tiangongItemDic[msg.id].itemVO;
                vo.pvo.trumpId = msg.trumpId;
                vo.pvo.fightPoint = msg.fightPoint;
                vo.update();

                Singleton<TianGongMode>.Instance.updateAllFightPoint();
                Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, vo);
            }
        }

        /**
         * 申请卸下天功
         **/
        public void TiangongRemoveTrump(Byte id)
        {
            MemoryStream ms = new MemoryStream();
            Module_50.write_50_4(ms, id);
            AppNet.gameNet.send(ms, 50, 4);
        }

        private void Fun_50_4(INetData receiveData)
        {
            TiangongRemoveTrumpMsg_50_4 msg = new TiangongRemoveTrumpMsg_50_4();
            msg.read(receiveData.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();

            Singleton<TianGongSelectTrumpView>.Instance.CloseView();


            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                TianGongItemVO vo = Singleton<TianGongView>.Instance.tiangongItemDic[msg.id].itemVO;
                // 0 marks the slot as empty; checkHaveTrump then skips it unless GetTrumpById(0)
                // returns a vo.
                vo.pvo.trumpId = 0;
                vo.pvo.fightPoint = msg.fightPoint;
                vo.update();

                Singleton<TianGongMode>.Instance.updateAllFightPoint();
                Singleton<TianGongMode>.Instance.DataUpdateWithParam(TianGongMode.TIANGONG_VO_UPDATE, vo);
            }
        }

        /**
         * 
         * 50-5 天工坊战斗力更改通知
         * S->C
         * 
         **/
        private void Fun_50_5(INetData receiveData)
        {
            TiangongFightPointUpdateMsg_50_5 msg = new TiangongFightPointUpdateMsg_50_5();
            msg.read(receiveData.GetMemoryStream());

            PTiangong vo = Singleton<TianGongMode>.Instance.getPTiangongVO(msg.id);
            // An unknown id is ignored. Only the stored PTiangong changes and no
            // TIANGONG_VO_UPDATE is raised; the total fight point event fires only if the sum
            // changed.
            if (vo != null)
            {
                vo.fightPoint = msg.fightPoint;

                Singleton<TianGongMode>.Instance.updateAllFightPoint();
            }
        }
    }
}
