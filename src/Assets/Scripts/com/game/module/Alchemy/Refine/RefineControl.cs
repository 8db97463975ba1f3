/*
 * Sends refine-module requests to the server and handles the three matching replies: refine
 * result, crit-rate list and one-click extraction level. Each reply closes the waiting view,
 * parses its message and, on code 0, updates RefineMode and raises RefineUpdate so views can
 * redraw. A nonzero code instead stops auto-refine on RefineView. Each listener key equals 14 ×
 * 256 plus the sub-command its request sends, e.g. 3587 = 3584 + 3.
 */
using System.IO;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game;
using com.game.module.effect;
using UnityEngine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.net.interfaces;
using com.net;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineControl : BaseControl<RefineControl>
    {
        /// <summary>
        /// Screen offset passed to the success effect when a refine reply reports state 1.
        /// </summary>
        Vector3 vec = new Vector3(0, 0.3f, 0);
        public RefineControl()
        {
        }
        /*<summary>
        网络监听
        <summary> */
        protected override void NetListener()
        {
            //提炼
            AppNet.main.addCMD("3587", FUN_14_3);
            //暴击率列表
            AppNet.main.addCMD("3619", FUN_14_35);
            //提炼等级
            AppNet.main.addCMD("3630", FUN_14_46);
        }
        /// <summary>
        /// Reply to Request14_46; the waiting view opened for that request is closed first so it
        /// cannot stay up on either outcome.
        /// </summary>
        private void FUN_14_46(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            SmeltRefineExtractMsg_14_46 msg = new SmeltRefineExtractMsg_14_46();
            msg.read(data.GetMemoryStream());

            if(msg.code != 0)
            {
                // A nonzero code only stops auto-refine and returns before RefineUpdate is raised;
                // unlike the refine reply, no error text is shown here.
                Singleton<RefineView>.Instance.StopAutoRefine();
                return;
            }else
            {
                PGoods pGoods = GoodsConst.GetEquipByPos(msg.pos);
                if (pGoods != null)
                {
                    // Shows the level-up message only when the level in the reply is higher than
                    // the one ExtractView holds, e.g. view level 3, reply 4 shows it; reply 3 does
                    // not.
                    if (Singleton<ExtractView>.Instance.curEquipLv < msg.lvl)
                    {
                        MessageManager.Show(LanguageManager.GetWord("RefineControl_200"), MessageManager.ShowType.NORMAL);
                    }
                }
                
            }
            Singleton<RefineMode>.Instance.DataUpdate(RefineMode.RefineUpdate);
        }
        /*
        <summary>
        获取暴击率列表
        <summary>
        */
        public void GetAddRateList()
        {
            // The crit-rate list request has no body, so an empty stream is sent.
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 14, 35);
        }
        /*
        <summary>
        暴击率列表返回
        <summary>
        */
        private void FUN_14_35(INetData receiveData)
        {
            var msg = new SmeltRefineAddRateMsg_14_35();
            msg.read(receiveData.GetMemoryStream());
            // Replaces the cached list as a whole; RefineMode raises its own add-rate event.
            Singleton<RefineMode>.Instance.UpdateAddRateList(msg.list);
        }
        /*<summary>
        请求提炼 14-3
        </summary> */ 
        private void FUN_14_3(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            SmeltRefineMsg_14_3 msg = new SmeltRefineMsg_14_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // State 1 plays the success effect; any other state with code 0 shows the
                // RefineControl_100 text.
                switch (msg.state)
                {
                    default:
                        {
                            MessageManager.Show(LanguageManager.GetWord("RefineControl_100"), MessageManager.ShowType.FAST);
                            break;
                        }
                    case 1:
                        {
                            EffectMgr.Instance.CreateUIEffect("30002", vec);
                            break;
                        }
                }
                // Upserts the returned rate for this equipment slot in the cached list, e.g. list
                // {2:5} with pos 3 and addRate 10 becomes {2:5, 3:10}. If the list has not been
                // fetched yet (null), nothing is cached.
                if (Singleton<RefineMode>.Instance.ListAddRate != null)
                {
                    PKeyValue keyValue = Singleton<RefineMode>.Instance.ListAddRate.Find(o =>
                        {
                            return o.key == msg.pos;
                        });
                    if (keyValue == null)
                    {
                        keyValue = new PKeyValue();
                        keyValue.key = msg.pos;
                        Singleton<RefineMode>.Instance.ListAddRate.Add(keyValue);
                    }
                    keyValue.val = msg.addRate;
                }

                Singleton<RefineMode>.Instance.DataUpdate(RefineMode.RefineUpdate);
            }else           
            {
                // On failure auto-refine stops before the error is shown, and no RefineUpdate is
                // raised.
                Singleton<RefineView>.Instance.StopAutoRefine();
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /*<summary>
        请求提炼
        <summary>*/
        public void Request14_3(byte pos,bool autoBuy,bool isUseMyjz)
        {
            // Refines the equipment slot pos; the autoBuy and isUseMyjz flags travel in the
            // message and the reply is handled by FUN_14_3.
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_3(stream, pos, autoBuy, isUseMyjz);
            AppNet.gameNet.send(stream, 14, 3);
        }
        /*<summary>
        请求一键提升 14-46
        <summary>*/
        public void Request14_46(byte pos, List<PKeyValue> goodsList)
        {
            // goodsList is serialized with the slot; the reply is handled by FUN_14_46.
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_46(stream, pos, goodsList);
            AppNet.gameNet.send(stream, 14, 46);
        }
    }
}
