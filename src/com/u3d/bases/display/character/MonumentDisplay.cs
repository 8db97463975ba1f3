/*
 * Shows a stored player monument as a PlayerDisplay on the "Monument" sorting layer.
 * GetPlayerVoByMonumentVO copies a PMonument's looks, identity, guild and partner fields into a
 * new PlayerVo of Type 800, with the cloth taken from the job's base role model. SetVo keeps the
 * vo's Face so that AddScript can turn the figure to it after the base scripts attach. AddScript
 * then enlarges the figure, disables its collider and sets up the HUD.
 */
using UnityEngine;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using com.game.vo;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using PCustomDataType;
using com.game.module.map;
using com.u3d.bases.display.vo;


namespace com.u3d.bases.display.character
{
	public class MonumentDisplay : PlayerDisplay
	{
		protected override string SortingLayer 
		{
			get { return "Monument"; }
		}

		/// <summary>
		/// The cloth path repeats the model name, e.g. Model "101" gives
		/// "Model/Role/101/Model/101.assetbundle".
		/// </summary>
		public static PlayerVo GetPlayerVoByMonumentVO(PMonument monument)
		{

			PlayerVo playerVo = new PlayerVo();
			
			playerVo.Type = 800;
			playerVo.job = monument.job;
			
			
			SysRoleBaseInfoVo vo = BaseDataMgr.instance.GetSysRoleBaseInfo(playerVo.job);
			
			playerVo.ModelID = vo.Model;
			playerVo.ClothUrl = "Model/Role/" + vo.Model + "/Model/"+ vo.Model + ".assetbundle";

			playerVo.WeaponId = monument.weapon;
			playerVo.WeaponStar = monument.weaponStar;
			playerVo.fashionId = monument.fashion;
			playerVo.FashionStar = monument.fashionStar;
			playerVo.WingId = monument.wing;
			playerVo.WingStar = monument.wingAwakeLevel;
			playerVo.titleList = monument.titleList;
			playerVo.sex = monument.sex;
			playerVo.Id = monument.id;
			playerVo.Name = monument.name;
			playerVo.Level = monument.level;
			playerVo.vip = monument.vip;
			playerVo.fightPoint = monument.fightPoint;
			playerVo.guardVO = new GuardVo();
			playerVo.guardVO.guardID = monument.guard;
			playerVo.loveState = (LoveState)monument.loveState;
			playerVo.loveId = monument.loveId;
			playerVo.loveName = monument.loveName;
			playerVo.guildName = monument.guildName;
			playerVo.guildPosition = monument.guildPosition;
			playerVo.stageLevel = monument.stageLevel;
			playerVo.medalID = monument.medal;
			playerVo.Refine = monument.suitRefine;
			playerVo.Face = monument.face;
			return playerVo;

		}
		/// <summary>
		/// Filled by SetVo and read in AddScript, so the angle only applies when SetVo runs first;
		/// otherwise it stays 0.
		/// </summary>
		float face = 0f;

		protected override void  AddScript (GameObject go)
		{
			base.AddScript(go);
			
			ChangeAngle(face);
			
			go.transform.localScale = Vector3.one * 1.4f;
			
			// Relies on base.AddScript having set BoxCollider.
			BoxCollider.enabled = false;
			
			PlayerMgr.InitPlayerHud(this);
		}

		public override void SetVo(DisplayVo vo)
		{
			base.SetVo(vo);
			face = vo.Face;
		}
	}
}
