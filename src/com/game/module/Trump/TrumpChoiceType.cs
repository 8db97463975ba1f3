/*
 * Scenes a pet choice is made for, as byte values 0 to 17, with None as 0, the default. The five
 * guild boss slots run from 9 to 13 in order, so OnGuildBoss1 + n - 1 gives slot n.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 珍兽选择切换场景
    /// </summary>
    public enum TrumpChoiceType : byte
    {
        None = 0,
        OnCopy = 1,
        OnArena = 2,
        OnAdvance = 3,
        OnArenaDef = 4,
        OnClimbTower = 5,
        OnExploration = 6,
        OnBoss = 7,
        OnGuard = 8,
        OnGuildBoss1 = 9,
        OnGuildBoss2 = 10,
        OnGuildBoss3 = 11,
        OnGuildBoss4 = 12,
        OnGuildBoss5 = 13,
        OnSummonBoss = 14,
        OnFiveRefine=15,//五灵炼化
        OnPvpDuel=16,//五灵切磋
        OnTeamCopy = 17//五灵组队副本
    }
}
