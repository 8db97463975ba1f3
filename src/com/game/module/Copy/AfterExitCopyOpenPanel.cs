/*
 * Holds a panel id and its untyped open data, as a value type.
 */
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public struct AfterExitCopyOpenPanel
    {
        public int PanelId;
        public object PanelData;
    }
}
