/*
 * Singleton shell with an empty constructor; it holds no state or behavior.
 */
using UnityEngine;
using Com.Game.Module.Tips;
using com.game.module.test;
using com.game.manager;
using com.game.vo;

public class TipsView : Singleton<TipsView>
{
    public TipsView()
    {
       
    }
}
