/*
 * Checks the asset manager's loading without a server. A load calls back on a later frame, a
 * second load of the same url returns the same object, and a retained url leaves the cache once
 * every retain has been released. A batch load calls its callback once, after all its parts.
 * Frames are advanced by hand with EngineLoop.Frames, enough for each load to answer.
 */
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Drives the engine's frame loop, which is shared: tests that run frames go in one collection.
    [Collection("Engine")]
    public class ResourcesTests
    {
        [Fact]
        public void LoadAnswersOnALaterFrameAndFromTheCacheTheSecondTime()
        {
            GameObject first = null, second = null;
            AssetManager.Instance.LoadAsset<GameObject>("UI/ResTest/Cached.assetbundle", obj => first = obj);
            // No answer on the calling frame: the callback waits for the loop.
            Assert.Null(first);
            EngineLoop.Frames(2);
            Assert.NotNull(first);

            AssetManager.Instance.LoadAsset<GameObject>("UI/ResTest/Cached.assetbundle", obj => second = obj);
            Assert.Null(second);
            EngineLoop.Frames(2);
            // The same object again, so the second load came from the cache.
            Assert.Same(first, second);
        }

        [Fact]
        public void TheLastReleaseOfARetainedUrlDropsItFromTheCache()
        {
            const string url = "Effect/UI/ResTest.assetbundle";
            GameObject first = null, again = null;
            AssetManager.Instance.LoadAsset<GameObject>(url, obj => first = obj);
            EngineLoop.Frames(2);
            AssetManager.Instance.retainUrl(url);
            // Two retains: the first release leaves one and keeps the url cached; the second
            // brings the count to zero and drops it.
            AssetManager.Instance.retainUrl(url);

            AssetManager.Instance.releaseUrl(url, false);
            AssetManager.Instance.LoadAsset<GameObject>(url, obj => again = obj);
            EngineLoop.Frames(2);
            Assert.Same(first, again);

            AssetManager.Instance.releaseUrl(url, false);
            AssetManager.Instance.LoadAsset<GameObject>(url, obj => again = obj);
            EngineLoop.Frames(2);
            // A different object shows the url was loaded afresh.
            Assert.NotSame(first, again);
        }

        [Fact]
        public void ABatchLoadFinishesOnceAllItsPartsHave()
        {
            int finished = 0;
            // finished counts callback calls; 1 after three frames shows it ran once for both
            // parts.
            BatchLoader.Load(new List<string> { "Model/ResTest/A.assetbundle", "Model/ResTest/B.assetbundle" }, () => finished++);
            Assert.Equal(0, finished);
            EngineLoop.Frames(3);
            Assert.Equal(1, finished);
        }
    }
}
