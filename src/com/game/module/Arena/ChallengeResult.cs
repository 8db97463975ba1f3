/*
 * Arena challenge outcome as a byte; Success is 0, Fail is 1.
 */
using UnityEngine;

namespace Com.Game.Module.Arena
{
    public enum ChallengeResult : byte
    {
        Success,
        Fail
    }
}
