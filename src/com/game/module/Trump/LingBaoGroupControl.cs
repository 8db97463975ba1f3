/*
 * Connects pet-formation network messages to LingBaoGroupMode and the player's live pets.
 * NetListener loads the slot table through initConfig and then registers five command handlers.
 * SendRequest38_14 asks for a layout that Func_38_14 stores, SaveGroup sends a layout built by
 * GetGroupPTrumpSetList, and SendChangeFightPetGroup requests a switch that Func_38_24 applies
 * from the PetGroup lists Fun_38_13 fills. Func_38_23 updates slot unlocks and Func_38_18 applies
 * HP changes to displayed pets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.utils;
using com.game.module.test;
using com.game;
using com.game.manager;
using com.net.interfaces;
using com.game.data;
using Com.Game.Utils;
using com.game.cmd;
using com.game.Public.Message;
namespace Com.Game.Module.Trump
{

	public class LingBaoGroupControl :BaseControl<LingBaoGroupControl> 
	{

		public LingBaoGroupControl()
		{
		}

		protected override void NetListener ()
		{
			// initConfig runs before any handler is registered so groupConfig exists when a reply
			// builds slot VOs.
			Singleton<LingBaoGroupMode>.Instance.initConfig ();
			AppNet.main.addCMD("9742", Func_38_14);
			AppNet.main.addCMD("9751", Func_38_23);
			AppNet.main.addCMD ("9741", Fun_38_13);
			AppNet.main.addCMD ("9752", Func_38_24);
			AppNet.main.addCMD ("9746", Func_38_18);

		}

		private void Func_38_18(INetData data)
		{
			TrumpPetHpChangeMsg_38_18 resp = new TrumpPetHpChangeMsg_38_18();
			resp.read (data.GetMemoryStream ());
			var player = AppMap.Instance.GetPlayer(resp.rid.ToString());
			if (player != null)
			{
				foreach(var pet in resp.petList)
				{
					var petDisplay = player.GetPetDisplay(pet.id);
					if (petDisplay != null)
					{
						petDisplay.GetMeVoByType<TrumpVo>().Hp = pet.hpFull;
						// CurHp is read before it is overwritten, so a pet going from 0 to above 0
						// triggers Relive; this is done only for other players, not when rid
						// equals the local player's id.
						if (petDisplay.GetMeVoByType<TrumpVo>().CurHp == 0 && pet.hp > 0 && resp.rid != MeVo.instance.Id)
						{
							petDisplay.talentSkillController.Relive();
						}
						petDisplay.GetMeVoByType<TrumpVo>().CurHp = pet.hp;
					}
				}
			}
		}

		private void Fun_38_13(INetData data)
		{
			// Parsing and applying are delayed 0.2 seconds; the data object is captured and read
			// only when the timer fires.
			vp_Timer.In (0.2f, () => {
				TrumpBattleListMsg_38_13 resp = new TrumpBattleListMsg_38_13 ();
				resp.read (data.GetMemoryStream ());

				Singleton<LingBaoGroupMode>.Instance.nowPetGroup = resp.nowGroup;

				MeVo.instance.ClearLingBaoList ();

				SysMapVo tmap = BaseDataMgr.instance.GetMapVo (resp.mapId);
				int type = tmap.type;
				List<List<TrumpVo>> trumpList = Singleton<LingBaoGroupMode>.Instance.PetGroup;
				trumpList.Clear();
				// On map type 1 the whole list goes to TrumpLogic and displayed pets are reset,
				// leaving PetGroup empty after the Clear above; other map types sort pets into
				// PetGroup by 1-based group and load only the active group's pets onto the player.
				if (type == 1) {
					TrumpLogic.AddPlayerVOTrumpList (MeVo.instance, resp.list);

					if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
						AppMap.Instance.me.ResetAllPet ();
				} else {
				
					foreach (var item in resp.list) {
						// Grows PetGroup until it has item.group lists: with 1 list and item.group
						// 3, count is 2, and the (--count)>-1 test runs the body twice.
						if (item.group > trumpList.Count) {
							var count = item.group - trumpList.Count;
							while((--count)>-1)
							{
								trumpList.Add(new List<TrumpVo>());
							}
						}
						var vo = TrumpLogic.CreateTrumpVOByPTrumpSetInfo (item);
						if (item.group == resp.nowGroup && vo != null)
						{
							MeVo.instance.AddLingBaoVO(vo);
						}
						trumpList[item.group - 1].Add(vo);
					}

				}


				Singleton<SkillMode>.Instance.DataUpdate (3);//灵宠有改变，刷新战力
			}, null); 
		}

		public void SendChangeFightPetGroup(int group)
		{
			MemoryStream msm = new MemoryStream ();
			Module_38.write_38_24 (msm, (byte)group);
			AppNet.gameNet.send (msm, 38, 24);
		}
		
		/// <summary>
		/// On success it replaces the player's pet list with the stored PetGroup entry for the new
		/// group, which must already exist from a 38_13 list or indexing resp.group-1 throws. On
		/// maps with pet_revive above 0, dead pets are set back to full Hp before being added, and
		/// UPDATE_PET_GROUP is sent after the displayed pets are reset.
		/// </summary>
		public void Func_38_24(INetData data)
		{
			TrumpUseGroupMsg_38_24 resp = new TrumpUseGroupMsg_38_24 ();
			resp.read (data.GetMemoryStream ());
			if (resp.code != 0) {
				ErrorCodeManager.ShowError(resp.code);
				return;
			}
			Singleton<LingBaoGroupMode>.Instance.nowPetGroup = resp.group;
			MeVo.instance.ClearLingBaoList();
			var petList = Singleton<LingBaoGroupMode>.Instance.PetGroup [resp.group-1];
			var mapVo = BaseDataMgr.instance.GetMapVo (MeVo.instance.mapId);
			foreach(var tVo in petList)
			{
				if (mapVo.pet_revive>0&&tVo.CurHp <= 0)
				{
					tVo.CurHp = tVo.Hp;
				}
				MeVo.instance.AddLingBaoVO(tVo);
			}
			AppMap.Instance.me.ResetAllPet ();
			Singleton<LingBaoGroupMode>.Instance.DataUpdate (LingBaoGroupMode.UPDATE_PET_GROUP);
			Singleton<SkillMode>.Instance.DataUpdate (3);//灵宠有改变，刷新战力

		}



		public void SendRequest38_14(TRUMP_GROUP_TYPE type)
		{
			// No request is sent for Temp; its layout exists only in groupDic.
			if (type == TRUMP_GROUP_TYPE.Temp) {
				return;
			}
			MemoryStream msm = new MemoryStream ();
			Module_38.write_38_14 (msm, (byte)type);
			AppNet.gameNet.send (msm, 38, 14);

		}

		private void Func_38_14(INetData data)
		{
			TrumpActiveMsg_38_14 resp = new TrumpActiveMsg_38_14 ();
			resp.read (data.GetMemoryStream ());
			if (resp.code != 0) {
				ErrorCodeManager.ShowError(resp.code);
				return;
			}
			Singleton<LingBaoGroupMode>.Instance.setGroupData (resp);

		}


		public void SaveGroup(TRUMP_GROUP_TYPE type)
		{
			// Only occupied slots are included, each as 1-based group and set plus pet id.
			List<PCustomDataType.PTrumpSet> msmList = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList (type);

			MemoryStream msm = new MemoryStream ();
			Module_38.write_38_20 (msm, (byte)type, msmList);
			AppNet.gameNet.send (msm, 38, 20);
		}

		private void Func_38_23(INetData data)
		{
			TrumpArrayOpenIdMsg_38_23 resp = new TrumpArrayOpenIdMsg_38_23 ();
			resp.read (data.GetMemoryStream ());
			// The unlock state is written into groupConfig, which each slot VO shares through its
			// config field and LingBaoGroupItem.setInfo reads.
			Singleton<LingBaoGroupMode>.Instance.SetGroupOpenState(resp.group, resp.set);
		}

		
	}
}
