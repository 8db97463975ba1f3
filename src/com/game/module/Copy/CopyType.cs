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
        Hard=2,
        /// <summary>Personal, guild and activity copies and the VIP copy: values chosen after Hard.</summary>
        PERSON = 3,
        GUILD = 4,
        ACITIVE = 5,
        TYPE_VIPCOPY = 6
    }
}
