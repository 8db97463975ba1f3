/*
 * Shows a guild fight team of up to three members in a panel loaded asynchronously from an asset
 * bundle. Update can be called before loading finishes: it only stores the list, and Init then
 * replays the stored list once the panel and buttons exist. After that, each Update redraws the
 * three slots and decides from the first member whether the local player leads the team. That
 * decision sets the label of btn_q and the visibility of btn_c.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.manager;
using com.game.vo;

namespace com.game.module.Guild.GuildFight
{
	public class GuildFTeam
    {
		private List<PCustomDataType.PTeamMember> teamList;//队伍列表
		private bool isInit = false;
		private GameObject gameObject;
		private Button btn_q;
		private Button btn_c;
		/// <summary>
		/// Leader state last applied to the btn_q label; it starts false.
		/// </summary>
		private bool MeIsLeader;

		public GuildFTeam(GameObject parentObj)
        {
            // The load completes later, so isInit stays false until LoadFinish runs Init.
            AssetManager.Instance.LoadAsset<GameObject>("UI/Guild/FTeam.assetbundle", LoadFinish, null, true, true, false);
			void LoadFinish(GameObject prefab)
            {
                // If the parent or prefab is missing, Init never runs and Update keeps only
                // storing the list.
                if (parentObj != null && prefab != null)
                {
                    gameObject = NGUITools.AddChild(parentObj, prefab);
                    Init(gameObject);
                }
            }
        }

		private void Init(GameObject obj)
        {
			btn_q = NGUITools.FindInChild<Button>(gameObject, "btn_q");
			btn_c = NGUITools.FindInChild<Button>(gameObject, "btn_c");
            isInit = true;
            // Replays the list saved by any Update calls made before loading finished.
            Update(teamList);
		}

		/// <summary>
		/// 更新队伍信息
		/// </summary>
		/// <param name="teamList">List.</param>
		public void Update(List<PCustomDataType.PTeamMember> teamList)
        {
			this.teamList = teamList;
            if (isInit)
            {
                // There are always three slots; with two members, slots 0 and 1 are filled and
                // slot 2 is drawn as vacant.
                for (int i = 0; i < 3; i++)
                {
                    if (teamList != null && i < teamList.Count)
                        UpdateTeamMember(teamList[i], i);
                    else
						UpdateTeamMember(null, i);
				}
				bool meIsLeaser = false;
                if (teamList != null && teamList.Count > 0)
                {
                    // The first list entry is treated as the leader.
                    meIsLeaser = teamList[0].id == MeVo.instance.Id;
                }
                // The label is rewritten only when the leader state changes.
                if (meIsLeaser != MeIsLeader)
                {
                    if (meIsLeaser)
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_100");//解散队伍
                    }
                    else
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_200");//退出队伍
                    }
                    MeIsLeader = meIsLeaser;
				}
				btn_c.SetActive(MeIsLeader);
			}
		}
       
        private void UpdateTeamMember(PCustomDataType.PTeamMember pMember, int index)
        {
			// Children are found by the path index + "/ico", so the prefab needs slot children
			// named 0, 1 and 2.
			UISprite ico = NGUITools.FindInChild<UISprite>(gameObject, index + "/ico");
			UILabel name = NGUITools.FindInChild<UILabel>(gameObject, index + "/name");
			UILabel zhanli = NGUITools.FindInChild<UILabel>(gameObject, index + "/zhanli");

			if (pMember == null)
			{
                ico.spriteName = null;
                name.text = "[7c7c7c]" + LanguageManager.GetWord("GuildFTeam_300");//空缺
                NGUITools.SetActive(zhanli, false);
			}
			else
			{
			    ico.atlas = Com.Game.Module.Manager.AtlasManager.Instance.GetAtlas("CommonIcon");
				// For example, job 3 gives the sprite name "31".
				ico.spriteName = pMember.job + "1";
                name.text = pMember.name;
                NGUITools.SetActive(zhanli, true);
                zhanli.text = pMember.fight.ToString();
            }
        }
    }
}
