/*
 * Declares an internal class TrumpUseExpItemView with no members.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpUseExpItemView
    {
    }
}
