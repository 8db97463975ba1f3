/*
 * Connects buff data to the game server. NetListener registers handlers by command string and then
 * loads buff config through BuffMode.InitConfig. The handlers decode incoming messages and pass
 * buff lists, state flags and pet buffs to BuffMode. The public methods write module 35, 13 and 3
 * requests into a fresh MemoryStream and send them. Incoming added, removed and HP/MP messages are
 * only decoded here.
 */
using System;
using UnityEngine;
using Com.Game.Module;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game;
using com.game.utils;
using com.game.manager;
using com.game.data;
using Proto;
using com.net.interfaces;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.vo;

namespace Com.Game.Module.Buff
{

    public class BuffControl : BaseControl<BuffControl>
    {
        public const byte UPDATE_ADD_HP = 1;
        public const byte UPDATE_REDUCE_HP = 2;

        protected override void NetListener()
        {
            AppNet.main.addCMD("770", ReceiveMeBuffInfo);
            AppNet.main.addCMD("8965", BuffUpdateState);
			AppNet.main.addCMD ("3342", AddBuffForPet);
            AppNet.main.addCMD("8962", BuffAdded);
            AppNet.main.addCMD("8964", BuffRemoved);
            AppNet.main.addCMD("8967", BuffHpMpDiffed);

            BuffMode.Instance.InitConfig();
        }

        private void ReceiveMeBuffInfo(INetData data)
        {
            RoleListMsg_3_2 msg = new RoleListMsg_3_2();
            msg.read(data.GetMemoryStream());
            // This decodes the same 3_2 message type that RequestBuffList sends.
            Singleton<BuffMode>.Instance.SetMeBuff(msg.list);
        }

        private void BuffUpdateState(INetData data)
        {
            BuffUpdateStateMsg_35_5 msg = new BuffUpdateStateMsg_35_5();
            msg.read(data.GetMemoryStream());
            Singleton<BuffMode>.Instance.UpdateStateFlag(msg.type, msg.objectId, msg.state);
        }

        /// <summary>The server took the buff added (AddBuff, 35_2).</summary>
        private void BuffAdded(INetData data)
        {
            new BuffAddMsg_35_2().read(data.GetMemoryStream());
        }

        /// <summary>The server took the buff removed (RemoveBuff, 35_4).</summary>
        private void BuffRemoved(INetData data)
        {
            new BuffRemoveMsg_35_4().read(data.GetMemoryStream());
        }

        /// <summary>The server took the HP or mana a buff gave or cost (BuffUpdateHpMp, 35_7).</summary>
        private void BuffHpMpDiffed(INetData data)
        {
            new BuffHpMpDiffMsg_35_7().read(data.GetMemoryStream());
        }

        public void AddBuffForPet(INetData data)
        {
            var msg = new SkillPetBuffMsg_13_14();
            msg.read(data.GetMemoryStream());
            
            // If the pet is not on the current map, the message adds nothing.
            PetDisplay attDisplay = AppMap.Instance.GetPet(msg.petId.ToString());
            if (attDisplay != null)
            {
                BaseDisplay target = null;
                // Actor type 3 is looked up as a pet, 2 as a player and 1 as a monster. Other
                // values leave target null, and the buff is still added.
                switch (msg.actorType)
                {
                    case 3:
                        target = AppMap.Instance.GetPet(msg.actorId.ToString());
                        break;
                    case 2:
                        target = AppMap.Instance.GetPlayer(msg.actorId.ToString());
                        break;
                    case 1:
                        target = AppMap.Instance.GetMonster(msg.actorId.ToString());
                        break;
                }
                BuffParm BuffParm = new BuffParm();
                // Only the pet evolution travels in BuffParm for these buffs.
                BuffParm.petEvolution = msg.petEvolution;
                Singleton<BuffMode>.Instance.AddBuff(msg.buffId, msg.level, attDisplay, false, target, 0, BuffParm);
            }
        }

		//添加buff
		public void AddBuff(byte obj_type, ulong objId, uint buffid,int lvl,uint skillId, byte actorType,ulong actorId)
		{
			var ms = new System.IO.MemoryStream();
			// lvl is cast to ushort, so levels above 65535 wrap.
			Module_35.write_35_2(ms,obj_type,objId,buffid,(ushort)lvl,skillId,actorType, actorId);
			AppNet.gameNet.send(ms, 35, 2);
		}
		public void RemoveBuff(byte obj_type,ulong objId,uint buffid)
		{
			var ms = new System.IO.MemoryStream();
			Module_35.write_35_4(ms,obj_type,objId,buffid);
			AppNet.gameNet.send(ms, 35, 4);
		}

        public void BuffUpdateHpMp(byte type, uint petId, byte opt, ulong diff)
        {
            var ms = new System.IO.MemoryStream();
            Module_35.write_35_7(ms, type, petId, opt, diff);
            AppNet.gameNet.send(ms, 35, 7);
        }

        public void SendPetBuff(uint petId, ulong rid, uint buffId,int buffLevel , BaseDisplay attDisplay )
		{
            byte ownerType = 2;
            // Display type 402 goes out as owner 3, 100 as 2 and 400 as 1. These are the codes
            // AddBuffForPet reads back as pet, player and monster, and any other type stays at 2.
            switch (attDisplay.Type)
            {
                case 402:
                    ownerType = 3;
                    break;
                case 100:
                    ownerType = 2;
                    break;
                case 400:
                    ownerType = 1;
                    break;
            }
   
            var ms = new System.IO.MemoryStream();
            // For owner 3, the owner id is the trump's master's id and the trump's own id goes in
            // the last field. Other owners send their own id and 0.
            if( ownerType == 3 )
            {
                Module_13.write_13_14(ms, rid, petId, buffId, (ushort)buffLevel, ownerType, attDisplay.GetMeVoByType<TrumpVo>().MasterVo.Id, (uint)attDisplay.GetVo().Id );
            }
            else
            {
			    Module_13.write_13_14(ms, rid, petId, buffId, (ushort)buffLevel, ownerType, attDisplay.GetVo().Id, 0);
            }
			AppNet.gameNet.send( ms, 13, 14);
		}

		/**
		 * 请求当前所有buff列表
		 */
		public void RequestBuffList()
		{
			var ms = new System.IO.MemoryStream();
			Module_3.write_3_2(ms);
			AppNet.gameNet.send (ms, 3, 2);
		}
    }
}
