/*
 * Keeps BossBookMode's list of key/value entries in step with two server messages. Message 22273
 * replaces the whole list, and 22274 changes the value of one entry. After either one, the handler
 * calls UpdateHhhd and raises DataUpdateWithParam: code 1 after a full load, and code 2 with the
 * id and level after an upgrade.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookControl : BaseControl<BossBookControl>
    {
        #region 构造函数
        public BossBookControl()
        {
        }
        #endregion

        protected override void NetListener()
        {
            AppNet.main.addCMD("22273", Fun_87_1);
            AppNet.main.addCMD("22274", Fun_87_2);
        }

        private void Fun_87_1(INetData data)
        {
            var msg = new BossHandbookInfoMsg_87_1();
            msg.read(data.GetMemoryStream());
            Singleton<BossBookMode>.Instance.ListBossBooks = msg.list;
            Singleton<BossBookMode>.Instance.UpdateHhhd();
            Singleton<BossBookMode>.Instance.DataUpdateWithParam(1, null);
        }

        private void Fun_87_2(INetData data)
        {
            var msg = new BossHandbookUpgradeMsg_87_2();
            msg.read(data.GetMemoryStream());
            // A non-zero code stops the handler before any state changes, so neither the list nor
            // the listeners see a failed upgrade.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            var bossBooks = Singleton<BossBookMode>.Instance.ListBossBooks;
            bool exist = false;
            // Only the first entry whose key equals the id is updated. An id not yet present is
            // appended: for example, id 5 at level 2 with no key 5 in the list adds {5, 2}.
            foreach (var item in bossBooks)
            {
                if (item.key == msg.id)
                {
                    item.val = msg.lvl;
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                var keyValue = new PCustomDataType.PKeyValue();
                keyValue.key = msg.id;
                keyValue.val = msg.lvl;
                bossBooks.Add(keyValue);
            }
            Singleton<BossBookMode>.Instance.UpdateHhhd();
            Singleton<BossBookMode>.Instance.DataUpdateWithParam(2, new uint[] { msg.id, msg.lvl });
        }
    }
}
