/*
 * Drives a character's legacy Animation component from a shared table of per-role action data.
 * initActData parses a binary blob into the static roleList; InitAnimation then picks one role
 * entry, resets wing and mount state, and attaches that role's timed events to the clips. SetState
 * records an integer temporary state, and the current clip's state checks may use it to switch to
 * another clip; PlayAnimation maps a clip name through wing, mount, city and variant suffixes
 * before playing it. Calls made before Start are held in _notStartState and CurClipName and
 * replayed in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.module.api;
using com.game;

[RequireComponent(typeof(ActionEventController))]
public class ActionMgr : MonoBehaviour {

    //当前临时状态
    private int _tempState = 0;
    //是否有武器掉落 0 正常 1 左 2 右 3 双
    public int isRAction = 0;
    public bool NeedActionReplace=false;
    //翅膀的动画控制器
    public Animation WingAnimation;
    //坐骑动画控制器
    public Animation MountAnimation;
    //0空 1法坐骑 2带人坐骑
    public int MountType=0;

    /// <summary>
    /// 翅膀模式0，占位1，基础2，二级3，三级，4四级，5五级，6六级
    /// </summary>
    public int WingRole = 1;

    public int _state;
    public string _curClipName;
    public string CurClipName
    {
        get
        {
            return _curClipName;
        }
        // Setting the clip also sets State: a name found in ClipState gives its mapped code, e.g.
        // "run" gives ActionState.RUN (1), while an empty or unknown name takes the current
        // temporary state.
        private set
        {
            _curClipName = value;
            if (!string.IsNullOrEmpty(_curClipName) && ClipState.ContainsKey(_curClipName))
            {
                State = ClipState[_curClipName];
            }
            else
            {
                //使用临时状态播动作
                State = _tempState;
            }
        }
    }
	public int State
    {
        get
        {
            return _state;
        }
        private set
        {
            _state = value;
        }
    }

    /// <summary>
    /// 临时状态
    /// </summary>
    public int TempState
    {
        get
        {
            return _tempState;
        }
    }

    /// <summary>
    /// Static, so every instance shares it; initActData fills it and InitAnimation reads one entry
    /// from it by id.
    /// </summary>
    private static Dictionary<string, ARole> roleList = new Dictionary<string, ARole>();
    /// <summary>
    /// Several names share one code, e.g. idel, idel_city, ride_idel and ride_idel1 all give IDLE
    /// (0); getAnimationLength(int) uses the first matching key it meets while enumerating.
    /// </summary>
    private static Dictionary<string, int> ClipState = new Dictionary<string, int>()
    {
        {"idel",               ActionState.IDLE },
        {"run",                ActionState.RUN },
        {"idel_city",          ActionState.IDLE },
        {"run_city",           ActionState.RUN },
        {"ride_idel",          ActionState.IDLE },
        {"ride_run",           ActionState.RUN },
        {"ride_idel1",         ActionState.IDLE },
        {"ride_run1",          ActionState.RUN },
        {"roll",               ActionState.ROLL },
        {"attack1",            ActionState.ATTACK1 },
        {"attack2",            ActionState.ATTACK2 },
        {"attack3",            ActionState.ATTACK3 },
        {"attack4",            ActionState.ATTACK4 },
        {"skill1",             ActionState.SKILL1 },
        {"skill2",             ActionState.SKILL2 },
        {"skill3",             ActionState.SKILL3 },
        {"skill4",             ActionState.SKILL4 },
        {"die",                ActionState.DEATH },
        {"hit",                ActionState.HURT1 },
        {"hitfly",             ActionState.HITFLY },
        {"victory",            ActionState.Win },
        {"float",              ActionState.FLOAT },
        {"arder1",             ActionState.ARDER1 },
        {"wedding",            ActionState.WEDDING },
        {"rest1",              ActionState.REST1 },
        {"rest2",              ActionState.REST2 },
    };

    /// <summary>
    /// Set by InitAnimation; while it is null, PlayAnimation only stores the clip name and SetState
    /// returns false.
    /// </summary>
    private ARole aRole = null;

    private ActionEventController acEventController;

    /// <summary>
    /// 是否已经执行start
    /// </summary>
    private bool isStart;

    /// <summary>
    /// 在start执行之前跳转的状态
    /// </summary>
    private int _notStartState = 0;

    /// <summary>
    /// Assigned in Start; SetState returns false while it is missing.
    /// </summary>
    private GameObject cachedObject;

    /// <summary>
    /// Written only by CheckIsShowCityState; when true, idle and run are swapped for their city
    /// clips.
    /// </summary>
    private bool isCity;

    private int next_Arder = 1;

    /// <summary>
    /// 执行start
    /// </summary>
    void Start()
    {
        // Start sets isStart and then replays what arrived early: a held state through SetState
        // and a held clip name through PlayAnimation.
        cachedObject = gameObject;
        acEventController = GetComponent<ActionEventController>();
        isStart = true;
        // 0 is IDLE and also means nothing is held, so an IDLE requested before Start is not
        // replayed.
        if (_notStartState != 0)
        {
            SetState(_notStartState);
            _notStartState = 0;
        }
        if (CurClipName != null)
            PlayAnimation(CurClipName);
    }

    /// <summary>
    /// Reads, in order: a ushort count and that many function names; a ushort count of roles, each
    /// with an asset name and a ushort count of states; each state with its name, a ushort count of
    /// events and a ushort count of state checks. Parsing fills ActionDataVo first, and a second
    /// pass turns that into ARole, AState and AEvent entries.
    /// </summary>
    public static void initActData(byte[] data)
    {
        // The bytes are copied into a stream and rewound so the readers start at its first byte.
        MemoryStream ms = new MemoryStream();
        ms.Write(data, 0, data.Length);
        ms.Position = 0;

        ActionDataVo actionDataVo = new ActionDataVo();
        actionDataVo.functionList = new List<string>();
        actionDataVo.roleList = new Dictionary<string, ARoleVo>();

        ushort count = Proto.proto_util.readUShort(ms);
        for (int k = 0; k < count; k++)
        {
            string functionName = Proto.proto_util.readString(ms);
            actionDataVo.functionList.Add(functionName);
        }

        count = Proto.proto_util.readUShort(ms);
        for (int k = 0; k < count; k++)
        {
            ARoleVo aRoleVo = new ARoleVo();
            aRoleVo.Astates = new Dictionary<string, AStateVo>();
            aRoleVo.assetName = Proto.proto_util.readString(ms);
            // A repeated asset name makes Dictionary.Add throw; roleList is untouched then, since
            // it is cleared only after parsing.
            actionDataVo.roleList.Add(aRoleVo.assetName, aRoleVo);

            ushort aCount = Proto.proto_util.readUShort(ms);
            for (int i = 0; i < aCount; i++)
            {
                AStateVo aState = new AStateVo();
                aState.AEvents = new List<AEventVo>();
                aState.AEventChanges = new List<AEventStateCheckVo>();
                aState.name = Proto.proto_util.readString(ms);
                // State names must be unique within a role, for the same Dictionary.Add reason.
                aRoleVo.Astates.Add(aState.name, aState);

                ushort eCount = Proto.proto_util.readUShort(ms);
                // Each event holds an int time, an int function index, an int parameter, a string
                // parameter and a bool flag; when the flag is set, a ubyte comparison type, an int
                // value and a target clip name follow.
                for (int j = 0; j < eCount; j++)
                {
                    AEventVo item = new AEventVo();
                    aState.AEvents.Add(item);

                    //读取动作事件
                    item.time = (byte)(Proto.proto_util.readInt(ms) * 0.001f);
                    item.functionIndex = Proto.proto_util.readInt(ms);
                    item.intParameter = Proto.proto_util.readInt(ms);
                    item.stringParameter = Proto.proto_util.readString(ms);
                    // An empty string is turned into null so the resulting AnimationEvent carries
                    // no string.
                    if (string.IsNullOrEmpty(item.stringParameter))
                        item.stringParameter = null;

                    bool haveC = Proto.proto_util.readBool(ms);
                    // An event with a check no longer calls its indexed function; the second pass
                    // turns it into a CheckStateString call.
                    if(haveC)
                    {
                        item.aEventChange = new AEventStateCheckVo();
                        item.aEventChange.eqType = (EqualsType)Proto.proto_util.readUByte(ms);
                        item.aEventChange.value = Proto.proto_util.readInt(ms);
                        item.aEventChange.actionId = Proto.proto_util.readString(ms);
                    }
                }

                //读取状态检查动作改变
                ushort tCount = Proto.proto_util.readUShort(ms);
                // State-level checks are not tied to a clip time; PlayAnimation and SetState run
                // them when the state is entered or the temporary state changes.
                for (int t = 0; t < tCount; t++)
                {
                    AEventStateCheckVo item = new AEventStateCheckVo();
                    aState.AEventChanges.Add(item);
                    item.eqType = (EqualsType)Proto.proto_util.readUByte(ms);
                    item.value = Proto.proto_util.readInt(ms);
                    item.actionId = Proto.proto_util.readString(ms);
                }
            }
        }

        //刷新数据
        roleList.Clear();
        // Second pass: the old table is dropped and rebuilt from the parsed data.
        foreach (string semikey in actionDataVo.roleList.Keys)
        {
            ARoleVo rolevo = (ARoleVo)actionDataVo.roleList[semikey];
            ARole ar = new ARole();
            ar.id = semikey;
            foreach (string skey in rolevo.Astates.Keys)
            {
                AState aState = new AState();
                AStateVo vostate = rolevo.Astates[skey];
                aState.name = vostate.name;
                foreach (AEventVo events in vostate.AEvents)
                {
                    AEvent aevent = new AEvent();
                    // The stored value is divided by 100 and capped at 1, giving a fraction of the
                    // clip length; e.g. 50 gives 0.5, which InitAnimation turns into 1 s on a 2 s
                    // clip.
                    aevent.time = events.time / 100f;
                    if (aevent.time > 1)
                    {
                        aevent.time = 1;
                    }

                    aevent.intParameter = events.intParameter;
                    aevent.stringParameter = events.stringParameter;
                    if (events.aEventChange != null)
                    {
                        // The check is packed as "eqType,value,actionId", with the enum written by
                        // name, e.g. "Greater,2,skill1"; CheckStateString splits on commas and
                        // reads three parts, so actionId must not contain a comma.
                        aevent.stringParameter = events.aEventChange.eqType + ","
                            + events.aEventChange.value + ","
                            + events.aEventChange.actionId;
                        aevent.functionName = "CheckStateString";
                    }
                    else
                    {
                        // functionIndex indexes the function names read first; an index outside
                        // that list throws.
                        aevent.functionName = actionDataVo.functionList[events.functionIndex];
                    }
                    aState.AEvents.Add(aevent);
                }
                foreach (AEventStateCheckVo aEventChange in vostate.AEventChanges)
                {
                    aState.AEventChanges.Add(aEventChange);
                }
                ar.Astates.Add(skey, aState);
            }
            roleList.Add(semikey, ar);
        }
    }

    /// <summary>
    /// return false for not find
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool InitAnimation(string id)
    {
        // An unknown id returns false and leaves the previous role, clip and wing/mount settings
        // unchanged.
        if (!roleList.ContainsKey(id)) return false;

        aRole = roleList[id];
        // Fetched again because InitAnimation may run before Start has assigned it.
        acEventController = gameObject.GetComponent<ActionEventController>();
        //重设数据
        if (isCity)
        {
            CurClipName = ActionState.NAME_IDLECITY;
        }
        else
        {
            CurClipName = "idel";
        }
        // Played directly, so the state checks, mount and suffix handling of PlayAnimation are
        // skipped here.
        this.GetComponent<Animation>().Play(CurClipName);
        //清掉临时状态
        _tempState = 0;
        //是否有武器掉落
        isRAction = 0;

        WingAnimation = null;
        MountAnimation = null;
        MountType = 0;
        WingRole = 1;

        // Each clip name is reduced to an action name: everything from the first "_r" is cut, e.g.
        // "attack1_r2" gives "attack1". With NeedActionReplace, only clips with "_2" after their
        // first character are used, cut at it, e.g. "run_2" gives "run"; all other clips are
        // skipped.
        foreach (AnimationState state in this.GetComponent<Animation>())
        {
            string showAni = state.name;
            if (showAni.IndexOf("_r") != -1)
            {
                showAni = showAni.Substring(0, showAni.IndexOf("_r"));
            }

            if (NeedActionReplace)
            {
                int i = showAni.IndexOf("_2");
                if (i > 0)
                {
                    showAni = showAni.Substring(0, i);
                }
                else
                {
                    continue;
                }
            }

            if (aRole.Astates.ContainsKey(showAni))
            {
                AState aState = aRole.Astates[showAni];
                // Events are added only to clips that have none, so a later InitAnimation call
                // neither duplicates nor replaces events already on a clip.
                if (aState != null && state.clip.events.Length == 0)
                {
                    foreach (AEvent events in aState.AEvents)
                    {
                        AnimationEvent aevent = new AnimationEvent();
                        // Seconds come from the clip length times the stored fraction, e.g. 1.2 s
                        // × 0.5 = 0.6 s.
                        aevent.time = state.length * events.time;
                        aevent.functionName = events.functionName;
                        aevent.intParameter = events.intParameter;
                        aevent.stringParameter = events.stringParameter;
                        state.clip.AddEvent(aevent);
                    }
                }
            }
        }

        return true;
    }

    private void PlayAnimation(string clipName)
    {
        // Before Start or before a role is set, the name is only stored; Start plays it later.
        if (!isStart || aRole == null || aRole.Astates == null)
        {
            CurClipName = clipName;
            return;
        }

        if (aRole.Astates.ContainsKey(clipName))
        {
            AState aState = aRole.Astates[clipName];
            // The first check that holds under _tempState decides: if it names this same clip, the
            // loop stops and the clip plays; otherwise the call restarts with the named clip, and
            // that clip's own checks are evaluated in turn.
            foreach (AEventStateCheckVo ac in aState.AEventChanges)
            {
                if (CheckState_(ac))
                {
                    if (ac.actionId.Equals(clipName))
                    {
                        break;
                    }
                    else
                    {
                        PlayAnimation(ac.actionId);
                        return;
                    }
                }
            }
        }

        GetComponent<Animation>().Stop();

        if (WingAnimation != null)
        {
            // Because clipName itself is changed, the body also plays idle instead of arder1 while
            // wings are present.
            if (clipName == ActionState.NAME_ARDER1) clipName = ActionState.NAME_IDLE;
            WingPlay(clipName);
        }

        if (MountAnimation != null)
        {
            if (clipName == ActionState.NAME_ARDER1) clipName = ActionState.NAME_IDLE;
            // Mount type 1 puts the rider on ride_idel and ride_run, any other type on ride_idel1
            // and ride_run1; MountPlay still reduces these to idel or run for the mount.
            if (MountType == 1)
            {
                if (clipName.Equals(ActionState.NAME_IDLE))
                {
                    clipName = ActionState.NAME_RIDE_IDLE;
                }
                else if (clipName.Equals(ActionState.NAME_RUN))
                {
                    clipName = ActionState.NAME_RIDE_RUN;
                }
            }
            else
            {
                if (clipName.Equals(ActionState.NAME_IDLE))
                {
                    clipName = ActionState.NAME_RIDE_IDLE1;
                }
                else if (clipName.Equals(ActionState.NAME_RUN))
                {
                    clipName = ActionState.NAME_RIDE_RUN1;
                }
            }
            MountPlay(clipName);
        }

        // Runs after the mount remap, so a mounted rider whose name became a ride clip no longer
        // matches idel or run here.
        if (isCity)
        {
            if (clipName.Equals(ActionState.NAME_IDLE))
            {
                clipName = ActionState.NAME_IDLECITY;
            }
            else if (clipName.Equals(ActionState.NAME_RUN))
            {
                clipName = ActionState.NAME_RUNCITY;
            }
        }

        // The suffix rule shared by CurrAnimationTime, getAnimationLength and CurrAnimationLength:
        // NeedActionReplace adds "_2"; otherwise isRAction 0 adds nothing, 1 adds "_r", and any
        // other value adds "_r" plus the number, e.g. 3 gives "run_r3".
        if (NeedActionReplace)
        {
            GetComponent<Animation>().Play(clipName + "_2");
        }
        else if (isRAction == 0)
        {
            GetComponent<Animation>().Play(clipName);
        }
        else if (isRAction == 1)
        {
            GetComponent<Animation>().Play(clipName + "_r");
        }
        else
        {
            GetComponent<Animation>().Play(clipName + "_r" + isRAction);
        }

        // The loop counter resets only when the clip changes; the stored name is the one before
        // the suffix, e.g. "run_city" rather than "run_city_r".
        if (CurClipName != clipName)
        {
            acEventController.InitLoopNum();
        }

        CurClipName = clipName;
    }

    public void MountPlay(string clipName=null)
    {
        if (MountAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }
        // The mount only gets idel or run: run, ride_run, run_city and ride_run1 give run, and
        // every other name gives idel; a null argument uses CurClipName.
        string destAniName = ActionState.NAME_IDLE;
        if (clipName == ActionState.NAME_RUN || clipName == ActionState.NAME_RIDE_RUN
            || clipName == ActionState.NAME_RUNCITY || clipName == ActionState.NAME_RIDE_RUN1)
        {
            destAniName = ActionState.NAME_RUN;
        }        
        MountAnimation.Play(destAniName);
    }

    public void WingPlay(string clipName = null)
    {
        if(WingAnimation == null)
        {
            return;
        }

        if (clipName == null)
        {
            clipName = CurClipName;
        }

        // On death the wing effect is hidden and the wing animation stopped; any other clip shows
        // the effect again.
        if(clipName == ActionState.NAME_DEATH)
        {
            if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
            { 
                acEventController.MeControler.Me.IsShowWingEffect = false;
            }
            WingAnimation.Stop();
            return;
        }

        if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
        {
            acEventController.MeControler.Me.IsShowWingEffect = true;
        }

        // The wing clip is the base name plus "_0" and WingRole, e.g. WingRole 3 while running
        // gives "run_03"; nothing plays if the wing has no clip of that name.
        string destAniName = ActionState.NAME_IDLE + "_0" + WingRole;
        if (clipName == ActionState.NAME_RUN || clipName == ActionState.NAME_RUNCITY || clipName == ActionState.NAME_RIDE_RUN)
        {
            destAniName = ActionState.NAME_RUN + "_0" + WingRole;
        }
        if (WingAnimation.GetClip(destAniName) != null)
        {
            WingAnimation.Play(destAniName);
        }
    }

    private void OnEnable()
    {
        // After reactivation the wing and body clips are replayed; only the city swap is applied
        // here, not the mount remap or the variant suffixes.
        WingPlay();
        if (CurClipName != null)
        {
            string act = CurClipName;
            if (isCity)
            {
                if (act.Equals(ActionState.NAME_IDLE))
                {
                    act = ActionState.NAME_IDLECITY;
                }
                else if (act.Equals(ActionState.NAME_RUN))
                {
                    act = ActionState.NAME_RUNCITY;
                }
            }
            GetComponent<Animation>().Play(act);
        }
    }
        
    /// <summary>
    /// Called by name as an animation event whose string was packed in initActData; Enum.Parse
    /// throws if the first part is not an EqualsType name.
    /// </summary>
    private void CheckStateString(string st)
    {
        string[] p = st.Split(',');
        AEventStateCheckVo ac = new AEventStateCheckVo();
        ac.eqType = (EqualsType)System.Enum.Parse(typeof(EqualsType), p[0]);
        ac.value = int.Parse(p[1]);
        ac.actionId = p[2];
        if (CheckState_(ac))
        {
            PlayAnimation(ac.actionId);
        }
    }

    /// <summary>
    /// _tempState is the left operand, e.g. Less with value 3 holds for temporary states 0, 1 and
    /// 2; a comparison type not listed gives false.
    /// </summary>
    private bool CheckState_(AEventStateCheckVo ac)
    {
        switch (ac.eqType)
        {
            case EqualsType.Equals:
                if (_tempState == ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.Less:
                if (_tempState < ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.Greater:
                if (_tempState > ac.value)
                {
                    return true;
                }
                break;
            case EqualsType.NotEqual:
                if (_tempState != ac.value)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    public bool SetState(int state_)
    {
        // Before Start the state is only held for Start to replay, and true is returned.
        if (!isStart)
        {
            _notStartState = state_;
            return true;
        }
        // Repeating the current state returns false without running any checks.
        if (_tempState == state_)
        {
            return false;
        }
		if (aRole == null || aRole.Astates == null){
			return false;
		}

        // An inactive object accepts only IDLE and RUN.
        if (!cachedObject || (!cachedObject.activeSelf && state_!= ActionState.IDLE && state_ != ActionState.RUN))
        {
            return false;
        }

        // Stored before the checks because CheckState_ reads it; true is returned whether or not a
        // check switches the clip.
        _tempState = state_;
        if (aRole.Astates.ContainsKey(CurClipName))
        {
            AState aState = aRole.Astates[CurClipName];
            foreach (AEventStateCheckVo ac in aState.AEventChanges)
            {
                if (CheckState_(ac))
                {
                    PlayAnimation(ac.actionId);
					return true;
                }
            }
        }
        return true;
    }

    private float _speed = 1.0f;

    /// <summary>
    /// 动作速度
    /// </summary>
    public float speed
    {
        set
        {
            // speed and speedAll share _speed, so either setter does nothing when the value equals
            // the one last set by the other.
            if (_speed == value)
            {
                return;
            }
            _speed = value;
            // Only the "hit" clip's speed changes here, although the value is stored as the
            // overall speed.
            foreach (AnimationState state in GetComponent<Animation>())
            {
                if (state.name == ActionState.NAME_HURT1)
                {
                    state.speed = value;
                }
            }
        }
        get
        {
            return _speed;
        }
    }

    /// <summary>
    /// 设置当前某动作的速度
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public void SetActionSpeed(string name, float value)
    {
        // Sets the first state whose name matches exactly; an unmatched name changes nothing.
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (state.name == name)
            {
                state.speed = value;
                break;
            }
        }
    }

    /// <summary>
    /// 动作速度
    /// </summary>
    public float speedAll
    {
        set
        {
            if (_speed == value)
            {
                return;
            }
            _speed = value;
            foreach (AnimationState state in GetComponent<Animation>())
            {
                state.speed = value;
            }
        }
    }

    /// <summary>
    /// 获取当前动作播放时间(会考虑加速等因素)
    /// </summary>
    /// <returns></returns>
    public float CurrAnimationTime()
    {
        // Uses the suffix rule of PlayAnimation to find the playing state; returns 0 when no clip
        // is stored.
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (NeedActionReplace)
            {
                return GetComponent<Animation>()[CurClipName + "_2"].time;
            }
            if (isRAction == 0)
            {
                return GetComponent<Animation>()[CurClipName].time;
            }
            else if (isRAction == 1)
            {
                return GetComponent<Animation>()[CurClipName + "_r"].time;
            }
            else
            {
                return GetComponent<Animation>()[CurClipName + "_r" + isRAction].time;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取指定状态的动作时间(会考虑加速等因素)
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public float getAnimationLength(int state)
    {
        // Uses the first ClipState name with this code; a code not in the table, e.g.
        // CreateRoleIdleTwo (120), gives 1, while the string overload gives 0 for a missing clip.
        foreach (string act in ClipState.Keys)
        {
            if (ClipState[act] == state)
            {
                return getAnimationLength(act);
            }
        }
        return 1;
    }

    /// <summary>
    /// 是否拥有动作
    /// </summary>
    /// <param name="clipName"></param>
    /// <returns></returns>
    public bool HasAnimation(string clipName)
    {
        // Compares full state names, so suffixed clips such as "run_r" must be named with their
        // suffix.
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (state.name == clipName)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否拥有动作
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public bool HasAnimation(int state)
    {
        // Only clips whose exact name is a ClipState key count, so a suffixed clip such as "run_r"
        // never matches.
        foreach (AnimationState astate in GetComponent<Animation>())
        {
            if (ClipState.ContainsKey(astate.name) && ClipState[astate.name] == state)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取当前动作播放时间(会考虑加速等因素)
    /// </summary>
    /// <returns></returns>
    public float getAnimationLength(string ClipName)
    {
        // An empty name or a clip missing under the current suffix gives 0.
        if (!string.IsNullOrEmpty(ClipName))
        {
            AnimationState state = null;
            if (NeedActionReplace)
            {
                state = GetComponent<Animation>()[ClipName + "_2"];
            }
            else
            {
                if (isRAction == 0)
                {
                    state = GetComponent<Animation>()[ClipName];
                }
                else if (isRAction == 1)
                {
                    state = GetComponent<Animation>()[ClipName + "_r"];
                }
                else
                {

                    state = GetComponent<Animation>()[ClipName + "_r" + isRAction];
                }
            }
            if (state != null)
            {
                return state.length;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取当前动作播放时间(会考虑加速等因素)
    /// </summary>
    /// <returns></returns>
    public float CurrAnimationLength()
    {
        // Same suffix rule as CurrAnimationTime, but returns the clip's length instead of its
        // playing time.
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (NeedActionReplace)
            {
                return GetComponent<Animation>()[CurClipName + "_2"].length;
            }
            if (isRAction == 0)
            {
                return GetComponent<Animation>()[CurClipName ].length;
            }
            else if (isRAction == 1)
            {
                return GetComponent<Animation>()[CurClipName + "_r"].length;
            }
            else
            {
                return GetComponent<Animation>()[CurClipName + "_r" + isRAction].length;
            }
        }
        return 0;
    }

    /// <summary>
    /// 设置动作裁剪方式
    /// </summary>
    /// <param name="cullingType"></param>
    public void SetCullingType(AnimationCullingType cullingType)
    {
        GetComponent<Animation>().cullingType = cullingType;
    }

    /// <summary>
    /// 立即设置为浮空状态,并播放浮空动作
    /// </summary>
    public void SetFloatImmediately()
    {
        // SetState runs first so _tempState is FLOAT when PlayAnimation runs float's own checks,
        // which may still switch to another clip.
        SetState(ActionState.FLOAT);
        PlayAnimation(ActionState.NAME_FLOAT);
    }

    public void SetHurtFlyImmediately()
    {
        SetState(ActionState.HITFLY);
        PlayAnimation(ActionState.NAME_HITFLY);
    }

    /// <summary>
    /// 立即强制设置某动作为当前动作
    /// </summary>
    /// <param name="actionName"></param>
    public void SetImmediately(string actionName)
    {
        // Only names listed in ClipState are accepted; any other name is ignored.
        if (!ClipState.ContainsKey(actionName))
        {
            return;
        }
        SetState(ClipState[actionName]);
        PlayAnimation(actionName);
    }

    /// <summary>
    /// 城里待机重置
    /// </summary>
    /// <param name="mapType"></param>
    public void CheckIsShowCityState(int roleType, int mapType,bool play = true,int force = 0)
    {
		// Only these role types on these map types count as city; force 1 or 2 then overrides the
		// result either way.
		if ((roleType == 800 || roleType == 900 || roleType == 100 || roleType == 101) &&
            (mapType == 1 || mapType == 8 || mapType == 11 || mapType == 9))
        {
            isCity = true;
        }
        else
        {
            isCity = false;
        }

        if (force == 1)
        {
            isCity = true;
        }
        else if (force == 2)
        {
            isCity = false;
        }

        // Idle is replayed only when play is true and the current state is IDLE, so the city or
        // field idle clip is swapped in at once.
        if (play && State == ActionState.IDLE)
        {
            PlayAnimation(ActionState.NAME_IDLE);
        }
    }

    void PlayArder()
    { 
    
    }
}

/// <summary>
/// Runtime form of one role entry, keyed by action name, built by initActData.
/// </summary>
class ARole
{ //动画系统定义
    public Dictionary<string, AState> Astates = new Dictionary<string, AState>();

    public string id { get; set; }
}

/// <summary>
/// The events and state checks for one action of a role.
/// </summary>
class AState
{
    public List<AEvent> AEvents = new List<AEvent>();
    public List<AEventStateCheckVo> AEventChanges = new List<AEventStateCheckVo>();

    public string name { get; set; }
}

class AEvent
{
    /// <summary>
    /// A fraction of the clip length from 0 to 1, not seconds.
    /// </summary>
    public float time { get; set; }
    public string functionName { get; set; }
    public int intParameter { get; set; }
    public string stringParameter { get; set; }
}

/// <summary>
/// Integer codes and clip names for the actions; the codes are not contiguous, and the name
/// constants are the ClipState keys and the base names that PlayAnimation adds suffixes to.
/// </summary>
public class ActionState
{
    public const int IDLE = 0;
    public const int RUN = 1;
    public const int ROLL = 2;
    public const int ATTACK1 = 3;
    public const int ATTACK2 = 4;
    public const int ATTACK3 = 5;
    public const int ATTACK4 = 6;
    public const int SKILL1 = 7;
    public const int SKILL2 = 8;
    public const int SKILL3 = 9;
    public const int HURT1 = 10;
    public const int DEATH = 11;
    public const int HITFLY = 14;
    public const int SKILL4 = 17;
    public const int Win = 18;
    public const int FLOAT = 19;

    public const int ARDER1 = 30;
    public const int WEDDING = 38;
    public const int REST1 = 111;
    public const int REST2 = 112;

    public const string NAME_IDLE = "idel";
    public const string NAME_RUN = "run";
    public const string NAME_IDLECITY = "idel_city";
    public const string NAME_RUNCITY = "run_city";
    public const string NAME_ROLL = "roll";
    public const string NAME_ATTACK1 = "attack1";
    public const string NAME_ATTACK2 = "attack2";
    public const string NAME_ATTACK3 = "attack3";
    public const string NAME_ATTACK4 = "attack4";
    public const string NAME_SKILL1 = "skill1";
    public const string NAME_SKILL2 = "skill2";
    public const string NAME_SKILL3 = "skill3";
    public const string NAME_SKILL4 = "skill4";
    public const string NAME_DEATH = "die";
    public const string NAME_HURT1 = "hit";
    public const string NAME_HITFLY = "hitfly";
    public const string NAME_FLOAT = "float";
    public const string NAME_Win = "victory";

    public const string NAME_ARDER1 = "arder1";
    public const string NAME_WEDDING = "wedding";
    //骑乘动画
    public const string NAME_RIDE_IDLE = "ride_idel";
    public const string NAME_RIDE_RUN = "ride_run";
    public const string NAME_RIDE_IDLE1 = "ride_idel1";
    public const string NAME_RIDE_RUN1 = "ride_run1";

    public const string NAME_REST1 = "rest1";
    public const string NAME_REST2 = "rest2";

    public const int CreateRoleIdleOne = 110; //坐着
    public const int CreateRoleIdleTwo = 120; //剑
    public const int CreateRoleIdleThree = 130; //斜躺
}
