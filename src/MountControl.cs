/*
 * Handles module 66 mount traffic with the game server. NetListener binds eleven command strings
 * to handlers, and each handler parses its message from the received stream. On success it passes
 * the data to the MountMode singleton; on a nonzero code it shows the error. The public request
 * methods write their arguments through Module_66 into a new MemoryStream and send it tagged with
 * module 66 and a sub-id. All mount state lives in MountMode, and the evolve handler edits its
 * ListAddRate list directly.
 */
using System.IO;
using System.Collections.Generic;
using Proto;
using com.net;
using com.net.interfaces;
using com.game;
using com.game.module.test;
using Com.Game.Module.Waiting;

using PCustomDataType;
using com.game.vo;
using com.game.Public.Message;

public class MountControl : BaseControl<MountControl>
{


    public MountControl()
        : base()
    {
    }

    protected override void NetListener()
    {
        // Each command string is bound to its handler here, so a reply that arrives before this
        // runs has no handler.
        AppNet.main.addCMD("16897", Fun_66_1);
        AppNet.main.addCMD("16898", Fun_66_2);
        AppNet.main.addCMD("16899", Fun_66_3);
        AppNet.main.addCMD("16900", Fun_66_4);
        AppNet.main.addCMD("16901", Fun_66_5);
        AppNet.main.addCMD("16902", Fun_66_6);
        AppNet.main.addCMD("16903", Fun_66_7);
        AppNet.main.addCMD("16904", Fun_66_8);
        AppNet.main.addCMD("16905", Fun_66_9);
        AppNet.main.addCMD("16906", Fun_66_10);
        AppNet.main.addCMD("16907", Fun_66_11);
        // The add-rate request goes out only after every handler is registered, so its reply is
        // caught by Fun_66_9.
        getRateAddList();
    }

    /// <summary>
    /// Handles the rebirth reply to Reborn. Only a zero code updates the mount's transformation
    /// level and talent.
    /// </summary>
    private void Fun_66_10(INetData receiveData)
    {
        MountTransMsg_66_10 data = new MountTransMsg_66_10();
        data.read(receiveData.GetMemoryStream());
        if (data.code == 0)
        {
            Singleton<MountMode>.Instance.UpdateReborn(data.id, data.transLvl, data.talent);
        }
        else
        {
            ErrorCodeManager.ShowError(data.code);
        }

    }

    //坐骑修炼一键
    private void Fun_66_11(INetData receiveData)
    {
        MountOnekeyTrainMsg_66_11 data = new MountOnekeyTrainMsg_66_11();
        data.read(receiveData.GetMemoryStream());
        // The waiting view closes before the code is checked, so it closes on both success and
        // failure.
        Singleton<WaitingView>.Instance.CloseView();
        if (data.code == 0)
        {
            Singleton<MountMode>.Instance.OnTrainOnekey(data.id, data.talent);
        }
        else
        {
            ErrorCodeManager.ShowError(data.code);
        }

    }


    private void Fun_66_9(INetData receiveData)
    {
        MountEvolveAddRateMsg_66_9 data = new MountEvolveAddRateMsg_66_9();
        data.read(receiveData.GetMemoryStream());

        // The list is handed over as received, with no code check, because this message carries
        // none.
        Singleton<MountMode>.Instance.UpdateAddRate(data.list);
    }

    /// <summary>
    /// 坐骑信息
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_1(INetData data)
    {
        MountInfoMsg_66_1 msg = new MountInfoMsg_66_1();
        msg.read(data.GetMemoryStream());

        // Loads the full mount list, which GetMountInfo requests.
        Singleton<MountMode>.Instance.OnMountList(msg.list);
    }

    /// <summary>
    /// 获取坐骑
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_2(INetData data)
    {
        MountGetMsg_66_2 msg = new MountGetMsg_66_2();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // Only the first entry of the mount array is passed on.
        Singleton<MountMode>.Instance.OnGetMount(msg.mount[0]);
    }

    /// <summary>
    /// 骑乘坐骑
    /// </summary>
    private void Fun_66_3(INetData data)
    {
        MountRideMsg_66_3 msg = new MountRideMsg_66_3();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        Singleton<MountMode>.Instance.OnRide(msg.id, msg.grade, msg.oldId);
    }

    /// <summary>
    /// 坐骑喂养
    /// </summary>
    private void Fun_66_4(INetData data)
    {
        MountFeedMsg_66_4 msg = new MountFeedMsg_66_4();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountMode>.Instance.OnFeed(msg.id, msg.lvl, msg.exp);
        // The notice is shown only after a successful feed, once the new level and experience are
        // stored.
        MessageManager.Show(LanguageManager.GetWord("MountControl_100"), MessageManager.ShowType.NORMAL);
    }

    /// <summary>
    /// 坐骑修炼
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_5(INetData data)
    {
        MountTrainMsg_66_5 msg = new MountTrainMsg_66_5();
        msg.read(data.GetMemoryStream());
        if (msg.code == 0)
		{
			 // listTrain is set before DataUpdate(11), so anything reacting to that update reads
			 // the new training values.
			 Singleton<MountMode>.Instance.listTrain = msg.value;
			 Singleton<MountMode>.Instance.DataUpdate(11);
			// When the request was sent with isAuto true, the result is saved right away with
			// msg.talent. This path does not go through request66_6.
			if(msg.isAuto)
			{
			 //自动保存
			 Singleton<MountMode>.Instance.OnTrainSave(msg.id, msg.talent);
			}


        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// 坐骑修炼保存
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_6(INetData data)
    {
        MountTrainSaveMsg_66_6 msg = new MountTrainSaveMsg_66_6();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // This explicit save passes msg.value, whereas the auto-save path in Fun_66_5 passes
        // msg.talent.
        Singleton<MountMode>.Instance.OnTrainSave(msg.id, msg.value);
    }

    /// <summary>
    /// 坐骑进化
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_7(INetData data)
    {
        MountEvolveMsg_66_7 msg = new MountEvolveMsg_66_7();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            // A failed evolve also stops the view's automatic evolution.
            Singleton<SingleMountView>.Instance.StopAutoEvolution();
            return;
        }

        // Upserts the mount's add rate. Suppose the list holds {key 5, val 10}. A reply with id 5
        // and addRate 20 changes that val to 20, while id 7 appends a new {7, 20}. If the list is
        // null, this step is skipped.
        if (Singleton<MountMode>.Instance.ListAddRate != null)
        {
            PKeyValue addRate = Singleton<MountMode>.Instance.ListAddRate.Find(o => o.key == msg.id);
            if (addRate == null)
            {
                addRate = new PKeyValue { key = msg.id };
                Singleton<MountMode>.Instance.ListAddRate.Add(addRate);
            }

            addRate.val = msg.addRate;
        }
        // This runs after the rate update, so MountMode already holds the new rate when it
        // processes the new star.
        Singleton<MountMode>.Instance.OnMountEvolve(msg.id, msg.star);
    }

    /// <summary>
    /// 坐骑属性更改
    /// </summary>
    /// <param name="data"></param>
    private void Fun_66_8(INetData data)
    {
        MountAttrUpdateMsg_66_8 msg = new MountAttrUpdateMsg_66_8();
        msg.read(data.GetMemoryStream());

        Singleton<MountMode>.Instance.OnAttrUpdate(msg.id, msg.fightPoint, msg.attr);
    }

    /// <summary>
    /// 坐骑信息
    /// </summary>
    public void GetMountInfo()
    {
        MemoryStream stream = new MemoryStream(); ;
        // Sub-id 1 is written with a fixed argument of 0, and the reply goes to Fun_66_1.
        Module_66.write_66_1(stream, 0);
        AppNet.gameNet.send(stream, 66, 1);
    }

    /// <summary>
    /// 开通
    /// </summary>
    public void GetMount(uint id)
    {
        MemoryStream stream = new MemoryStream(); ;
        Module_66.write_66_2(stream, id);
        AppNet.gameNet.send(stream, 66, 2);
    }

    /// <summary>
    /// 坐骑骑乘
    /// </summary>
    public void MountRide(uint id, byte grade)
    {
        // A grade above zero is refused while the player is in a changed body with trigger type 3,
        // and nothing is sent. A grade of 0 is always sent.
        if (MeVo.instance.ChangedBody && MeVo.instance.ChangedTriggerType == 3 && grade > 0)
        {
            MessageManager.Show(LanguageManager.GetWord("MountControl_200"), MessageManager.ShowType.NORMAL);
            return;
        }
        MemoryStream stream = new MemoryStream(); ;
        Module_66.write_66_3(stream, id, grade);
        AppNet.gameNet.send(stream, 66, 3);
    }

    /// <summary>
    /// 坐骑喂养
    /// </summary>
    public void request66_4(uint id, List<PKeyValue> listGoods)
    {
        MemoryStream stream = new MemoryStream(); ;
        // listGoods is passed as key/value pairs, and the feed result comes back through Fun_66_4.
        Module_66.write_66_4(stream, id, listGoods);
        AppNet.gameNet.send(stream, 66, 4);
    }

    public void request66_5(uint id, bool isAuto)
    {
        MemoryStream stream = new MemoryStream(); ;
        // isAuto decides whether Fun_66_5 saves the training result without being asked.
        Module_66.write_66_5(stream, id, isAuto);
        AppNet.gameNet.send(stream, 66, 5);
    }


    public void request66_11(uint id)
    {
        // The one-key training reply goes to Fun_66_11, which also closes the waiting view.
        MemoryStream stream = new MemoryStream(); ;
        Module_66.write_66_11(stream, id);
        AppNet.gameNet.send(stream, 66, 11);
    }

    public void request66_6(uint id)
    {
        MemoryStream stream = new MemoryStream(); ;
        // Sends only the mount id, asking the server to save the pending training result. The
        // reply is handled by Fun_66_6.
        Module_66.write_66_6(stream, id);
        AppNet.gameNet.send(stream, 66, 6);
    }

    public void MountEvolv(uint id, bool autoBuy, bool isUseZqts)
    {
        MemoryStream stream = new MemoryStream(); ;
        // Each flag is sent as a byte, 1 for true and 0 for false.
        Module_66.write_66_7(stream, id, autoBuy ? (byte)1 : (byte)0, isUseZqts ? (byte)1 : (byte)0);
        AppNet.gameNet.send(stream, 66, 7);
    }


    public void getRateAddList()
    {
        MemoryStream stream = new MemoryStream(); ;
        // Sends sub-id 9 with an empty stream and no payload.
        AppNet.gameNet.send(stream, 66, 9);
    }

    internal void Reborn(uint mountId)
    {
        MemoryStream stream = new MemoryStream(); ;
        // Rebirth takes only the mount id, and its reply is handled by Fun_66_10.
        Module_66.write_66_10(stream, mountId);
        AppNet.gameNet.send(stream, 66, 10);
    }
}
