/*
 * Routes the server's module-114 replies into the IndianaCrazeMode singleton: NetListener binds
 * five command keys to handlers, and each handler parses its message from the packet stream and
 * passes the fields to the mode, which updates the views.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.IndianaCraze
{
    internal class IndianaCrazeControl : BaseControl<IndianaCrazeControl>
  {
    protected override void NetListener()
    {
      // Each key equals 114 × 256 plus the handler's suffix, so 29185 through 29189 feed Fun_114_1
      // through Fun_114_5.
      AppNet.main.addCMD("29185", new NetMsgCallback(this.Fun_114_1));
      AppNet.main.addCMD("29186", new NetMsgCallback(this.Fun_114_2));
      AppNet.main.addCMD("29187", new NetMsgCallback(this.Fun_114_3));
      AppNet.main.addCMD("29188", new NetMsgCallback(this.Fun_114_4));
      AppNet.main.addCMD("29189", new NetMsgCallback(this.Fun_114_5));
    }

    private void Fun_114_1(INetData data)
    {
      GoldRushInfoMsg_114_1 readOpenInfo = new GoldRushInfoMsg_114_1();
      readOpenInfo.read(data.GetMemoryStream());
      Singleton<IndianaCrazeMode>.Instance.GetOpenInfo(readOpenInfo);
    }

    private void Fun_114_2(INetData data)
    {
            GoldRushFightSuccMsg_114_2 read_114_2 = new GoldRushFightSuccMsg_114_2();
      read_114_2.read(data.GetMemoryStream());
    }

    private void Fun_114_3(INetData data)
    {
            GoldRushOpenedTypeMsg_114_3 read_114_3 = new GoldRushOpenedTypeMsg_114_3();
      read_114_3.read(data.GetMemoryStream());
      Singleton<IndianaCrazeMode>.Instance.SetOpenType(read_114_3.type);
    }

    private void Fun_114_4(INetData data)
    {
            GoldRushBoxListMsg_114_4 read_114_4 = new GoldRushBoxListMsg_114_4();
      read_114_4.read(data.GetMemoryStream());
      Singleton<IndianaCrazeMode>.Instance.setRushBoxDate(read_114_4.boxList);
    }

    private void Fun_114_5(INetData data)
    {
            GoldRushOptBoxMsg_114_5 read_114_5 = new GoldRushOptBoxMsg_114_5();
      read_114_5.read(data.GetMemoryStream());
      // The error tip runs first and is skipped for code 0. setReward then ignores an empty reward
      // list, so both calls can run on every reply.
      Singleton<IndianaCrazeMode>.Instance.showErrorTips(read_114_5.code);
      Singleton<IndianaCrazeMode>.Instance.setReward(read_114_5.reward);
    }
  }
}
