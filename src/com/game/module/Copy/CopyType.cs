using UnityEngine;

namespace Com.Game.Module.Copy
{
    public enum CopyType:byte 
    {
        /// <summary>
        /// Byte-backed; Common is 0 and the default.
        /// </summary>
        Common = 0,
        Elite = 1,
        Hard=2
    }
}
