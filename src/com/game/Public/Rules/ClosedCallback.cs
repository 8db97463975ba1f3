/*
 * Parameterless close callback, a separate type from the same-named Confirm delegate.
 */
namespace com.game.Public.Rules
{
	public delegate void ClosedCallback();
}
