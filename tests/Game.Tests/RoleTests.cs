using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RoleTests
    {
        [Fact]
        public void EquipmentPushedOnEnteringFillsTheRoleViewsSlots()
        {
            // Pushed on entering: the worn store (2) holds equipment 200001 (goods 601), whose position is 1.
            GameServer.Server server = Client.Serve(Client.World + "reply 5.1 u8 2 [ u32 200001 u16 1 [ ] u32 601 u8 1 u32 0 u32 0 u8 0 [ ] u32 0 ]\n");
            RoleView view = Singleton<RoleView>.Instance;
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => RoleMode.Instance.GetCurEquipSetList(0).Count > 0);
                view.OpenProView();
                const string slots = "ViewTree/MiddleLayer/RoleView/Property/EquipList/Background/left/";
                Client.Frames(() => EngineLoop.Find(slots + "1")?.GetComponent<ItemContainer>()?.GoodsInfo != null);

                Assert.Equal(0, GoodsMode.Instance.getGoodsCountInBag(200001));
                Assert.Equal(601u, EngineLoop.Find(slots + "1").GetComponent<ItemContainer>().GoodsInfo.id);
                Assert.Equal("", EngineLoop.Find(slots + "1/pos").GetComponent<UILabel>().text);
                Assert.Equal(LanguageManager.GetWord("Equip.Pos2"), EngineLoop.Find(slots + "2/pos").GetComponent<UILabel>().text);
                Assert.Equal("30 hero", view.FindInChild<UILabel>("Property/EquipList/Background/rname").text);
            }
            finally
            {
                view.CloseView();
                // Takes the pushed equipment off again, as a 5.2 removal does, for the tests after.
                RoleMode.Instance.DeleteEquips(new System.Collections.Generic.List<uint> { 601 });
                Client.Stop(server);
            }
        }
    }
}
