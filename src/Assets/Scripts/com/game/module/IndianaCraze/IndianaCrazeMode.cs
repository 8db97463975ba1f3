/*
 * Holds the client-side state of the gold-rush feature and sits between IndianaCrazeControl and
 * the views. The control's handlers push parsed server data into it, and it stores the chest list
 * and opened count and forwards them to IndianaCrazeView and IndianaCrazeDuelView. It also builds
 * and sends the three outgoing module-114 requests and looks up the level and reward config rows.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.com.game.module.IndianaCraze
{
    internal class IndianaCrazeMode : BaseMode<IndianaCrazeMode>
  {
    public GoldRushInfoMsg_114_1 RushInfo;
        /// <summary>
        /// Boxes the player currently holds. Each box-list or info reply replaces the whole list,
        /// and IndianaCrazeDuelView reads its Count to cap chests at 3.
        /// </summary>
        public List<PRushBox> chest = new List<PRushBox>();
        private List<PGoods> goodsInfo = new List<PGoods>();
        /// <summary>
        /// Number of opened types reported by the server. It starts at 1 until the first reply.
        /// </summary>
        public int openedlvl = 1;

        public void setReward(List<PKeyValue> reward)
    {
      if (reward.Count == 0)
        return;
            Singleton<IndianaCrazeView>.Instance.PrizeView(reward);
    }

    public void GetPrize(List<PGoods> goodsInfo)
    {
      this.goodsInfo = goodsInfo;
    }

    public void setRushBoxDate(List<PRushBox> RushBox)
    {
      this.chest = RushBox;
      // Only the first box's reward row supplies the duel's success icon and frame color, so the
      // server's order decides which reward is shown.
      if (RushBox.Count != 0)
      {
        SysGoldRushRewardVo goldRushRewardVo = this.GetGoldRushRewardVo(RushBox[0].boxId);
                Singleton<IndianaCrazeView>.Instance.timeUpdate(RushBox);
        if (Singleton<IndianaCrazeDuelView>.Instance.IsOpened)
                    Singleton<IndianaCrazeDuelView>.Instance.resultTpis(1, (int) goldRushRewardVo.icon, (int) goldRushRewardVo.color, false);
      }
      if (!Singleton<IndianaCrazeView>.Instance.IsOpened)
        return;
            Singleton<IndianaCrazeView>.Instance.itemOpenUpdate(RushBox);
    }

    public SysGoldRushVo GetGoldRushVo(int lvl)
    {
      List<SysGoldRushVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGoldRushVo>();
      // Linear scan of all configured rows. The first row whose lvl equals the argument is
      // returned, and null is returned when none matches.
      using (List<SysGoldRushVo>.Enumerator enumerator = dataListByType.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          SysGoldRushVo goldRushVo = enumerator.Current;
          if ((long) goldRushVo.lvl == lvl)
            return goldRushVo;
        }
      }
      return (SysGoldRushVo) null;
    }

    public SysGoldRushRewardVo GetGoldRushRewardVo(uint id)
    {
      return BaseDataMgr.instance.GetDataById<SysGoldRushRewardVo>(id);
    }

    public void SetOpenType(List<byte> type)
    {
      this.openedlvl = type.Count;
      Singleton<IndianaCrazeView>.Instance.setBtnAble(type.Count);
    }

    public void request1(byte type)
    {
      // Each request writes its payload into a fresh stream and sends it as module 114 with the
      // sub-command that matches its reply handler.
      MemoryStream stream = new MemoryStream();
      Module_114.write_114_2(stream, type);
      AppNet.gameNet.send(stream, 114, 2);
    }

    public void request2(uint id, uint remain, byte opt)
    {
      MemoryStream stream = new MemoryStream();
      Module_114.write_114_5(stream, id, remain, opt);
      AppNet.gameNet.send(stream, 114, 5);
    }

    public void request3()
    {
      MemoryStream stream = new MemoryStream();
      Module_114.write_114_1(stream);
      AppNet.gameNet.send(stream, 114, 1);
    }

    public void GetOpenInfo(GoldRushInfoMsg_114_1 list)
    {
      this.RushInfo = list;
      this.chest = list.boxList;
      this.openedlvl = list.opened.Count;
      if (list == null)
        return;
      Singleton<IndianaCrazeView>.Instance.itemOpenUpdate(list.boxList);
      Singleton<IndianaCrazeView>.Instance.setBtnAble(list.opened.Count);
      Singleton<IndianaCrazeView>.Instance.timeUpdate(list.boxList);
    }

    public void showErrorTips(ushort code)
    {
      // Code 0 shows no tip; any other code goes to ErrorCodeManager.
      if (code == 0)
        return;
      ErrorCodeManager.ShowError(code);
    }
  }
}
