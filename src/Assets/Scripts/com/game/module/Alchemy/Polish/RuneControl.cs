/*
 * Sends gem inlay, removal, upgrade and one-key upgrade requests for equipment, and handles the
 * server's replies. Each request writes its arguments with Proto.Module_14 into a new MemoryStream
 * and sends it as module 14, sub-command 21 to 24. NetListener registers the matching reply
 * handlers, keyed "3605" to "3608" in the same order. Every handler reads the reply, shows the
 * error and stops on a nonzero code, and otherwise notifies the shared RuneMode singleton so that
 * its listeners can refresh.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;


namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class RuneControl : BaseControl<RuneControl>
    {
        /// <summary>
        /// Must run before any reply arrives; without it the Fun_14_2x handlers are never called
        /// and RuneMode never learns of a result.
        /// </summary>
        protected override void NetListener()
        {
            global::com.game.AppNet.main.addCMD("3605", Fun_14_21);
            global::com.game.AppNet.main.addCMD("3606", Fun_14_22);
            global::com.game.AppNet.main.addCMD("3607", Fun_14_23);
            global::com.game.AppNet.main.addCMD("3608", Fun_14_24);
        }

        /// <summary>
        /// Sends the one-key upgrade as sub-command 24. opt and gemList are passed through
        /// unchanged, and Fun_14_24 later checks the reply's opt.
        /// </summary>
        public void OnOneKey(uint id, byte opt, List<PCustomDataType.POneKeyGemUpgrade> gemList)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_14.write_14_24(stream, id, opt, gemList);
            global::com.game.AppNet.gameNet.send(stream, 14, 24);

        }

        #region 宝石镶嵌
        /// <summary>
        /// 请求镶嵌宝石
        /// </summary>
        public void request14_21(uint id, uint stoneid)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_14.write_14_21(stream, id, stoneid);
            global::com.game.AppNet.gameNet.send(stream, 14, 21);
        }

        public void Fun_14_21(global::com.net.interfaces.INetData receiveData)
        {
            Proto.SmeltInlayMsg_14_21 getsInfo = new Proto.SmeltInlayMsg_14_21();
            getsInfo.read(receiveData.GetMemoryStream());
            // A nonzero code means the inlay failed, so the error is shown and RuneMode is left
            // untouched.
            if (getsInfo.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(getsInfo.code);
                return;
            }
            Singleton<RuneMode>.Instance.runeTakeOnSuccse();
        }
        #endregion

        #region 卸下宝石

        /// <summary>
        /// 请求卸下宝石
        /// </summary>
        /// <param name="id">装备ID</param>
        /// <param name="stoneid">宝石id</param>
        public void request14_22(uint id, uint stoneid)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_14.write_14_22(stream, id, stoneid);

            global::com.game.AppNet.gameNet.send(stream, 14, 22);
        }

        /// <summary>
        /// 返回卸下宝石
        /// </summary>
        /// <param name="receiveData"></param>
        public void Fun_14_22(global::com.net.interfaces.INetData receiveData)
        {
            Proto.SmeltRemoveMsg_14_22 getsInfo = new Proto.SmeltRemoveMsg_14_22();
            getsInfo.read(receiveData.GetMemoryStream());

            if (getsInfo.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(getsInfo.code);
                return;
            }
            Singleton<RuneMode>.Instance.runeTakeOffSuccse();
        }
        #endregion

        #region 升级宝石
        /// <summary>
        /// 请求升级宝石
        /// </summary>
        /// <param name="id">装备ID</param>
        /// <param name="stoneid">宝石Id</param>
        /// <param name="upgradeid">宝石升级Id</param>
        public void request14_23(uint id, uint stoneid, uint upgradeid)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_14.write_14_23(stream, id, stoneid, upgradeid);
            global::com.game.AppNet.gameNet.send(stream, 14, 23);
        }

        /// <summary>
        /// 返回升级宝石
        /// </summary>
        /// <param name="receiveData"></param>
        public void Fun_14_23(global::com.net.interfaces.INetData receiveData)
        {
            Proto.SmeltGemUpgradeMsg_14_23 getsInfo = new Proto.SmeltGemUpgradeMsg_14_23();
            getsInfo.read(receiveData.GetMemoryStream());

            if (getsInfo.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(getsInfo.code);
                return;
            }

            Singleton<RuneMode>.Instance.runeUpSuccse();
        }
        #endregion

        #region 一键升级宝石
        /// <summary>
        /// Unlike the other handlers, this one notifies RuneMode through DataUpdate with
        /// UPDATE_CODE_4 rather than through a dedicated success method.
        /// </summary>
        public void Fun_14_24(global::com.net.interfaces.INetData receiveData)
        {
            Proto.SmeltOneKeyGemMsg_14_24 getsInfo = new Proto.SmeltOneKeyGemMsg_14_24();
            getsInfo.read(receiveData.GetMemoryStream());
            if (getsInfo.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(getsInfo.code);
                return;
            }
            // The extra message appears only for opt 3, and other options update silently. The
            // code test here always holds, because nonzero codes have already returned above.
            if (getsInfo.opt == 3 && getsInfo.code == 0)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("RuneControl_100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }

            Singleton<RuneMode>.Instance.DataUpdate(Singleton<RuneMode>.Instance.UPDATE_CODE_4);

        }
        #endregion
    }
}
