/*
 * Gates features by player level using SysGuideLimitVo rows fetched by id from BaseDataMgr. A row
 * counts only when its ID equals the requested id, and its lvl is the lowest level that opens the
 * feature.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using UnityEngine;

public class OpenLevelLimitManager : MonoBehaviour
{
	/// <summary>Function ids of the experience-panel activities (UIGuideConst ids).</summary>
	public enum ExpActIdx { PVPDUEL = 61 }

	/// <summary>
	/// Returns true when locked, the reverse of CheckOpenState, and then always shows the
	/// level-limit error; e.g. lvl 20 with playerLevel 15 gives true.
	/// </summary>
	public static bool checkLeveByGuideLimitID(int id, int playerLevel)
	{
		bool result = false;
		SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
		if (limitVo != null && limitVo.ID == id && playerLevel < limitVo.lvl)
		{
			result = true;
			string word = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", string.Empty + limitVo.lvl);
			MessageManager.ShowError(word);
		}
		return result;
	}

	public static bool CheckOpenState(long id, bool isShowTips = false)
	{
		bool locked = false;
		SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
		if (limitVo != null && limitVo.ID == id && com.game.vo.MeVo.instance.Level < limitVo.lvl)
		{
			locked = true;
			if (isShowTips)
			{
				string word = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", string.Empty + limitVo.lvl);
				MessageManager.ShowError(word);
			}
		}
		// Negated so that true means open; an id with no matching row counts as open.
		return !locked;
	}

	public static int GetOpenLevel(int id)
	{
		SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
		if (limitVo != null && limitVo.ID == id)
		{
			return limitVo.lvl;
		}
		// Zero when no row matches.
		return 0;
	}
}
