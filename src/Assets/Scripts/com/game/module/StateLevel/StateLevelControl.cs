/*
 * Sends the state-level requests (level info, reward claim and the map-id report) as module 43
 * messages and passes the three registered replies to StateLevelModel. A reward reply with a
 * nonzero code shows an error instead of updating the model.
 */
using com.game.module.test;
using Proto;
using com.net.interfaces;
using com.net;
using com.game;
using System.IO;

namespace Assets.Scripts.com.game.module.StateLevel
{
    public class StateLevelControl : BaseControl<StateLevelControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("11009", Fun_43_1);
            AppNet.main.addCMD("11010", Fun_43_2);
            AppNet.main.addCMD("11011", Fun_43_3);
        }

        public void requestLevelInfo()
        {
            MemoryStream bytes = new MemoryStream();
            Module_43.write_43_1(bytes);
            AppNet.gameNet.send(bytes, 43, 1);
        }

        /// <summary>
        /// Sends the type byte with sub-id 3; the reply handled by Fun_43_3 carries a code, a state
        /// and a type.
        /// </summary>
        public void requestGetReward(byte type)
        {
            MemoryStream bytes = new MemoryStream();
            Module_43.write_43_3(bytes , type);
            AppNet.gameNet.send(bytes, 43, 3);
        }

        void Fun_43_1(INetData data)
        {
            LevelInfoMsg_43_1 msg = new LevelInfoMsg_43_1();
            msg.read(data.GetMemoryStream());
            // This full reply passes an id along with the type info, while the update reply in
            // Fun_43_2 passes only type info.
            Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.id, msg.typeInfo);
        }

        void Fun_43_2(INetData data)
        {
            LevelInfoUpdateMsg_43_2 msg = new LevelInfoUpdateMsg_43_2();
            msg.read(data.GetMemoryStream());
            Singleton<StateLevelModel>.Instance.updateLevelInfo(msg.typeInfo);

        }

        void Fun_43_3(INetData data)
        {
            LevelGetRewardMsg_43_3 msg = new LevelGetRewardMsg_43_3();
            msg.read(data.GetMemoryStream());
            // Code 0 counts as success; any other value goes to ErrorCodeManager and the model's
            // reward state is left as it was.
            if (msg.code == 0)
            {
                Singleton<StateLevelModel>.Instance.updateLevelReward(msg.state , msg.type);
            }
            else
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void requestDujieSucced(uint mapId)
        {
            MemoryStream bytes = new MemoryStream();
            Module_43.write_43_4(bytes, mapId);
            AppNet.gameNet.send(bytes, 43, 4);
        }

    }
    
}
