/*
 * Declares an empty class with no members and no behavior.
 */
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.module.copy;


namespace Assets.Scripts.com.game.module.copy
{
    class CopyDamageRate
    {
    }
}
