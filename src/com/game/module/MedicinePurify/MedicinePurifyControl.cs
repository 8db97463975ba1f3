/*
 * Sends medicine purify requests to the server and handles their replies. A nonzero reply code is
 * shown as an error; otherwise the new fight point and medicine list go to MedicineMode to update.
 */
using System.IO;
using com.game.module.Alchemy.Medicine;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.MedicinePurify
{
    class MedicinePurifyControl : BaseControl<MedicinePurifyControl>
    {
        protected override void NetListener()
        {
            // The key 9988 equals 39 * 256 + 4, which matches the module and action numbers
            // CallPurify sends with.
            AppNet.main.addCMD("9988", Fun_39_4);
        }

        private void Fun_39_4(INetData data)
        {
            MedicinePurifyMsg_39_4 msg = new MedicinePurifyMsg_39_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MedicineMode>.Instance.UpgradeMedicine(msg.fightPoint, msg.list);
        }

        public void CallPurify(byte medicineType, byte times, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            Module_39.write_39_4(stream, medicineType, times, isAutoBuy);
            AppNet.gameNet.send(stream, 39, 4);
        }
    }
}
