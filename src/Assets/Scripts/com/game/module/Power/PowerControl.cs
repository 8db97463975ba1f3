/*
 * Sends the module 56 power requests and handles the server's seven replies, turning them into
 * updates on PowerMode. Handlers are registered under command strings equal to 56 × 256 plus the
 * sub-command, so 14337 is 56/1 and 14343 is 56/7, and registration also prefetches both kinds of
 * bag data. Once bag data has been received, request1 answers from cache by raising PowerMode's
 * update directly instead of sending; OnReConnect clears the flags so the next call fetches again.
 * Replies that carry a non-zero code show that error and stop.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerControl : BaseControl<PowerControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("14337", Fun_56_1);
            AppNet.main.addCMD("14338", Fun_56_2);
            AppNet.main.addCMD("14339", Fun_56_3);
            AppNet.main.addCMD("14340", Fun_56_4);
            AppNet.main.addCMD("14341", Fun_56_5);
            AppNet.main.addCMD("14342", Fun_56_6);
            AppNet.main.addCMD("14343", Fun_56_7);

            // Type 2 is requested before type 1, and both replies arrive through Fun_56_1.
            request1(2);
            request1(1);
        }


        /// <summary>
        /// 当前有没有获取过血脉背包数据
        /// </summary>
        bool hadGetBloodBagData = false;
        /// <summary>
        /// 当前有没有获取过背包数据
        /// </summary>

        bool hadGetBagData = false;
        /// <summary>
        /// forceReuqest bypasses the cache. Otherwise, a type whose data is already held just
        /// raises that type's PowerMode update code, and every other case sends 56/1 with the type.
        /// </summary>
        public void request1(byte type = 1, bool forceReuqest=false)
        {
            if (!forceReuqest&&hadGetBagData && type == 1)
            {
                PowerMode.Instance.DataUpdate(PowerMode.Instance.UPDATE_CODE_1);
                return;
            }

            if (!forceReuqest && hadGetBloodBagData && type == 2)
            {
                PowerMode.Instance.DataUpdate(PowerMode.Instance.UPDATE_CODE_1_2);
                return;
            }

            MemoryStream stream = new MemoryStream();
            Module_56.write_56_1(stream, type);
            AppNet.gameNet.send(stream, 56, 1);
        }


        /// <summary>
        /// Call after reconnecting so the cache flags no longer stop request1 from asking the
        /// server.
        /// </summary>
        public void OnReConnect()
        {
            hadGetBloodBagData = false;
            hadGetBagData = false;
        }

        private void Fun_56_1(INetData data)
        {
            PowerInfoMsg_56_1 msg = new PowerInfoMsg_56_1();
            msg.read(data.GetMemoryStream());
            // Type 1 replaces the whole bag and marks it as received, while any other type updates
            // the equipped powers. Tips are flagged for a recheck in both cases.
            if (msg.type == 1)
            {

                PowerMode.Instance.UpdateAllBagData(msg.list);
                hadGetBagData = true;
            }
            else
            {
               PowerMode.Instance.UpdateEquipedPower(msg.list);
            }
            PowerMode.Instance.NeedReCheckTips = true;
        }

        private void Fun_56_2(INetData data)
        {
            PowerUpdateMsg_56_2 msg = new PowerUpdateMsg_56_2();
            msg.read(data.GetMemoryStream());
            PowerMode.Instance.UpdatePartData(msg.list);
            // isSpec adds a notice on top of the partial bag update.
            if (msg.isSpec)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerControl_100"));
            }
            PowerMode.Instance.NeedReCheckTips = true;
        }

        public void request3(byte repos, List<uint> list)
        {
            MemoryStream stream = new MemoryStream();
            Module_56.write_56_3(stream, repos, list);
            AppNet.gameNet.send(stream, 56, 3);
        }

        private void Fun_56_3(INetData data)
        {
            PowerRemoveMsg_56_3 msg = new PowerRemoveMsg_56_3();
            msg.read(data.GetMemoryStream());
            PowerMode.Instance.DeletePowerData(msg);
            PowerMode.Instance.NeedReCheckTips = true;
        }

        public void request4(byte repos, uint id, byte replaceType)
        {
            MemoryStream stream = new MemoryStream();
            Module_56.write_56_4(stream, repos, id, replaceType);
            AppNet.gameNet.send(stream, 56, 4);
        }

        private void Fun_56_4(INetData data)
        {
            PowerInlayMsg_56_4 msg = new PowerInlayMsg_56_4();
            msg.read(data.GetMemoryStream());
            // Only a zero code reaches embedSucced.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            PowerMode.Instance.embedSucced();
        }

        public void request5(byte repos)
        {
            MemoryStream stream = new MemoryStream();
            Module_56.write_56_5(stream, repos);
            AppNet.gameNet.send(stream, 56, 5);
        }

        private void Fun_56_5(INetData data)
        {
            PowerOneKeyInlayMsg_56_5 msg = new PowerOneKeyInlayMsg_56_5();
            msg.read(data.GetMemoryStream());
            // Only a zero code reaches embedAllSucced.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            PowerMode.Instance.embedAllSucced();
        }
 
        public void request6(byte repos, uint id, List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream stream = new MemoryStream();
            Module_56.write_56_6(stream, repos, id, list);
            AppNet.gameNet.send(stream, 56, 6);
        }

        private void Fun_56_6(INetData data)
        {
            PowerEatMsg_56_6 msg = new PowerEatMsg_56_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private byte showTips;
        /// <summary>
        /// _showTips picks the reply message: 0 shows none, 1 shows PowerControl_200, 2 shows
        /// PowerControl_300. It is held in one field, so a reply reads the value from the most
        /// recent call.
        /// </summary>
        public void request7(uint powerId, ushort num,byte _showTips = 0)
        {
            this.showTips = _showTips;
            MemoryStream stream = new MemoryStream();
            Module_56.write_56_7(stream, powerId, num);
            AppNet.gameNet.send(stream, 56, 7);
        }

        private void Fun_56_7(INetData data)
        {
            PowerCombineMsg_56_7 msg = new PowerCombineMsg_56_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            if (showTips == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerControl_200"));
            }
            else if (showTips == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerControl_300"));
            }
          
        }
    }
}
