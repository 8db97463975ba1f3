using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TaskTests
    {
        [Fact]
        public void ATaskDrawFromTheServerShowsItsAwardsAndTurningACardAsksForIt()
        {
            // A draw of type 1 pushed on entering: 2 of goods 1001, 1 of goods 1002, equipment 200001.
            StringWriter log = new StringWriter();
            GameServer.Server server = Client.Serve(Client.World + "reply 6.20 [ u32 1001 u32 2 | u32 1002 u32 1 | u32 200001 u32 1 ] u8 1\n", log);
            try
            {
                Client.EnterWorld(server);
                GameObject view = null;
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/TaskDrawView")) != null && view.activeSelf);
                EngineLoop.Frames(30);

                string[] names = Enumerable.Range(1, 3).Select(i => view.transform.Find("cards/" + i + "/kapai/itemName").GetComponent<UILabel>().text).ToArray();
                Assert.Equal(new[] { "equip_200001", "item_1001", "item_1002" }, names.OrderBy(n => n));
                Assert.False(view.transform.Find("win/bottom/btn_close").gameObject.activeSelf);

                // Shuffled, the first card turned is free and asks for its award; the others cost 20.
                EngineLoop.click(view.transform.Find("win/bottom/btn_turnover").gameObject);
                EngineLoop.Wait(3);
                EngineLoop.click(view.transform.Find("cards/2/Beimian").gameObject);
                Client.Frames(() => log.ToString().Contains("request 6.20"));
                Assert.Contains("request 6.20", log.ToString());
                Assert.Equal("20", view.transform.Find("cards/1/price/txt").GetComponent<UILabel>().text);
                EngineLoop.click(view.transform.Find("win/bottom/btn_close").gameObject);
                EngineLoop.Frames(1);
                Assert.False(view);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
