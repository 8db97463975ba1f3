/*
 * Handles equipment rebirth on the client. RebornControl sends the 14/19 request with two
 * equipment ids, a count and two attribute choices. Its registered reply handler either shows the
 * error code or passes the equipment id to RebornMode, which raises UPDATE_REBORN to listeners.
 * RebornMode also predicts results locally from the SysEquipTrans table, whose entry count gives
 * REBORN_MAXLVL. Its helpers return deep copies at the predicted, next or top level, or list the
 * nonzero levels of an equipment set.
 */
using Assets.Scripts.com.game.module.Role.Equip;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.battle;
using com.game.module.Guide;
using com.game.module.Mail;
using com.game.module.Mount;
using com.game.module.Role.Equip;
using com.game.module.Tips;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.start;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;


using Com.Game.Module.Waiting;

namespace game.module.Alchemy.Reborn
{
    class RebornControl : BaseControl<RebornControl>
    {
        public RebornControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("3603", new NetMsgCallback(Fun_14_19));
        }
        public void Fun_14_19(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltTransMsg_14_19 Msg_14_19 = new SmeltTransMsg_14_19();
            Msg_14_19.read(receiveData.GetMemoryStream());
            // A nonzero code shows the error and skips the mode update.
            if (Msg_14_19.code != 0) { ErrorCodeManager.ShowError(Msg_14_19.code); return; }
            Singleton<RebornMode>.Instance.OnReborn(Msg_14_19.equipId);
        }

        public void Reborn(uint equipId1, uint equipId2, byte attr_equip, byte attr_equip_holy, uint num)
        {  
            MemoryStream stream = new MemoryStream();
            // The write order differs from the parameter order: the count comes before the two
            // attribute bytes.
            Module_14.write_14_19(stream, equipId1, equipId2, num, attr_equip, attr_equip_holy); 
            AppNet.gameNet.send(stream, 14, 19);
        }

    }

    class RebornMode : BaseMode<RebornMode>
    {
        public new const byte UPDATE_REBORN = 111;  //洗炼Code
        /// <summary>
        /// Read once when the mode is built, so levels run from 0 to REBORN_MAXLVL - 1.
        /// </summary>
        public readonly int REBORN_MAXLVL = BaseDataMgr.instance.GetDataListByType<SysEquipTrans>().Count;

        public RebornMode()
        {
        }
        
        /// <summary>
        /// Works on copies only. When g2 is worn and g1 is not, the prediction uses g2 carrying
        /// g1's appraisal attributes. The total exp(g1) + exp(g2) * n - 1 is walked up the table
        /// from the current level; the first level whose exp exceeds it gives level i - 1, with the
        /// remainder as transExp. For example, a total of 16 with level i at 20 and the previous
        /// level at 15 gives transExp 1. Past the table's end, it returns the top level.
        /// </summary>
        public PGoods TryReborn(PGoods g1, PGoods g2, string num, out uint rcount)
        {
            rcount = 0;
            PGoods currGoods = g1.DeepCopy();

            if (Singleton<RoleMode>.Instance.equipList.Contains(g2) && !Singleton<RoleMode>.Instance.equipList.Contains(g1))  
            {
                PGoods g2Copy = g2.DeepCopy();
                g2Copy.equip[0].appraiseAttr = currGoods.equip[0].appraiseAttr;
                g2Copy.equip[0].holyAppraiseAttr = currGoods.equip[0].holyAppraiseAttr;
                currGoods = g2Copy;
            }  
            
        

			PEquip currEquip = currGoods.equip[0];
            uint n = 1;
        
            Dictionary<uint, object> dic_trans = BaseDataMgr.instance.GetDicByType<SysEquipTrans>();
            if(GoodsConst.IsEquipRebornItem(g2.goodsId)) 
            {
                // n only comes from num for a rebirth item; when parsing fails, one item is
                // assumed.
                bool isParsed = uint.TryParse(num, out n);
                if (!isParsed) n = 1;
            }

            uint addExp = GetRebornExp(g1) + GetRebornExp(g2) * n - 1;
            SysEquipTrans lastLevelVo = null;
            for (uint i = currEquip.transLvl; i < dic_trans.Count; i++)
            {
                SysEquipTrans nextLevelVo = dic_trans[i] as SysEquipTrans;
                if (nextLevelVo.exp > addExp)
                {
                    currEquip.transLvl = (byte)(i - 1);
                    currEquip.transExp = (byte)(addExp - lastLevelVo.exp);
                    return currGoods; //新洗炼不需要获取旧洗炼值
                }
                // A rebirth item raises at most one level, and rcount reports how much of it that
                // level needs.
                if (GoodsConst.IsEquipRebornItem(g2.goodsId) && i == currEquip.transLvl + 1)
                {
                    currEquip.transLvl = (byte)i;
                    currEquip.transExp = 0;
                    rcount = nextLevelVo.exp - GetRebornExp(g1) + 1;
                    return currGoods;
                }
                lastLevelVo = nextLevelVo;
            }
            currEquip.transLvl = (byte)(dic_trans.Count - 1);
            currEquip.transExp = 0;
            return currGoods;
        }

        public static uint GetRebornExp(PGoods goods)
        {
            // Null input and rebirth items count as 1. Equipment counts its level's table exp plus
            // its own transExp plus 1; for example, 10 + 3 + 1 gives 14.
            if (goods == null) return 1;
            if (GoodsConst.IsEquipRebornItem(goods.goodsId)) return 1;

            SysEquipTrans vo = BaseDataMgr.instance.GetDataById<SysEquipTrans>((uint)goods.equip[0].transLvl);
            return vo.exp + goods.equip[0].transExp + 1;
        }

        public void OnReborn(uint equipId)
        {
            DataUpdateWithParam(UPDATE_REBORN, equipId);
        }

        public PGoods GetNextBornInfo(PGoods goods)
        {
            PGoods goodsClone = goods.DeepCopy();
            byte transLvl = goodsClone.equip[0].transLvl;
            // At the top level, the copy is returned unchanged.
            if (transLvl < REBORN_MAXLVL-1)
            {
                goodsClone.equip[0].transExp = 0;
                goodsClone.equip[0].transLvl = (byte)(transLvl + 1);
            }
            return goodsClone;
        }

        public PGoods GetRebornMaxLVLInfo(PGoods goods)
        {
            PGoods goodsClone = goods.DeepCopy();
            goodsClone.equip[0].transExp = 0;
            goodsClone.equip[0].transLvl = (byte)(REBORN_MAXLVL - 1);
            return goodsClone;
        }

        //获得对应装备豪华洗炼的最大值集合
        public List<uint> getRebornAllLIst(List<PGoods> equipList = null)
        {
            if (equipList == null)
            {
                // Without a list, equipment set 0 is used. Only levels above zero are collected,
                // one entry per item.
                equipList = Singleton<RoleMode>.Instance.GetCurEquipSetList(0);
            }
            List<uint> allList = new List<uint>();

            uint transLvl = 0;
            foreach (PGoods goods in equipList)
            {
                transLvl = goods.equip[0].transLvl;
                if (transLvl>0)
                {
                    allList.Add(transLvl);
                }
            }
            return allList;
        }
    }
}
