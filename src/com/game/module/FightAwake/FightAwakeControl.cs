/*
 * Links the fight-spirit feature to the network. It binds four incoming message keys to handlers
 * that parse the module 108 replies, and its public methods write and send the matching requests.
 * A reply with a non-zero code shows an error and stops. A successful reply hands its data to
 * FightAwakeMode, which stores it and notifies views. UpgradeSkill opens a waiting view that the
 * upgrade reply handler closes.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.FightAwake
{
    class FightAwakeControl : BaseControl<FightAwakeControl>
    {
        
        protected override void NetListener()
        {
            AppNet.main.addCMD("27649", Fun_108_1);
            AppNet.main.addCMD("27650", Fun_108_2);
            AppNet.main.addCMD("27651", Fun_108_3);
            AppNet.main.addCMD("27652", Fun_108_4);
        }

        private void Fun_108_4(INetData data)
        {
            // Closed before parsing, so the waiting view opened by UpgradeSkill goes away on
            // failure as well as on success.
            Singleton<WaitingView>.Instance.CloseView();

            FightSpiritUpgradeSkillMsg_108_4 msg = new FightSpiritUpgradeSkillMsg_108_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            
            Singleton<FightAwakeMode>.Instance.OnUpgradeSkill(msg);
        }

        private void Fun_108_3(INetData data)
        {
            FightSpiritWorkMsg_108_3 msg = new FightSpiritWorkMsg_108_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The mode both records the working spirit and updates each spirit's state from these
            // values.
            Singleton<FightAwakeMode>.Instance.UpdateWork(msg.fsId, msg.state, msg.work);
        }

        private void Fun_108_2(INetData data)
        {
            FightSpiritActiveMsg_108_2 msg = new FightSpiritActiveMsg_108_2();
            msg.read(data.GetMemoryStream());

            // Only failures are handled here; a successful activation changes no state in this
            // handler.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_108_1(INetData data)
        {
            // The info reply has no result code and is always passed to the mode.
            FightSpiritInfoMsg_108_1 msg = new FightSpiritInfoMsg_108_1();
            msg.read(data.GetMemoryStream());

            Singleton<FightAwakeMode>.Instance.UpdateFightSpiritList(msg.list);
        }

        public void GetInfo()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_108.write_108_1(stream);
            AppNet.gameNet.send(stream, 108, 1);
        }

        public void SetActive(uint fsId)
        {
            // Each request writes its arguments into a fresh stream and sends it with module 108
            // and its own command number.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_108.write_108_2(stream, fsId);
            AppNet.gameNet.send(stream, 108, 2);
        }

        public void SetWork(byte opt, uint fsId)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_108.write_108_3(stream, opt, fsId);
            AppNet.gameNet.send(stream, 108, 3);
        }

        public void UpgradeSkill(uint fsId, uint skillId, bool isAutoBuy)
        {
            //添加waiting, 在消息处理那里先关闭waiting
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_108.write_108_4(stream, fsId, skillId, isAutoBuy);
            AppNet.gameNet.send(stream, 108, 4);
        }
    }
}
