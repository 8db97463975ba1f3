/*
 * Sends the requests of module 13 and applies the server's replies to the player's data. Learning
 * and one-key learning replace the old skill id in MeVo.skills, and refine upgrades do the same in
 * MeVo.refineSkills. Mp-bottle replies set MeVo.MpBottle. Every request goes through Send, which
 * fixes the module at 13 and takes the method byte. A reply with a nonzero code shows that error
 * and changes nothing. The remaining handlers apply combat sync from other roles: absorbed hp,
 * crystal shields and mana.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.cmd;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// Skill module (13): learning normal and refine skills and the mp bottle; the replies fill
	/// MeVo and SkillMode. Built once the player is in the world, it asks for the skill and refine
	/// lists.
	/// </summary>
	public class SkillControl : BaseControl<SkillControl>
	{
		public SkillControl()
		{
			// Methods 4 and 21 go out with empty bodies; their replies arrive in Fun_13_4 (skills
			// and pet points) and Fun_13_21 (refine skills).
			Send(new MemoryStream(), 4);
			Send(new MemoryStream(), 21);
		}

		protected override void NetListener()
		{
			// Binds each reply this class reads; 13.5 and 13.6 both end in ReplaceSkill, and 13.22
			// edits the refine list in the same way.
			AppNet.main.addCMD(CMD.CMD_13_3, Fun_13_3);
			AppNet.main.addCMD(CMD.CMD_13_4, Fun_13_4);
			AppNet.main.addCMD(CMD.CMD_13_5, Fun_13_5);
			AppNet.main.addCMD(CMD.CMD_13_6, Fun_13_6);
			AppNet.main.addCMD(CMD.CMD_13_21, Fun_13_21);
			AppNet.main.addCMD(CMD.CMD_13_22, Fun_13_22);
			AppNet.main.addCMD(CMD.CMD_13_23, Fun_13_23);
			AppNet.main.addCMD(CMD.CMD_13_24, Fun_13_24);
			AppNet.main.addCMD(CMD.CMD_13_25, Fun_13_25);
			AppNet.main.addCMD(CMD.CMD_13_26, Fun_13_26);
			AppNet.main.addCMD(CMD.CMD_13_27, Fun_13_27);
			AppNet.main.addCMD(CMD.CMD_13_12, Fun_13_12);
			AppNet.main.addCMD(CMD.CMD_13_15, Fun_13_15);
			AppNet.main.addCMD(CMD.CMD_13_16, Fun_13_16);
			AppNet.main.addCMD(CMD.CMD_13_17, Fun_13_17);
			AppNet.main.addCMD(CMD.CMD_13_18, Fun_13_18);
			AppNet.main.addCMD(CMD.CMD_13_19, Fun_13_19);
			AppNet.main.addCMD(CMD.CMD_13_28, Fun_13_28);
		}

		private void Send(MemoryStream ms, byte method)
		{
			AppNet.gameNet.send(ms, 13, method);
		}

		/// <summary>Raises the skill to its next level in the config.</summary>
		public void LearnSkill(uint skillId)
		{
			SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
			MemoryStream ms = new MemoryStream();
			// The target id is the skill's next level from the config; a skill missing from the
			// config sends 0 as the target.
			Module_13.write_13_5(ms, skillId, vo == null ? 0 : (uint)vo.next);
			Send(ms, 5);
		}

		/// <summary>Raises the skill as far as gold and level allow.</summary>
		public void OneKeyLearnSkill(uint skillId)
		{
			MemoryStream ms = new MemoryStream();
			// Only the skill id is sent; reply 13.6 carries the id the skill reached.
			Module_13.write_13_6(ms, skillId);
			Send(ms, 6);
		}

		public void UpgradeRefineSkill(uint refineId, bool autoBuyPoint)
		{
			MemoryStream ms = new MemoryStream();
			// Reply 13.22 replaces refineId with newRefineId in MeVo.refineSkills.
			Module_13.write_13_22(ms, refineId, autoBuyPoint);
			Send(ms, 22);
		}

		public void ReqUseMpBottle(byte count)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_26(ms, count);
			Send(ms, 26);
		}

		public void ReqBuyMpBottle(int count)
		{
			MemoryStream ms = new MemoryStream();
			// The count is cut to a byte, so 300 would be sent as 44.
			Module_13.write_13_27(ms, (byte)count);
			Send(ms, 27);
		}

		private void Fun_13_3(INetData data)
		{
			SkillPointMsg_13_3 msg = new SkillPointMsg_13_3();
			msg.read(data.GetMemoryStream());
			// Only the pet skill points change here; listeners get UpdatePet.
			SkillMode.Instance.petSkillPoint = msg.restPoint;
			SkillMode.Instance.DataUpdateWithParam(SkillMode.UpdatePet);
		}

		private void Fun_13_4(INetData data)
		{
			SkillInfoMsg_13_4 msg = new SkillInfoMsg_13_4();
			msg.read(data.GetMemoryStream());
			SkillMode.Instance.petSkillPoint = msg.restPoint;
			// The server's full list replaces the player's skills, and then both skill updates are
			// raised.
			MeVo.instance.SetSkillList(msg.skillids);
			SkillsChanged();
		}

		private void Fun_13_5(INetData data)
		{
			// The waiting view is closed before parsing, so it closes whether the study succeeded
			// or failed.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			SkillStudyMsg_13_5 msg = new SkillStudyMsg_13_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else ReplaceSkill(msg.skillId, msg.nextId);
		}

		private void Fun_13_6(INetData data)
		{
			SkillOneKeyStudyMsg_13_6 msg = new SkillOneKeyStudyMsg_13_6();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else ReplaceSkill(msg.skillId, msg.newId);
		}

		private void ReplaceSkill(uint oldId, uint newId)
		{
			List<uint> skills = MeVo.instance.skills;
			int i = skills.IndexOf(oldId);
			// For example, skills [101, 201] with old 101 and new 102 give [102, 201]; an old id
			// that isn't listed appends the new one, so old 301 and new 302 give [101, 201, 302].
			if (i >= 0) skills[i] = newId;
			else skills.Add(newId);
			// The same list, already changed in place, is assigned back to MeVo.skills.
			MeVo.instance.skills = skills;
			SkillsChanged();
		}

		private void SkillsChanged()
		{
			// Two updates go out, the general UPDATE_SKILL and the LearnNormalSkill parameter, so
			// listeners of either are told.
			SkillMode.Instance.DataUpdate(SkillMode.Instance.UPDATE_SKILL);
			SkillMode.Instance.DataUpdateWithParam(SkillMode.LearnNormalSkill);
		}

		private void Fun_13_21(INetData data)
		{
			SkillRefineInfoMsg_13_21 msg = new SkillRefineInfoMsg_13_21();
			msg.read(data.GetMemoryStream());
			// The server's list replaces the refine list outright.
			MeVo.instance.refineSkills = msg.list;
			SkillMode.Instance.DataUpdateWithParam(SkillMode.LearnRefineSkill);
		}

		private void Fun_13_22(INetData data)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			SkillUpgradeRefineMsg_13_22 msg = new SkillUpgradeRefineMsg_13_22();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			List<uint> refineSkills = MeVo.instance.refineSkills;
			int i = refineSkills.IndexOf(msg.refineId);
			// Same replace-or-append rule as ReplaceSkill, applied to refine ids.
			if (i >= 0) refineSkills[i] = msg.newRefineId;
			else refineSkills.Add(msg.newRefineId);
			MeVo.instance.refineSkills = refineSkills;
			SkillMode.Instance.DataUpdateWithParam(SkillMode.LearnRefineSkill);
		}

		private void Fun_13_23(INetData data)
		{
			SkillRefinePointMsg_13_23 msg = new SkillRefinePointMsg_13_23();
			msg.read(data.GetMemoryStream());
			MeVo.instance.refinePoint = msg.point;
			SkillMode.Instance.DataUpdateWithParam(SkillMode.RefinePointUpdate);
		}

		private void Fun_13_24(INetData data)
		{
			SkillBuyRefinePointMsg_13_24 msg = new SkillBuyRefinePointMsg_13_24();
			msg.read(data.GetMemoryStream());
			// Only a failure is acted on; a successful buy shows nothing here.
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
		}

		private void Fun_13_25(INetData data)
		{
			SkillMpBottleInfoMsg_13_25 msg = new SkillMpBottleInfoMsg_13_25();
			msg.read(data.GetMemoryStream());
			MeVo.instance.MpBottle = msg.num;
		}

		private void Fun_13_26(INetData data)
		{
			SkillUseMpBottleMsg_13_26 msg = new SkillUseMpBottleMsg_13_26();
			msg.read(data.GetMemoryStream());
			// On success restNum is the count left after use, not an amount used.
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else MeVo.instance.MpBottle = msg.restNum;
		}

		private void Fun_13_27(INetData data)
		{
			SkillBuyMpBottleMsg_13_27 msg = new SkillBuyMpBottleMsg_13_27();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else MeVo.instance.MpBottle = msg.restNum;
		}

		/// <summary>The hits the player reported (SendHeroSkillDamageList) are taken.</summary>
		private void Fun_13_12(INetData data)
		{
			new SkillHurtMsg_13_12().read(data.GetMemoryStream());
		}

		/// <summary>Another player (type 2, rid) or pet (type 3, petId) drew addHp (SendAbsorbHp); the player's own were drawn already.</summary>
		private void Fun_13_15(INetData data)
		{
			SkillAbsorbHpMsg_13_15 msg = new SkillAbsorbHpMsg_13_15();
			msg.read(data.GetMemoryStream());
			if (msg.rid == MeVo.instance.Id) return;
			// A pet is looked up by petId and any other type by rid, both as strings.
			com.u3d.bases.display.BaseDisplay role = msg.type == (byte)SkillSynType.Pet ? (com.u3d.bases.display.BaseDisplay)AppMap.Instance.GetPet(msg.petId.ToString()) : AppMap.Instance.GetPlayer(msg.rid.ToString());
			BaseRoleVo vo = role == null ? null : role.GetMeVoByType<BaseRoleVo>();
			// Hp is capped at the maximum: with Hp 1000, CurHp 950 and addHp 100, the result is
			// 1000.
			if (vo != null) vo.CurHp = System.Math.Min(vo.Hp, vo.CurHp + msg.addHp);
		}

		/// <summary>Another role's crystal shield (AddCrystalShield) at his tile.</summary>
		private void Fun_13_16(INetData data)
		{
			SkillAddShieldMsg_13_16 msg = new SkillAddShieldMsg_13_16();
			msg.read(data.GetMemoryStream());
			// The tile indices are shifted by 0.5 and scaled by the same factor on both axes, at
			// height 0; for example, x 2 and y 4 give about (1.556, 0, 2.800).
			com.game.module.map.CrystalShieldMgr.instance.addShield(msg.id, msg.skillId, new UnityEngine.Vector3((msg.x + 0.5f) * 0.62225395f, 0, (msg.y + 0.5f) * 0.62225395f));
		}

		/// <summary>The server ended the player's crystal shield (on a synced map its HP is the server's).</summary>
		private void Fun_13_17(INetData data)
		{
			new SkillRemoveShieldMsg_13_17().read(data.GetMemoryStream());
			// Removes the shield kept under the player's own id.
			com.game.module.map.CrystalShieldMgr.instance.removeShield(MeVo.instance.Id);
		}

		/// <summary>Another player's mana (SyncMpChange).</summary>
		private void Fun_13_18(INetData data)
		{
			SkillSyncMpMsg_13_18 msg = new SkillSyncMpMsg_13_18();
			msg.read(data.GetMemoryStream());
			// The player's own id is skipped; when no vo comes back, nothing changes.
			PlayerVo vo = msg.id == MeVo.instance.Id ? null : com.game.module.map.PlayerMgr.instance.getPlayer(msg.id);
			if (vo != null) vo.CurMp = msg.mp;
		}

		/// <summary>Another's skill took mp of the player's mana (op 1, SendChangeOtherMp).</summary>
		private void Fun_13_19(INetData data)
		{
			SkillChangeOtherMpMsg_13_19 msg = new SkillChangeOtherMpMsg_13_19();
			msg.read(data.GetMemoryStream());
			// Only messages aimed at the player with op 1 count.
			if (msg.rid != MeVo.instance.Id || msg.op != 1) return;
			// Mana is clamped at zero instead of going below it: with mp 50, CurMp 30 gives 0 and
			// CurMp 80 gives 30.
			MeVo.instance.CurMp = MeVo.instance.CurMp > msg.mp ? MeVo.instance.CurMp - msg.mp : 0;
			// Raises DataHpMpUpdate on MeVo for its listeners.
			MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
		}

		/// <summary>The monsters' losses the player reported (SendMonHurt) are taken.</summary>
		private void Fun_13_28(INetData data)
		{
			new SkillMonHurtToMeMsg_13_28().read(data.GetMemoryStream());
		}
	}
}
