/*
 * Network bridge for the quick-return and material-return features under protocol module 78. The
 * request methods serialize their arguments with Module_78 and send them as subcommands 1 to 4.
 * NetListener maps the four reply commands to handlers that parse the message and push the result
 * into GoodsSendMode, which raises the update events that views listen to. The request3 reply also
 * opens BackMaterialsView when that view asked for the data.
 */
using System.IO;
using com.game;
using com.game.module.test;
using Proto;
using com.net.interfaces;

namespace Com.Game.Module.GoodsSend
{
    class GoodsSendControl : BaseControl<GoodsSendControl>
    {
        public GoodsSendControl() { }
        #region 重载函数

        protected override void NetListener()
        {
            // Each reply command string is bound to the handler of the matching subcommand, 78_1
            // through 78_4.
            AppNet.main.addCMD("19969", Fun_78_1);
            AppNet.main.addCMD("19970", Fun_78_2);
            AppNet.main.addCMD("19971", Fun_78_3);
            AppNet.main.addCMD("19972", Fun_78_4);
        }

        #endregion


        #region 发送协议

        /// <summary>
        /// 急速返还信息
        /// </summary>
        /// <param name="type">功能类型，1等级，2开服天数，3vip等级</param>
        public void request1(GoodsSendType type)
        {
            MemoryStream ms = new MemoryStream();
            // The enum is sent as a single byte, so values must fit in 0..255.
            Module_78.write_78_1(ms, (byte)type);
            AppNet.gameNet.send(ms, 78, 1);
        }
        /// <summary>
        /// 急速返还物品领取
        /// </summary>
        /// <param name="type">功能类型，1等级，2开服天数，3vip等级</param>
        /// <param name="id">等级id（sys_pos.level）、第几天（rewards.awards2）、vip等级（rewards.awards2）</param>
        public void request2(GoodsSendType type, byte id)
        {
            MemoryStream ms = new MemoryStream();
            Module_78.write_78_2(ms, (byte)type, id);
            AppNet.gameNet.send(ms, 78, 2);
        }

        /// <summary>
        /// 材料加急信息
        /// </summary>
        public void request3()
        {
            MemoryStream ms = new MemoryStream();
            Module_78.write_78_3(ms);
            AppNet.gameNet.send(ms, 78, 3);
        }

        /// <summary>
        /// 材料加急获取
        /// 1武神印2座骑3时装
        /// </summary>
        public void request4(byte type)
        {
            MemoryStream ms = new MemoryStream();
            Module_78.write_78_4(ms, type);
            AppNet.gameNet.send(ms, 78, 4);
        }
        #endregion

        #region 监听协议
        /// <summary>
        /// 急速返还信息   返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_78_1(INetData data)
        {
            GoodsSendInfoMsg_78_1 msg = new GoodsSendInfoMsg_78_1();
            // The mode replaces the whole state table for the message's type and raises UPDATE_1.
            msg.read(data.GetMemoryStream());
            Singleton<GoodsSendMode>.Instance.UpdateSendInfo(msg);
        }

        /// <summary>
        /// 急速返还领取    返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_78_2(INetData data)
        {
            GoodsSendGetMsg_78_2 msg = new GoodsSendGetMsg_78_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code leaves the mode untouched, so the entry keeps its old state and the
            // claim can be retried.
            if (msg.code != 0)
            { //请求发送失败
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The mode marks the entry as claimed (state 3) before the success message is shown.
            Singleton<GoodsSendMode>.Instance.GetGoodsSendSucced(msg);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GoodsSendControl_100"));
        }

        /// <summary>
        /// 材料加急信息 返还
        /// </summary>
        /// <param name="data"></param>
        private void Fun_78_3(INetData data)
        {
            GoodsSendMaterialInfoMsg_78_3 msg = new GoodsSendMaterialInfoMsg_78_3();
            msg.read(data.GetMemoryStream());
            // The mode's list is replaced and UPDATE_3 is raised whether or not the view is
            // waiting.
            Singleton<GoodsSendMode>.Instance.UpdateBackInfo(msg.info);
            // True only after BackMaterialsView.RequestDataAfterOpenView, which is how the view
            // gets opened after its data arrives.
            if (Singleton<BackMaterialsView>.Instance.waitingData) //点击主界面按钮打开界面
            {
                Singleton<BackMaterialsView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// 材料加急获取返回
        /// </summary>
        private void Fun_78_4(INetData data)
        {
            GoodsSendMaterialGetMsg_78_4 msg = new GoodsSendMaterialGetMsg_78_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            { //请求发送失败
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The mode marks the type as claimed and raises UPDATE_4 with the type, which redraws
            // that one panel in BackMaterialsView.
            Singleton<GoodsSendMode>.Instance.GetBackAwardSucced(msg.type);
        }
        #endregion
    }
}
