 
/*
 * Parameterless callback with no return value, invoked for a click in this namespace.
 */
namespace com.game.Public.Confirm
{
    public delegate void ClickCallback();
}
