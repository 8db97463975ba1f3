using System.Collections.Generic;

namespace com.game.module.api
{
    /// <summary>
    /// The animation event data as ActionMgr reads it from its binary table: the names of the
    /// functions that events call, and the states of each role asset by name.
    /// </summary>
    public class ActionDataVo
    {
        public List<string> functionList;
        public Dictionary<string, ARoleVo> roleList;
    }

    public class ARoleVo
    {
        public string assetName;
        public Dictionary<string, AStateVo> Astates;
    }

    /// <summary>One animation state: its timed events and the checks that switch to another clip.</summary>
    public class AStateVo
    {
        public string name;
        public List<AEventVo> AEvents;
        public List<AEventStateCheckVo> AEventChanges;
    }

    /// <summary>An event at a time of a clip, calling functionList[functionIndex] with its parameters.</summary>
    public class AEventVo
    {
        public float time;
        public int functionIndex;
        public int intParameter;
        public string stringParameter;
        public AEventStateCheckVo aEventChange;
    }

    /// <summary>Plays the clip actionId when the role's state compares with value as eqType says.</summary>
    public class AEventStateCheckVo
    {
        public EqualsType eqType;
        public int value;
        public string actionId;
    }
}
