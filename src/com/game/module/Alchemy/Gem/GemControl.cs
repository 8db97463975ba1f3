/*
 * Sends gem-carving requests and handles their replies. Cut writes equipment id, stone id and an
 * auto-buy byte into a module 14/40 message. The reply handler registered in NetListener reports
 * success to GemMode with the new item id and shows a localized message naming the item. On
 * failure, it shows the error and notifies GemMode with code 2 and null.
 */
using System.IO;

using Com.Game.Module.Role;

using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.net.interfaces;

using Proto;

namespace com.game.module.Alchemy.Gem
{
    class GemControl:BaseControl<GemControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD("3624", Fun_14_40);
        }

        void Fun_14_40(INetData receiveData)
        {
            SmeltGemCarveMsg_14_40 getMsg = new SmeltGemCarveMsg_14_40();
            getMsg.read(receiveData.GetMemoryStream());
            if (getMsg.code == 0)
            {
                Singleton<GemMode>.Instance.DataUpdateWithParam(1, getMsg.newid);
                var goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(getMsg.newid);
                // The success message is skipped when the new id has no item config; GemMode is
                // still notified first.
                if (goodsVo != null)
                {
                    MessageManager.Show(string.Format(global::LanguageManager.GetWord("GemControl_100"), goodsVo.name),
                        MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(getMsg.code);
                Singleton<GemMode>.Instance.DataUpdateWithParam(2, null);
                
            }
        }

        public void Cut(uint equipId, uint stoneId, bool isAutoBuy)
        {
            // true is sent as 1, false as 0.
            byte autoBuy = (byte) (isAutoBuy == true ? 1 : 0);
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_40(stream, equipId, stoneId, autoBuy);
            AppNet.gameNet.send(stream, 14, 40);
        }

    }
}
