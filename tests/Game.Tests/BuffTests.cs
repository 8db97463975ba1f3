using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Buff;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BuffTests
    {
        [Fact]
        public void OwnBuffsAskedOnEnteringGoToThePlayerWithTheirEndTime()
        {
            // The shipped timed buff 110001 (type 1), 30 s left.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                List<int> codes = new List<int>();
                float handled = 0;
                Singleton<BuffMode>.Instance.dataUpdated += (sender, code) => { codes.Add(code); if (code == Singleton<BuffMode>.Instance.UPDATE_ME_BUFF) handled = Time.realtimeSinceStartup; };
                Client.EnterWorld(server);
                Client.Frames(() => codes.Contains(Singleton<BuffMode>.Instance.UPDATE_ME_BUFF));

                BuffData buff = Assert.Single(MeVo.instance.Buffer);
                Assert.Equal(110001u, buff.id);
                // A timed buff's seconds become milliseconds, and its end is that far from its coming.
                Assert.Equal(30000u, buff.pBuff.val);
                Assert.InRange(buff.endTime - handled, 29f, 30.01f);
                // A buff of the whole game (id 110000 on): the main screen's buff icon lists it.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/buff/buffIcon");
                Assert.Equal("[279800]buff_110001[-]", Singleton<GlobalBuffView>.Instance.FindInChild<ItemAsynCreater>("list/panel/grid").itemList[0].transform.Find("lab_name").GetComponent<UILabel>().text);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
