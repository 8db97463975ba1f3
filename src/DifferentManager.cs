/*
 * Gathers values that differ between client language versions and SDK builds, mostly branching on
 * GameConst.IsFantiVer and GameConst.IsEnglishVer. One static instance serves all callers.
 * FacebookShare and FacebookShareCallBack share the currType field: a share records its type, and
 * the callback later sends that type, cast to a byte, to InvestPlanControl to claim a reward.
 */
using System;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.vo;
using MySDKManager = com.game.Main.MySDKManager;
using UnityEngine;
using com.net;
using SDKManager = Assets.Plugins.SDKManager;
using com.game.module.test;
using com.game.module.InvestPlan;

public class DifferentManager
{
	public static DifferentManager instance = new DifferentManager ();


	/** facebook分享类型 **/
	private FacebookShareType currType = FacebookShareType.LEVEL_UP;
	
	/** create guild need ling shi **/
	public string[] GetCreateGuildLingShi() {
		// Price record 3100 decides the guild creation cost, and the result is a two-element array
		// holding the icon name, then the amount.
		SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(3100);
		string[] ret = new string[]{"icon_bz_1", "500"};
		// A money value of 2 selects the first gold entry with the icon_yb_1 icon. Any other value
		// uses the first diam entry, so the initial defaults are always replaced.
		if (priceVo.money == 2) {
			ret[0] = "icon_yb_1";
			ret[1] = priceVo.gold[0].ToString();
		} else {
			ret[0] = "icon_bz_1";
			ret[1] = priceVo.diam[0].ToString();
		}
		return ret;
	}

	/** facebook 分享 **/
	public void FacebookShare(FacebookShareType type){
		// Players below level 20 never share, and currType is left unchanged.
		if (MeVo.instance.Level < 20) {
			return;
		}
		string showName = string.Empty;
		string lauchUrl = string.Empty;
		string txt = string.Empty;
		// Only this branch registers FacebookShareCallBack with CPFCShareSdk.
		if (GameConst.IsFantiVer ()) {
			showName = LanguageManager.GetWord("DifferentManager_800");
			lauchUrl = "https://fbcdn-photos-f-a.akamaihd.net/hphotos-ak-xap1/t39.2081-0/p128x128/11057204_1571313436461935_656297006_n.png";	
			if (type == FacebookShareType.LEVEL_UP) {
				txt = LanguageManager.GetWord("DifferentManager_900");
			} else {
				txt = LanguageManager.GetWord("DifferentManager_1000");
			}
			CPFCShareSdk.ShareCallback = FacebookShareCallBack;
		} 
		else if (GameConst.IsEnglishVer ()){
			lauchUrl = "https://www.facebook.com/studio.example";	
			// For the English version the launch string becomes the page link, a pipe, then an
			// image link chosen by SDK type. An SDK type outside these groups ends the method
			// without sharing.
			if (SDKManager.SDKType.GetValue() == GameConst.SDK_WELMERIA_ENG || 
			    SDKManager.SDKType.GetValue() == GameConst.SDK_TCL_ENG ||
			    SDKManager.SDKType.GetValue() == GameConst.SDK_MIVITO_ENG) {
				showName = "Create Myth";
				lauchUrl += "|http://cdn.studio.example/uploads/allimg/150730/1_1354181671.png";
			} else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2) {
				showName = "Original Myth";
				lauchUrl += "|http://cdn.studio.example/uploads/allimg/150730/1_1354186642.png";
			} else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH) {
				showName = "Scuffle Myth";
				lauchUrl += "|http://cdn.studio.example/uploads/allimg/150730/1_1354189333.png";
			} else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3) {
                showName = "Sky Blade";
                lauchUrl += "|http://cdn.studio.example/uploads/allimg/150907/2_1517227791.png";
            } else {
				return;
			}
			if (type == FacebookShareType.LEVEL_UP) {	
				txt = "Level up again, wow! My combat power is outrageous, seems play low is impossible! Come and play with me right now.";
			} else {
				txt = "Fantastic! Another talisman, Lady luck is with me, come and try our luck together!";
			}
		} else {
			// Versions that are neither of these two do not share.
			return;
		}
		MySDKManager.FacebookShare(showName, lauchUrl, txt);
		this.currType = type;
	}

	/** facebook分享回调 **/
	public void FacebookShareCallBack(){
		// Sends the type stored by the latest FacebookShare call that got past its checks.
		Singleton<InvestPlanControl>.Instance.GetFacebookReward ((byte)currType);
	}

	public int WingGetLevel(){
		if (GameConst.IsFantiVer ()) {
			return 2;
		}
		else
		{
			return 5;
		}
	}
	
	public bool ShowHunxiaView(){
		if (GameConst.IsFantiVer ()) {
			return true;
		}
		else
		{
			// Outside IsFantiVer the view needs VIP level 4 or higher, so vip 3 returns false.
			return MeVo.instance.vip >= 4;
		}
	}

	public int GiftLuckyRouletteRandomTime(){
		if (GameConst.IsFantiVer ()) {
			return 600;
		}
		else
		{
			// Unity's integer Range excludes the upper bound, so this yields 5 to 14, while
			// IsFantiVer gets a fixed 600.
			return UnityEngine.Random.Range(5, 15);
		}
	}
	
	/** 组队副本困难多倍掉落 **/
	public string GetTeamCopyDoubleText(){
		if (GameConst.IsFantiVer ()) {
			return LanguageManager.GetWord("DifferentManager_700");
		} else {
			return LanguageManager.GetWord("DifferentManager_700");
		}
	} 
	public string GetTeamCopyDoubleText2(){
		if (GameConst.IsFantiVer ()) {
			return LanguageManager.GetWord("DifferentManager_700");
		} else {
			return LanguageManager.GetWord("DifferentManager_700");
		}
	} 
	
	public string GetBuyTiLiVal() {
		return "40";
	}

	/** 获得随机昵称组合 ss双字例如 豹卡 v1.0.0时代合并生成 **/
	public string[][] GetRandomRoleNameLayout(){
		// Each inner array is one name pattern of part codes in order, and the English layouts use
		// only s and t parts.
		if (GameConst.IsEnglishVer ()) {
			string[][] zhData = new string[][] {  //s 单字数据 d 双字数据 t 后缀数据 x 前缀 
				new string[] { "s" },new string[] {"t", "s"},new string[] {"s","t"},new string[] {"t","s","t"},
			};
			return zhData;
		}
		else{			
			string[][] zhData = new string[][] {  //s 单字数据 d 双字数据 t 后缀数据 x 前缀 
				new string[] { "s", "t", "d" }, new string[] { "t", "s", "s", "d" }, new string[] { "s", "s", "t", "d" }, new string[] { "t", "s", "d", "t" }, new string[] { "d", "t", "s" }, 
				new string[] { "d", "s", "s" }, new string[] { "x", "s", "t" }, new string[] { "x", "t", "d" }, new string[] { "x", "s", "t", "s" }
			};
			return zhData;
		}
	}
}
