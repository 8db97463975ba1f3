using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    /// <summary>The recycle shop's quote (5_13): the total price the goods are taken back for.</summary>
    public class RecycleShopControl : BaseControl<RecycleShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("1293", Fun_5_13);
        }

        /// <summary>Asks for the quote (5_13, no fields).</summary>
        public void RequestRecycleInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_5.write_5_13(msdata);
            AppNet.gameNet.send(msdata, 5, 13);
        }

        private void Fun_5_13(INetData data)
        {
            GoodsRecycleInfoMsg_5_13 msg = new GoodsRecycleInfoMsg_5_13();
            msg.read(data.GetMemoryStream());
            Singleton<RecycleShopView>.Instance.ShowPrice(msg.price);
        }
    }
}
