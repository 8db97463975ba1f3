/*
 * Parameterless callback with no return value, for a finished batch load.
 */
namespace com.game.manager
{
	public delegate void BatchLoadCallback();
}
