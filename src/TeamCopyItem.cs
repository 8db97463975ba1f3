/*
 * Drives one dungeon entry in the team-copy list: it wires its child widgets once, then fills them
 * from a server dungeon record and from the static map and dungeon tables. Set calls Init itself,
 * sets IsOpen from the level and previous-map checks in TeamCopyMode, and then shows either the
 * fight requirement and remaining runs or the reason the entry is locked. The click handler reads
 * the same IsOpen and tip, so it reflects the most recent Set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Com.Game.Module.TeamCopy;
using com.game.module.map;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.utils;
using com.game.consts;

public class TeamCopyItem : MonoBehaviour
{
    private Camera uiCamera;
    private Button btnFirstKill;
    private UILabel labMapName;
    private UILabel labCondition;
    private UILabel labFight;
    private UILabel labTime;
    private List<ItemContainer> rewards;
    private List<MonsterContainer> monsters;
    private UISprite sprSelect;
    private Button btnCopy;
    /// <summary>
    /// Guards Init so the widget lookups and click wiring happen only once per component.
    /// </summary>
    private bool isInit = false;

    public SysTeamDungeonVo TeamCopyVo { get; set; }
    /// <summary>
    /// Fight-capacity requirement shown to the player; Set replaces this default with the map's
    /// fight_capacity.
    /// </summary>
    public int NeedFight = 100;
    /// <summary>
    /// Reason text from the last failed unlock check; Set fills it, and CopyItemOnClick shows it
    /// when the entry is locked.
    /// </summary>
    private string tip = string.Empty;
    public Boolean IsOpen { get; set; }

    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;

            btnFirstKill = NGUITools.FindInChild<Button>(gameObject, "firstkill");
            btnFirstKill.onClick = FirstKillOnClick;
            btnCopy = gameObject.GetComponent<Button>();
            btnCopy.onClick = CopyItemOnClick;            
            labMapName = NGUITools.FindInChild<UILabel>(gameObject, "mapname");
            labCondition = NGUITools.FindInChild<UILabel>(gameObject, "condition");
            labFight = NGUITools.FindInChild<UILabel>(gameObject, "fight");
            labTime = NGUITools.FindInChild<UILabel>(gameObject, "time");
            sprSelect = NGUITools.FindInChild<UISprite>(gameObject, "selected");
            NGUITools.SetActive(sprSelect, false);            
            rewards = new List<ItemContainer>();
            monsters = new List<MonsterContainer>();
            // Builds exactly three monster slots and three reward slots, looked up by child names
            // numbered 1 to 3, so Set can show at most the first three ids of each table field.
            for (int i = 1; i <= 3; ++i)
            {
                MonsterContainer con = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(gameObject, "monster" + i+"/touxiang"));
                con.Init();
                con.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                monsters.Add(con);

                GameObject itemObj = NGUITools.FindChild(gameObject, "item" + i);
                ItemContainer itemCon = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
                itemCon.initContainer();
                itemCon.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                rewards.Add(itemCon);
            }
        }
        // IsOpen is reset on every call, even when the one-time setup is skipped.
        this.isInit = true;
        IsOpen = false;
    }

    public void Set(PCustomDataType.PTeamDungeon info)
    {
        Init();
        gameObject.SetActive(true);
        SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(info.id);
        TeamCopyVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(info.id);
        NeedFight = mapVo.fight_capacity;
        tip = string.Empty;
        IsOpen = false;
        // The checks are nested, so preMapFinished runs only when the level check passes; tip ends
        // up holding the message of whichever check failed, and IsOpen is true only when both
        // pass.
        if (Singleton<TeamCopyMode>.Instance.lvEnough(info.id, out tip))
        {
            if (Singleton<TeamCopyMode>.Instance.preMapFinished(info.id, out tip))
            {
                IsOpen = true;
            }
        }

        labMapName.text = mapVo.name;
        int[] rewardstr = StringUtils.GetArrayStringToInt(TeamCopyVo.reward_show);
        // Slots past the end of reward_show get the empty icon instead of being hidden; e.g. with
        // two ids, slots 0 and 1 show items and slot 2 shows EMPTY_ICON.
        for (int i = 0; i < rewards.Count; ++i)
        {
            if (rewardstr.Length > i)
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], (UInt32)rewardstr[i],ItemType.BaseGoods);
                rewards[i].setGoods((UInt32)rewardstr[i], 0,true);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], Singleton<ItemManager>.Instance.EMPTY_ICON,ItemType.BaseGoods);
            }
        }
        int[] monsterArr = StringUtils.GetArrayStringToInt(TeamCopyVo.mon);
        // Unlike the reward slots, unused monster slots are hidden.
        for (int i = 0; i < monsters.Count; ++i)
        {
            if (monsterArr.Length > i)
            {
                monsters[i].SetActive(true);                
                monsters[i].setMonster((UInt32)monsterArr[i],ViewLayer.TopUILabyer,true);
            }
            else
            {
                monsters[i].SetActive(false);
            }
        }

        if (IsOpen)
        {
            ShowSpriteGray(false);
            NGUITools.SetActive(labCondition, false);
            NGUITools.SetActive(labFight, true);
            labFight.text = LanguageManager.GetWord("TeamCopyItem_100") + NeedFight;
            NGUITools.SetActive(labTime, true);
            // Remaining runs are totalTimes minus useTimes, e.g. total 3 and used 1 shows "2/3"
            // after the localized prefix.
            labTime.text = LanguageManager.GetWord("TeamCopyItem_200") + (info.totalTimes - info.useTimes) + "/" + info.totalTimes;
        }
        else
        {
            ShowSpriteGray(true);
            NGUITools.SetActive(labCondition, true);
            labCondition.text =tip;

            NGUITools.SetActive(labFight, false);
            NGUITools.SetActive(labTime, false);
        }
    }

    /// <summary>
    /// Greys (true) or restores (false) the "icon" sprite under every reward and monster slot; a
    /// slot with no such sprite is skipped.
    /// </summary>
    private void ShowSpriteGray(Boolean value)
    {
        for (int i = 0; i < rewards.Count; ++i)
        {
            var sprite = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "icon");
            if (sprite != null)
            {
                NGUITools.SetSpriteGray(sprite, value);
            }
        }
        for (int i = 0; i < monsters.Count; ++i)
        {
            var sprite = NGUITools.FindInChild<UISprite>(monsters[i].gameObject, "icon");
            if (sprite != null)
            {
                NGUITools.SetSpriteGray(sprite, value);
            }
        }
    }

    public void Selected(Boolean value)
    {        
        NGUITools.SetActive(sprSelect, value);
    }

    private void FirstKillOnClick(GameObject go)
    { 
        Singleton<TeamCopyMode>.Instance.FirstKillerInfo((UInt32)this.TeamCopyVo.id);
    }

    private void CopyItemOnClick(GameObject go)
    {
        // A locked entry cannot be selected; the tip stored by Set is shown as an error instead.
        if (IsOpen)
        {
            Singleton<TeamCopyView>.Instance.ClickSelectItem(this);
        }
        else
        {
            com.game.Public.Message.MessageManager.ShowError(tip);
        }
    }

    void Update()
    {
    }
}
