/*
 * Runs two rename flows, one for the player's role and one for a pet, each a two-step exchange
 * with the server. Opening a flow stores the target id and cost. The view's callback saves the
 * typed name in curName and sends a name check. The check response (3_8 or 38_26) shows a confirm
 * dialog whose OK sends the actual change. The change response (3_7 or 38_25) writes the new name
 * into the display objects, refreshes name labels and closes the view. Every handler closes the
 * waiting view first, because each request opens it before sending.
 */
using com.net.interfaces;
using System.IO;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.module.main;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using Proto;
using com.game.cmd;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.consts;

namespace com.game.module.ChangeName
{
    class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        /// <summary>
        /// Shared between the open call, the check response and the confirm delegate; it must be
        /// set before the check reply arrives, since the change request reads it then.
        /// </summary>
        string curName;
        /// <summary>
        /// Pet rename cost, shown in the pet confirm text.
        /// </summary>
        int money;
        /// <summary>
        /// Pet id, sent with both the check and the change request.
        /// </summary>
        uint id;
        public ChangeNameControl() 
        { 
        }

        override protected void NetListener()
        {
            AppNet.main.addCMD("775", Fun_3_7);
            AppNet.main.addCMD("776", Fun_3_8);

            AppNet.main.addCMD("9753", Fun_38_25);
            AppNet.main.addCMD("9754", Fun_38_26);

        }

        /// <summary>
        /// Any nonzero code only shows the error and leaves the rename view open so the player can
        /// retry.
        /// </summary>
        private void Fun_38_25(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            TrumpChangeNameMsg_38_25 msg = new TrumpChangeNameMsg_38_25();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            if (Singleton<ChangeNameView>.Instance.IsOpened)
            {
                Singleton<ChangeNameView>.Instance.CloseView();
            }

            PetDisplay pet = AppMap.Instance.GetPet(msg.id.ToString());
            if (pet != null)
            {
                pet.GetVo().Name = msg.name;
            }

            // Called even when no pet was found, relying on ResetPetName's null guard.
            ResetPetName(pet);
        }

        /// <summary>
        /// Rebuilds the two-line label: the pet name from TrumpLogic for the pet's quality, a
        /// newline, then the master name in sub tags. For example, a master named Bo who is not the
        /// local player gives "[FFFFFF][sub][Bo][/sub][-]", while the local player's name is
        /// coloured 279800 instead.
        /// </summary>
        void ResetPetName(PetDisplay pet)
        {
            if (pet != null && pet.Controller!=null && pet.Controller.GoName != null)
            {
                TrumpVo vo = pet.GetMeVoByType<TrumpVo>();
                string petNameLine = Com.Game.Module.Trump.TrumpLogic.GetPetName((int)vo.pTrump.quality, pet.GetVo().Name, false) + "\n";
                string masterName = "[sub][" + vo.MasterVo.Name + "][/sub]";
                if (vo.MasterVo.Id == MeVo.instance.Id)
                {
                    masterName = string.Format("[279800]{0}[-]", masterName);
                }
                else
                {
                    masterName = string.Format("[FFFFFF]{0}[-]", masterName);
                }
                NGUITools.FindInChild<UILabel>(pet.Controller.GoName, "label").text = petNameLine + masterName;
            }
        }

        private void Fun_38_26(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            TrumpCheckChnameMsg_38_26 msg = new TrumpCheckChnameMsg_38_26();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Uses the money stored when the pet view opened; the OK delegate sends 38_25 with the
            // stored id and curName.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_100"), money), ConfirmMgr.OK_CANCEL, delegate
            {
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream mst = new MemoryStream();
                Module_38.write_38_25(mst, id, curName);
                AppNet.gameNet.send(mst, (int)CMD_Trump.CTRump, (int)CMD_Trump.TRUMP_CHANGE_NAME);
            }, NGUIText.Alignment.Automatic);
        }

        private void Fun_3_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            RoleChangeNameMsg_3_7 msg = new RoleChangeNameMsg_3_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The local player comes from AppMap.me and also gets a success message; other players
            // are looked up by id and may be absent.
            PlayerDisplay player = null;
            if (msg.id == MeVo.instance.Id)
            {
                player = AppMap.Instance.me;
                MessageManager.Show(LanguageManager.GetWord("ChangeNameControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                player = AppMap.Instance.GetPlayer(msg.id.ToString());
            }
            if (player != null)
            {
                // The stored name updates even when no name object exists, so later label builds
                // pick it up.
                player.GetVo().Name = msg.newName;
                if (player.Controller != null && player.Controller.GoName != null)
                {
                    player.ResetName(msg.newName);
                    if (msg.id == MeVo.instance.Id)
                    {
                        Singleton<MainTopLeftView>.Instance.SetName();
                        MeVo.instance.DataUpdate((int)DataType.NAME);
                    }
                }

                //更新玩家奇珍
                if (player.PetList != null && player.PetList.Count > 0)
                {
                    foreach (var item in player.PetList)
                    {
                        ResetPetName(item);
                    }
                }
            }

            if (Singleton<ChangeNameView>.Instance.IsOpened)
            {
                Singleton<ChangeNameView>.Instance.CloseView();
            }
        }

        private void Fun_3_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            RoleCheckChnameMsg_3_8 msg = new RoleCheckChnameMsg_3_8();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The confirm text shows the pending name highlighted in 1094e9; OK sends 3_7 carrying
            // that same curName.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_300"), string.Format("[1094e9]{0}[-]", curName)), ConfirmMgr.OK_CANCEL, delegate
            {
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream mst = new MemoryStream();
                Module_3.write_3_7(mst, curName);
                AppNet.gameNet.send(mst, (int)CMD_Main.CMain, (int)CMD_Main.MAIN_CHANGE_NAME);
            }, NGUIText.Alignment.Automatic);
        }

        public void OpenChangeMeNameView()
        {
            // The role flow passes no cost, so the view hides its money label.
            Singleton<ChangeNameView>.Instance.OpenView((string st) => {
                this.curName = st;
                Singleton<WaitingView>.Instance.OpenView();
                MemoryStream mst = new MemoryStream();
                Module_3.write_3_8(mst, st);
                AppNet.gameNet.send(mst, (int)CMD_Main.CMain, (int)CMD_Main.MAIN_CHECK_NAME);
            }, ChangeNameType.role);
        }

        public void OpenChangePetNameView(uint id, int money)
        {
            // Stored before the view opens, because the later check and confirm steps read these
            // fields, not the parameters.
            this.id = id;
            this.money = money;
            Singleton<ChangeNameView>.Instance.OpenView((string st) => {
                // Only when isDiamEnough returns true is the name stored and the check sent. The
                // delegate it receives closes this view and both Trump views.
                if (GoodsConst.isDiamEnough(money, delegate
                {
                    Singleton<ChangeNameView>.Instance.CloseView();
                    Singleton<Com.Game.Module.Trump.TrumpListView>.Instance.CloseView();
                    Singleton<Com.Game.Module.Trump.TrumpView>.Instance.CloseView();
                }, StoreShopConst.MoneyType.Diam_Bind_First))
                {
                    this.curName = st;
                    Singleton<WaitingView>.Instance.OpenView();
                    MemoryStream mst = new MemoryStream();
                    Module_38.write_38_26(mst, id, st);
                    AppNet.gameNet.send(mst, (int)CMD_Trump.CTRump, (int)CMD_Trump.TRUMP_CHECK_NAME);
                }

            }, ChangeNameType.pet, money);
        }
    }
}
