/*
 * Sends the three medicine requests on module 39: the list, the upgrade of one type and the
 * one-key upgrade, as sub-commands 1 to 3. Each reply goes into MedicineMode. Both upgrade replies
 * first close the WaitingView that MedicineView opens when it sends the one-key request. This
 * happens before any code check, so a rejected request still closes the waiting view.
 */
using com.game.vo;
using System.IO;
using com.game.cmd;
using Proto;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using UnityEngine;
using com.net.interfaces;

namespace com.game.module.Alchemy.Medicine
{
	class MedicineControl : BaseControl<MedicineControl>
	{
        private int requestNum = 0;

		public MedicineControl()
		{
		}

        protected override void NetListener()
        {
            AppNet.main.addCMD("9985", new com.net.NetMsgCallback(Fun_39_1));
            AppNet.main.addCMD("9986", new com.net.NetMsgCallback(Fun_39_2));
            AppNet.main.addCMD("9987", new com.net.NetMsgCallback(Fun_39_3));
        }

        public void medicineList()
        {
            MemoryStream ms = new MemoryStream();
            Module_39.write_39_1(ms);
            AppNet.gameNet.send(ms, 39, 1);
        }

        public void medicineUpgrade(byte type)
        {
            MemoryStream ms = new MemoryStream();
            Module_39.write_39_2(ms, type);
            AppNet.gameNet.send(ms, 39, 2);
        }

        public void medicineOnekeyUpgrade() 
        {
            MemoryStream ms = new MemoryStream();
            Module_39.write_39_3(ms);
            AppNet.gameNet.send(ms, 39, 3);
        }

        private void Fun_39_1(INetData data)
        {
            MedicineInfoMsg_39_1 msg = new MedicineInfoMsg_39_1();
            msg.read(data.GetMemoryStream());
            // The list reply is not checked for a code. It goes straight to MedicineMode, which
            // replaces its whole list and sorts it by type.
            Singleton<MedicineMode>.Instance.UpdateMedicineList(msg);
        }

        private void Fun_39_2(INetData data) 
        {
            MedicineUpgradeMsg_39_2 msg = new MedicineUpgradeMsg_39_2();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // UpgradeMedicine takes a list, so the single medicine in this reply is wrapped in a
            // one-element list. It then follows the same path as the one-key reply.
            var medicineList = new System.Collections.Generic.List<PCustomDataType.PMedicine>();
            medicineList.Add(msg.medicine);
            Singleton<MedicineMode>.Instance.UpgradeMedicine(msg.fightPoint, medicineList);
        }

        private void Fun_39_3(INetData data)
        {
            MedicineOneKeyUpgradeMsg_39_3 msg = new MedicineOneKeyUpgradeMsg_39_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // This handler has no code check, so the fight point and the returned list are applied
            // as received.
            Singleton<MedicineMode>.Instance.UpgradeMedicine(msg.fightPoint, msg.list);
        }
	}
}
