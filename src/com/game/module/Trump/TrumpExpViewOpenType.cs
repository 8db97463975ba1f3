/*
 * Internal open modes: NONE 0, BY_GOODSID 1, BY_TRUMPID 2.
 */
namespace Com.Game.Module.Trump
{
    internal enum TrumpExpViewOpenType
    {
        NONE = 0,

        BY_GOODSID = 1,

        BY_TRUMPID = 2
    }
}
