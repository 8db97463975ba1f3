/*
 * Preloader contract: a coroutine-style loader step plus a url lookup.
 */
using System.Collections.Generic;
using com.game.manager;

namespace com.game.preloader
{
    public interface IPreloader
    {
        /// <summary>
        /// Returns a non-generic IEnumerator, so callers step it, as a Unity coroutine does.
        /// </summary>
        System.Collections.IEnumerator PreloadResource(AssetBundleLoader loader);

        bool HasResource(string url);
    }
}
