/*
 * Extends IView with TryOpen, which takes the BattleView and returns a bool.
 */
using com.game.module.battle;
using com.game.module.test;

public interface BattleViewNode:IView
{
    bool TryOpen(BattleView battle);
}
