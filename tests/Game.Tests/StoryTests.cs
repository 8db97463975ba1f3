/*
 * Runs the wedding story with a callback. The shipped data carries no story script, so the story
 * must end at once, run the callback, leave no entries and clear MapMode.InStory.
 */
using com.game;
using com.game.module.map;
using Com.Game.Module.Story;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StoryTests
    {
        [Fact]
        public void TheWeddingStoryWithNoStoryScriptShippedEndsAtOnceAndRunsItsEnd()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                bool ended = false;
                // The callback is the only signal that the story ended; the wait below stops on
                // it.
                Singleton<StoryControl>.Instance.MarryStart(() => ended = true);
                Client.Frames(() => ended);

                Assert.True(ended);
                Assert.Empty(Singleton<StoryMode>.Instance.Entries);
                Assert.False(MapMode.InStory);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
