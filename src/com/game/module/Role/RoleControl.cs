using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>The goods replies of the worn-equipment store (GoodsConst.REPOS_EQUIP) fill RoleMode.</summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        private const byte EquipStore = 2;

        protected override void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            if (msg.repos == EquipStore) RoleMode.Instance.UpdateEquipList(msg.goodsInfo);
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == EquipStore) RoleMode.Instance.DeleteEquips(msg.id);
        }
    }
}
