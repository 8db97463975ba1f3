/*
 * Sends contract requests to the server and applies the replies to the shared ContractMode
 * singleton. ReqContractInfo fetches every contract entry, and Func_86_1 rebuilds ContractMode.dic
 * from the reply. ReqContractDo puts an item into one contract level, and Func_86_2 patches the
 * single type/level entry it returns. After either change, the handler marks the red-point cache
 * dirty, forces it to recompute, then raises UPDATE_CONTRACT_INFO so open views redraw.
 * ReqComposite sends a one-key merge list under a waiting view that Func_14_31 closes.
 */
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.Mail;
using com.game.module.test;
using com.game.module.Tips;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using Com.Game.Module.Role;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using com.game.Public;

namespace com.game.module.Contract
{
    /// <summary>
    /// 合约
    /// </summary>
    public class ContractControl : BaseControl<ContractControl>
    {
        #region ignore
        public ContractControl() { }
        #endregion

        #region 注册页面显示
        protected override void NetListener() 
        {
            // Each command string is bound to the handler that parses the matching reply: the full
            // contract list, a single contract update and the one-key merge result.
            AppNet.main.addCMD("22017", Func_86_1);
            AppNet.main.addCMD("22018", Func_86_2);
            AppNet.main.addCMD("3615", Func_14_31);
        }
        #endregion

        /// <summary>
        /// 合约信息
        /// </summary>
        public void ReqContractInfo()
        {
            var dataArr = new System.IO.MemoryStream();
            Module_86.write_86_1(dataArr);
            AppNet.gameNet.send(dataArr, 86, 1);
        }

        private void Func_86_1(INetData data)
        {
            ContractInfoMsg_86_1 msg = new ContractInfoMsg_86_1();
            msg.read(data.GetMemoryStream());

            // The server list replaces the cached state entirely, so clearing first drops levels
            // that are no longer reported. Entries are grouped by type, then keyed by level, and a
            // repeated type/level pair keeps the last one read.
            var dic = Singleton<ContractMode>.Instance.dic;
            dic.Clear();
            foreach (var p in msg.list)
            {
                var type = (ContractType)p.type;
                if (!dic.ContainsKey(type))
                {
                    dic[type] = new Dictionary<int, PContract>();
                }
                dic[type][p.lvl] = p;
            }
            // Marking the cache dirty and then reading ShowTips (ToString only forces the getter
            // to run) reruns CheckRedPoint, which refills redPointDic before views are told to
            // redraw. When function 186 is closed the getter returns early, so redPointDic is left
            // as it was and the flag stays set.
            Singleton<ContractMode>.Instance.IsNeedUpdateTips = true;
            Singleton<ContractMode>.Instance.ShowTips.ToString();//计算红點
            Singleton<ContractMode>.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO, null);
        }


        /// <summary>
        /// 合约投入
        /// </summary>
        public void ReqContractDo(bool useGoods, uint type, uint lvl)
        {
            var dataArr = new System.IO.MemoryStream();
            // type and lvl are narrowed to bytes, so only values 0 to 255 reach the server
            // unchanged.
            Module_86.write_86_2(dataArr, useGoods, (byte)type, (byte)lvl);
            AppNet.gameNet.send(dataArr, 86, 2);
        }

        private void Func_86_2(INetData data)
        {
            ContractDoMsg_86_2 msg = new ContractDoMsg_86_2();
            msg.read(data.GetMemoryStream());

            // On a failure code the cached contracts are untouched and only the error is shown.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            

            var dic = Singleton<ContractMode>.Instance.dic;
            var type = (ContractType)msg.type;
            // A missing or empty level map for the type is replaced with a new one, which is
            // written back into dic below.
            dic.TryGetValue(type, out var lvlDic);
            if(lvlDic==null || lvlDic.Count==0)
            {
                lvlDic = new Dictionary<int, PContract>();
            }
            lvlDic.TryGetValue((int)msg.lvl,out var pContract);
            // An unseen level gets a fresh entry built from the reply; an existing entry keeps its
            // object and only n is overwritten.
            if (pContract == null)
            {
                pContract = new PContract();
                pContract.lvl = msg.lvl;
                pContract.type = msg.type;
                pContract.n = msg.n;
                lvlDic.Add(pContract.lvl, pContract);
            }
            pContract.n = msg.n;
            dic[type] = lvlDic;
            Singleton<ContractMode>.Instance.IsNeedUpdateTips = true;
            Singleton<ContractMode>.Instance.ShowTips.ToString();//计算红點
            Singleton<ContractMode>.Instance.DataUpdateWithParam(ContractMode.UPDATE_CONTRACT_INFO, null);
        }


        /// <summary>
        /// 一键合成
        /// </summary>
        /// <param name="list"></param>
        public void ReqComposite(List<POneKeyGemUpgrade> upgrades)
        {
            // The waiting view stays open until Func_14_31 closes it, whatever the reply code.
            Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            var dataArr = new System.IO.MemoryStream();
            Module_14.write_14_31(dataArr, upgrades);
            AppNet.gameNet.send(dataArr, 14, 31);
        }
        /// <summary>
        /// 一键合成
        /// </summary>
        /// <param name="data"></param>
        private void Func_14_31(INetData data)
        {
            // Closing comes before the code check, so an error reply also releases the waiting
            // view; a success changes no local state here.
            Singleton<global::Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            SmeltOneKeyMergeMsg_14_31 msg = new SmeltOneKeyMergeMsg_14_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
