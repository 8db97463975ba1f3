/*
 * Connects the shop screen to the game server. GetInfo and Buy write requests into a MemoryStream
 * and send them on module 5, commands 18 and 19. The handlers registered in NetListener decode the
 * replies and pass them to the ShopMode singleton.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using com.game.manager;
using com.game.data;
using Proto;

namespace Assets.Scripts.com.game.module.Shop
{
	internal class ShopControl : BaseControl<ShopControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("1298",Fun_5_18);
			AppNet.main.addCMD("1299",Fun_5_19);
		}

		private void Fun_5_18(INetData receiveData)
		{
			GoodsNpcShopInfoMsg_5_18 msg = new GoodsNpcShopInfoMsg_5_18();
			msg.read(receiveData.GetMemoryStream());
			Singleton<ShopMode>.Instance.UpdateShopInfo(msg.list);
		}

		private void Fun_5_19(INetData receiveData)
		{
			GoodsBuyNpcShopGoodsMsg_5_19 msg = new GoodsBuyNpcShopGoodsMsg_5_19();
			msg.read(receiveData.GetMemoryStream());
			// A code of zero means the purchase succeeded, so the success text is shown and the
			// model is told which shop entry was bought. Any other code goes to the error display.
			if (msg.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("ShopControl_100"), MessageManager.ShowType.NORMAL);
				Singleton<ShopMode>.Instance.UpdateShopBuy(msg.id);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		internal void GetInfo(ShopMode.Type type)
		{
			MemoryStream stream = new MemoryStream();
			// The shop type enum is written as its single byte value; for example, Normal is sent
			// as 1.
			Module_5.write_5_18(stream, (byte)type);
			AppNet.gameNet.send(stream, 5, 18);
		}

		internal void Buy(ushort id, uint goodsId, ushort num)
		{
			MemoryStream stream = new MemoryStream();
			Module_5.write_5_19(stream, id, goodsId, num);
			AppNet.gameNet.send(stream, 5, 19);
		}
	}
}
