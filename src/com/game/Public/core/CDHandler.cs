/*
 * Callback that is handed a CDAction and returns nothing to the caller.
 */
namespace com.game.Public.core
{
    public delegate void CDHandler(CDAction cdAction);
}
