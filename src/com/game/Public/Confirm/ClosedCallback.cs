/*
 * Parameterless callback with no return value, invoked for a close in this namespace.
 */
namespace com.game.Public.Confirm
{
	public delegate void ClosedCallback();
}
