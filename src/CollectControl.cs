/*
 * Runs timed collecting of traps and monsters across three classes. CollectView starts a collect
 * when CollectMode raises a collect-in event, and sends the start request through CollectMode.
 * Once the server's start reply arrives, CollectControl raises a start event, and CollectView
 * shows a progress bar that sends the end request when it fills. CollectControl turns the end and
 * quit replies into stop events and shows rewards or error text. CollectView.collectId is the
 * shared state: non-zero means a collect is under way, and it blocks any second start.
 */
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.module.SurviveDungeon;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using System.IO;
using UnityEngine;

public class CollectControl : BaseControl<CollectControl>
{
    protected override void NetListener()
    {
        // Each reply is bound by command string to the handler of the same protocol number.
        AppNet.main.addCMD("15873", Fun_62_1);
        AppNet.main.addCMD("15874", Fun_62_2);
        AppNet.main.addCMD("15875", Fun_62_3);
    }

    /// <summary>
    /// 开始采集
    /// </summary>
    /// <param name="data"></param>
    private void Fun_62_1(com.net.interfaces.INetData data)
    {
        Proto.CollectStartMsg_62_1 msg = new Proto.CollectStartMsg_62_1();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            // A refused start is raised as a stop for that id so CollectView clears collectId and
            // lets a new collect begin.
            Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, msg.id);
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // For type 2 the collected monster is stopped in place, when it is on the map and its
        // controller is an ActionControler.
        if (msg.type == 2)
        {
            MonsterDisplay monsterDisplay = AppMap.Instance.GetMonster(msg.id.ToString());
            if (monsterDisplay != null)
            {
                ActionControler ac = monsterDisplay.Controller as ActionControler;
                if (ac != null)
                    ac.StopWalk(true);
            }
        }
        // This event makes CollectView reset and show the progress bar; the bar is not shown
        // before it.
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTART, msg.id);
    }
    /// <summary>
    /// 采集完成
    /// </summary>
    /// <param name="data"></param>
    private void Fun_62_2(com.net.interfaces.INetData data)
    {
        Proto.CollectEndMsg_62_2 msg = new Proto.CollectEndMsg_62_2();
        msg.read(data.GetMemoryStream());
        // Stop is raised before the result code is checked, so the bar and collectId are cleared
        // on failure as well.
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, msg.id);
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // An empty reward list only shows a text: the CollectControl_300 word for a type 1 trap
        // whose table type is 11, and CollectControl_100 in every other case.
        if (msg.goods.Count == 0)
        {
            if (msg.type == 1)
            {
                var sys = BaseDataMgr.instance.GetDataById<SysTrapVo>(msg.elemId);
                if (sys != null)
                {
                    if (sys.type == 11)
                    {
                        MessageManager.Show(LanguageManager.GetWord("CollectControl_300"));
                        return;
                    }
                }
            }
            MessageManager.Show(LanguageManager.GetWord("CollectControl_100"));
            return;
        }

        // For a trap of table type 10 with extra entries, the first entry's key and value fill the
        // CollectControl_200 message, and the item alert is set to close after a 3 second
        // countdown.
        TrapDisplay td = AppMap.Instance.GetTrapDisplay(msg.id);
        if (td != null)
        {
            if (msg.other.Count > 0)
            {
                if (td.GetMeVoByType<TrapVo>().SysTrapVo.type == 10)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("CollectControl_200"), LanguageManager.GetWord("GuildMTaskCollection_" + msg.other[0].key), msg.other[0].val));
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.SetCountDownClose(3);
                }
            }
        }

        // Inside the survive dungeon the rewards become one text line instead of the item alert.
        // For example, two goods give the CollectControl_400 prefix, then "name×2", a full-width
        // comma, then "name×5", each name and count coloured by its goods colour.
        if (Singleton<SurviveDungeonMode>.Instance.IsInDungeon())
        {
            string item = LanguageManager.GetWord("CollectControl_400");
            for (int i = 0; i < msg.goods.Count; i++)
            {
                string name;
                string color;
                GoodsConst.GetNameColor(msg.goods[i].key, out name, out color);
                ulong val = msg.goods[i].val;
                // For goods key 900003 the shown amount is first passed through
                // RoleMode.GetExpAdd.
                if (msg.goods[i].key == 900003u) val = Singleton<RoleMode>.Instance.GetExpAdd(val);
                item += ColorUtils.GetColorText(color, name + "×" + val);
                // The separator is left off after the last entry.
                item += (i == msg.goods.Count - 1) ? string.Empty : "，";
            }
            MessageManager.Show(item);
        }
        else
        {
            // Outside the dungeon each good is queued on the item alert, and addComplete is called
            // once after the whole list.
            for (int i = 0; i < msg.goods.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.goods[i].key, msg.goods[i].val);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        // Reached only for a successful collect that gave goods.
        StatisLog.SendNewbieStep(10310);
    }
    /// <summary>
    /// 放弃采集
    /// </summary>
    /// <param name="data"></param>
    private void Fun_62_3(com.net.interfaces.INetData data)
    {
        Proto.CollectQuitMsg_62_3 msg = new Proto.CollectQuitMsg_62_3();
        msg.read(data.GetMemoryStream());

        // A quit reply carries no id, so 0 is sent; CollectView clears collectId for any stop
        // whatever its parameter.
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, (uint)0);
    }
}
public class CollectMode : BaseMode<CollectMode>
{
    /// <summary>
    /// Event codes raised through DataUpdateWithParam and read by CollectView.UpdatedCurcollect;
    /// start and stop carry a uint id, the two collect-in codes a DisplayVo, and collect-out a uint
    /// id.
    /// </summary>
    public const byte EVENT_COLLECTSTART = 38;
    public const byte EVENT_COLLECTSTOP = 39;
    public const byte EVENT_COLLECTIN_TRAP = 40;
    public const byte EVENT_COLLECTOUT = 41;
    public const byte EVENT_COLLECTIN_MONSTER = 42;

    /// <summary>
    /// 是否正在采集中
    /// </summary>
    /// <returns></returns>
    public bool IsCollecting()
    {
        // Reads CollectView's collectId, so it is true from the moment a start is sent, not only
        // while the bar is shown.
        return Singleton<CollectView>.Instance.collectId != 0;
    }

    /// <summary>
    /// 采集点采集
    /// </summary>
    /// <param name="vo"></param>
    /// <param name="type"></param>
    public void CollectIn(DisplayVo vo, CollectType type)
    {
        // Any CollectType other than Trap or Monster raises nothing.
        switch (type)
        {
            case CollectType.Trap:
                DataUpdateWithParam(EVENT_COLLECTIN_TRAP, vo);
                break;
            case CollectType.Monster:
                DataUpdateWithParam(EVENT_COLLECTIN_MONSTER, vo);
                break;
        }
    }
    /// <summary>
    /// 采集点丢失
    /// </summary>
    /// <param name="id"></param>
    public void CollectOut(uint id)
    {
        // CollectView acts on this only when the id matches its current collectId.
        DataUpdateWithParam(CollectMode.EVENT_COLLECTOUT, id);
    }

    /// <summary>
    /// Targets whatever collect is current; with collectId 0 the view has nothing to match and does
    /// nothing.
    /// </summary>
    public void CollectOut()
    {
        DataUpdateWithParam(CollectMode.EVENT_COLLECTOUT, Singleton<CollectView>.Instance.collectId);
    }

    /// <summary>
    /// The type goes on the wire as a byte, followed by the id, as module 62 command 1.
    /// </summary>
    public void CollectStart(uint id, CollectType type)
    {
        MemoryStream stream = new MemoryStream();
        Proto.Module_62.write_62_1(stream, (byte)type, id);
        AppNet.gameNet.send(stream, 62, 1);
    }

    public void CollectEnd()
    {
        MemoryStream stream = new MemoryStream();
        Proto.Module_62.write_62_2(stream);
        AppNet.gameNet.send(stream, 62, 2);
    }

    public void CollectQuit()
    {
        MemoryStream stream = new MemoryStream();
        Proto.Module_62.write_62_3(stream);
        AppNet.gameNet.send(stream, 62, 3);
    }
}
public class CollectView : BaseView<CollectView>
{
    /// <summary>
    /// Collect duration for monsters; traps take collect_time from their table row instead.
    /// </summary>
    const float COLLECT_TIME = 5f;
    const float PROTECTION_TIME = 8f;//5 + 3 protection second
    /// <summary>
    /// Duration of the current collect in seconds; the bar fill is elapsed time divided by it.
    /// </summary>
    private float collectTime = 0f;
    private UISlider slider;
    private float startTime;
    private GameObject collect;

    public CollectView()
    {
    }

    /// <summary>
    /// Id of the target being collected, or 0 when idle; it is set when a start is sent and again
    /// when the server confirms it.
    /// </summary>
    public uint collectId
    {
        get;
        private set;
    }

    public override bool waiting
    {
        get
        {
            return false;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Main/Collect.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    protected override void Init()
    {
        collect = FindChild("collect");
        slider = collect.GetComponent<UISlider>();
        collect.SetActive(false);
    }

    /// <summary>
    /// Opening and closing both drop any collect state, so a reopened view never blocks a new
    /// start.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        collectId = 0;
    }

    protected override void HandleBeforeCloseView()
    {
        collectId = 0;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<CollectMode>.Instance.dataUpdatedWithParam += UpdatedCurcollect;
        Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<CollectMode>.Instance.dataUpdatedWithParam -= UpdatedCurcollect;
        Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<com.game.module.map.MapMode>.Instance)
        {
            //地图改变
            if (code == 40010)
            {
                // Passing the current id makes CollectStop match, hide the bar and send a quit.
                Singleton<CollectMode>.Instance.CollectOut(collectId);
            }
        }
    }
    private void UpdatedCurcollect(object sender, int code, object param)
    {
        if (code == CollectMode.EVENT_COLLECTSTART)
        {
            // The server's id replaces the one set locally, and startTime is taken again, so the
            // bar measures time from the confirmation.
            uint id = (uint)param;
            collectId = id;
            slider.value = 0;
            startTime = Time.realtimeSinceStartup;
            collect.SetActive(true);
        }
        else if (code == CollectMode.EVENT_COLLECTSTOP)
        {
            collectId = 0;
            collect.SetActive(false);
        }
        else if (code == CollectMode.EVENT_COLLECTIN_TRAP)
        {
            // A collect-in event only tries to start; CollectStart ignores it while the view is
            // closed or another collect is active.
            DisplayVo vo = (DisplayVo)param;
            CollectStart(vo, CollectType.Trap);
        }
        else if (code == CollectMode.EVENT_COLLECTIN_MONSTER)
        {
            DisplayVo vo = (DisplayVo)param;
            CollectStart(vo, CollectType.Monster);
        }
        else if (code == CollectMode.EVENT_COLLECTOUT)
        {
            uint id = (uint)param;
            CollectStop(id);
        }
    }

    public override void Update()
    {
        // While the bar is shown it fills from 0 towards 1. For example, with collectTime 5 and
        // 2.5 seconds gone, the value is 0.5, and past 5 seconds the end request is sent once and
        // the bar is hidden.
        if (collect.activeInHierarchy)
        {
            float time = Time.realtimeSinceStartup - startTime;
            slider.value = time / collectTime;
            if (time > collectTime)
            {
                Singleton<CollectMode>.Instance.CollectEnd();
                collect.SetActive(false);
            }
        }
        else if (collectId != 0)
        {
            // When collectId is still set with the bar hidden, a start or end reply is still
            // awaited. After 8 seconds from startTime the id is cleared, so a lost reply cannot
            // block new collects; for a 5 second monster collect that is 3 seconds after the end
            // request.
            float time = Time.realtimeSinceStartup - startTime;
            if (time > PROTECTION_TIME)
            {
                collectId = 0;
            }
        }
    }

    public override void CloseView()
    {
        base.CloseView();
    }

    public void CollectStart(DisplayVo vo, CollectType type)
    {
        if (!IsOpened)
            return;

        // Only one collect at a time: a second collect-in is ignored until collectId returns to 0.
        if (collectId != 0)
            return;

        // The player is stopped before the request, and the bar is not shown until the start reply
        // arrives.
        MeVo.instance.Controller.StopWalk(true);
        collectId = (uint)vo.Id;
        startTime = Time.realtimeSinceStartup;

        if (type == CollectType.Trap)
        {
            // The DisplayVo is cast to TrapVo here, so a trap collect must be given a TrapVo.
            collectTime = ((TrapVo)vo).SysTrapVo.collect_time;
        }
        else
        {
            collectTime = COLLECT_TIME;
        }
        // Sends the collectId just set, which is the DisplayVo id cast to uint.
        Singleton<CollectMode>.Instance.CollectStart(collectId, type);
    }

    public void CollectStop(uint id)
    {
        if (!IsOpened)
            return;

        // A collect-out for another target is ignored, so losing an unrelated collect point does
        // not cancel the current one.
        if (collectId != id)
            return;

        collect.SetActive(false);
        // The quit is sent before collectId is cleared; its reply later raises a stop with id 0.
        Singleton<CollectMode>.Instance.CollectQuit();
        collectId = 0;
    }
}
