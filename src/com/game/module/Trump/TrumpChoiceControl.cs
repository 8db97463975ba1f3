/*
 * Sends a pet-follow request as message 38/17 and listens on command "9745" for the server's
 * reply. A reply carrying a nonzero code is shown through ErrorCodeManager.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using System.IO;

namespace Com.Game.Module.Trump
{
    class TrumpChoiceControl : BaseControl<TrumpChoiceControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("9745", Fun_38_17);
        }
        /// <summary>
        /// 服务器返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_38_17(com.net.interfaces.INetData data)
        {
            TrumpPetFollowMsg_38_17 petFollowMsg_38_17 = new TrumpPetFollowMsg_38_17();
            petFollowMsg_38_17.read(data.GetMemoryStream());
            // A zero code does nothing here.
            if (petFollowMsg_38_17.code != 0)//报错就显示
            {
                ErrorCodeManager.ShowError(petFollowMsg_38_17.code);
            }
        }
        public void PetFollow(uint petId)
        {
            // The pet id is written into a fresh stream and sent as module 38, sub 17.
            MemoryStream stream = new MemoryStream();
            Module_38.write_38_17(stream, petId);
            AppNet.gameNet.send(stream, 38, 17);
        }

    }
}
