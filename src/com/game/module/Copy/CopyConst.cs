/*
 * Declares an empty internal class with no members and no behavior.
 */
namespace Com.Game.Module.Copy
{
    class CopyConst
    {
    }
}
