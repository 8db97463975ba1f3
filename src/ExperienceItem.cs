/*
 * Builds and refreshes one row of the daily activity list from a SysDailyActivityVo and a prefab
 * instance. The constructor finds the row's child widgets, wires the join button to
 * ExperienceView.ItemOnClick, fills the reward icon and sets the level-lock and button texts.
 * UpdateLiveness fills the count labels from ExperienceMode.Infos, or from DailyDungeonMode
 * through SetRemain for the experience and gold dungeons. Update re-evaluates the open tick,
 * button text and finished marker each time it is called. The static CheckIsOpen is also used by
 * ExperienceMode for red points and sorting.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Adventure;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.manager;
using com.game.module.Experience;
using com.game.data;
using com.game.module.Quiz;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.ResourceFight;
using com.game.utils;
using com.game.vo;
using System;
using Com.Game.Module.Boss;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.TeamCopy;
using PCustomDataType;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.GuardShengZong;
using com.game.module.ResourceDomain;
using com.game.module.StarMaze;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Tips;
using com.game.module.PVPLd;
using Assets.Scripts.com.game.module.ZiFu;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.TrumpFight;
using Assets.Scripts.com.game.module.Fishing;

public class ExperienceItem
{
    /// <summary>
    /// Tick object shown while CheckIsOpen reports the activity open; Update reads its activeSelf
    /// to pick the button text.
    /// </summary>
    public GameObject gou;
    private UILabel timeLab;
    public int id;
    private SysDailyActivityVo vo;
    /// <summary>
    /// True when the player's level was below the activity's open level at construction; it is
    /// never recomputed, and Update does nothing while it is set.
    /// </summary>
    private bool isNoLvl;
    public GameObject item;
    public Button btnUc;
    private UISprite over;
    private UIWidgetContainer bg;
    /// <summary>
    /// Remaining seconds for the countdown of activity 189; assigned from outside this class and
    /// decremented by one on each showTime call.
    /// </summary>
    public int time_end;
    /// <summary>
    /// Chooses the countdown prefix in showTime: 0 selects str2, any other value selects startStr.
    /// </summary>
    public byte curState;
    private string startStr = LanguageManager.GetWord("ExperienceItem_1000");
    private string str2 = LanguageManager.GetWord("ExperienceItem_1100");

    public ExperienceItem(SysDailyActivityVo vo, GameObject titem)
    {
        // The row stays hidden while its widgets are configured and is shown again at the end of
        // the constructor.
        titem.SetActive(false);
        this.vo = vo;
        this.id = vo.id;
        this.item = titem;
        bg = NGUITools.FindInChild<UIWidgetContainer>(titem, "bg");
        Singleton<Com.Game.Module.Tips.TipsManager>.Instance.regiestActivityTips(vo,bg);
        btnUc = NGUITools.FindInChild<Button>(titem, "join");
        btnUc.onClick = (GameObject obj) =>
        {
            Singleton<ExperienceView>.Instance.ItemOnClick(this);
        };
        this.over = NGUITools.FindInChild<UISprite>(titem, "over");
        this.over.SetActive(false); //默认不显示

        // Must run after item and over are assigned, since it writes to the row's labels and
        // SetRemain toggles over.
        UpdateLiveness();

        // Only the first parsed number is used, as the goods id of the single reward icon; an
        // empty list leaves the icon child untouched.
        int[] reward = StringUtils.GetStringToInt(vo.rewards);
        if (reward.Length > 0)
        {
            GameObject goods = NGUITools.FindChild(titem, "item/0");
            ItemContainer it = NGUITools.AddMissingComponent<ItemContainer>(goods).initContainer();
            it.setGoods((uint)reward[0], 0);
            it.updateGoodsSprite();
            goods.SetActive(true);
        }
        this.gou = NGUITools.FindChild(titem, "gou");
        this.timeLab = NGUITools.FindInChild<UILabel>(titem, "time");
        if (gou != null)
        {
            gou.SetActive(false);
        }

        int openlvl = OpenLevelLimitManager.GetOpenLevel(id);
        // Example: open level 30 and player level 25 lock the row, which then shows "30" plus the
        // lock text and a lock caption on the button.
        isNoLvl = MeVo.instance.Level < openlvl;
        timeLab.SetActive(true);
        if (isNoLvl)
        {
            timeLab.text = openlvl + LanguageManager.GetWord("ExperienceItem_100");
            this.btnUc.label.text = LanguageManager.GetWord("ExperienceItem_200");
        }
        else if (vo.type == 1)
        {
            timeLab.SetActive(false);
        }
        else
        {
            timeLab.text = vo.info;
        }

        btnUc.gameObject.SetActive(true);
        // Row 138 hides its button for a player with no guild (guildId 0) and otherwise gets its
        // own caption; Update repeats this check while the activity is open.
        if (id == 138)
        {
            if(MeVo.instance.guildId == 0)
            {
                btnUc.gameObject.SetActive(false);
            }
            else
            {
                btnUc.label.text = LanguageManager.GetWord("ExperienceItem_201");
            }
        }

        titem.SetActive(true);

    }

    /// <summary>
    /// A missing Infos entry leaves both count and value at 0, so a row with no server data shows 0
    /// against its limits.
    /// </summary>
    public void UpdateLiveness()
    {

        int cur = 0;
        int reward = 0;
        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            PLiveness pinfo = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
            cur = pinfo.count;
            reward = pinfo.value;
        }
        NGUITools.FindInChild<UILabel>(item, "title").text = vo.name;
        // With max 0 the caption falls back to a word instead of a "value/max" fraction.
        NGUITools.FindInChild<UILabel>(item, "v1").text = LanguageManager.GetWord("ExperienceItem_400") + (vo.max > 0 ? string.Format("[FED600]{0}[-]", reward + "/" + vo.max) : LanguageManager.GetWord("ExperienceItem_500"));

        // The experience and gold dungeons take their counts from DailyDungeonMode remaining
        // values instead of Infos; passing true makes SetRemain use the bought-count formula.
        if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon(vo.id))
        {
            SetRemain(Singleton<DailyDungeonMode>.Instance.remainExp, true);
        }
        else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon(vo.id))
        {
            SetRemain(Singleton<DailyDungeonMode>.Instance.remainGold);
        }
        else
        {
            NGUITools.FindInChild<UILabel>(item, "v0").text = vo.times + ": " + (vo.limit > 0 ? string.Format("[FED600]{0}[-]", cur + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));
        }
    }

    public void Update()
    {
        // Locked rows keep the texts set in the constructor.
        if (isNoLvl) return;
        //检查活动是否开启
        if (!Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
        {
            // Daily dungeons are skipped because SetRemain drives their over marker; for the
            // others it is cleared here and set again by the count check below, so it follows the
            // current counts on every call.
            over.SetActive(false);
        }
        gou.SetActive(CheckIsOpen(id));


        // Only timed activities (type 2) that are not open get the waiting caption and a time
        // label; 74 shows the next ambush time from ExperienceMode and 189 runs the local
        // countdown.
        if (gou.activeSelf == false && vo.type == 2)
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
            timeLab.SetActive(true);
            if (vo.id == 74)
            {
                timeLab.text = Singleton<ExperienceMode>.Instance.NextOpenTime_Random_BOSS;
            }
            else if(vo.id == 189)
            {
                showTime();
            }
        }
        else
        {
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700");
            timeLab.SetActive(false);
            // Open rows hide the time label, except 62 during double time, which shows its own
            // text.
            if (vo.id == 62 && Singleton<TeamCopyMode>.Instance.IsDoubleTime)
            {
                timeLab.text = LanguageManager.GetWord("ExperienceItem_800");
                timeLab.SetActive(true);
            }
            else if (id == 138)
            {
                if (MeVo.instance.guildId == 0)
                {
                    btnUc.gameObject.SetActive(false);
                }
                else
                {
                    btnUc.label.text = LanguageManager.GetWord("ExperienceItem_201");
                }
            }
            else if (id == 179)
            {
                btnUc.gameObject.SetActive(false);
            }
        }

        //检查次数
        if (!Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(vo.id))
        {
            // Runs after the state texts above so a reached limit overrides the button caption;
            // only a count exactly equal to the limit triggers it.
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness pinfo = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                if (vo.limit > 0 && pinfo.count == vo.limit)
                {
                    over.SetActive(true);
                    btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
                }
            }
        }

    }

    /// <summary>
    /// The level gate is checked first, then a per-id state flag from the owning mode; any id not
    /// listed returns false even when the level is reached.
    /// </summary>
    public static bool CheckIsOpen(int id)
    {
        int openlvl = OpenLevelLimitManager.GetOpenLevel(id);
        if (MeVo.instance.Level < openlvl) return false;//等级未开启
        switch (id)
        {
            case 45:
                return Singleton<Com.Game.Module.Boss.BossMode>.Instance.ShowTips;//巅峰
            case 49:
                return Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart;//皇城会答
            case 61:
                return Singleton<PVPDuelMode>.Instance.ShowTips;//天道武神塔 pvp
            case 74:
                return Singleton<Com.Game.Module.SummonBoss.BossRandomMode>.Instance.ShowTips;//boss伏击
            case 62:
                return Singleton<TeamCopyMode>.Instance.ShowTips;
            case 99:
                return Singleton<PVPLuanDouMode>.Instance.ShowTips;
            case 108:
                return Singleton<ZiFuMode>.Instance.ShowTips;
            case 122:
                return Singleton<KingWarMode>.Instance.ShowTips;
            case 138:
                return Singleton<Com.Game.Module.Guild.GuildMode>.Instance.RobberIsOpen;
            case 158:
                return Singleton<StarMazeMode>.Instance.ShowTips;
            case 191:
                return Singleton<ResourceDomainMode>.Instance.ShowTips;
            case 179:
                return Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// remain is the count left, and cur is the used count shown as cur/limit. Non-exp example:
    /// limit 3 and remain 1 give 2/3, and a remain above the limit shows 3/3. The exp branch
    /// ignores remain for cur and uses limit plus bought count minus remainExp, capped at limit:
    /// limit 3, bought 1 and remainExp 2 give 2/3.
    /// </summary>
    internal void SetRemain(uint remain, bool isExp = false)
    {
        long limit = vo.limit;
        int cur = 0;
        if (isExp)
        {
            cur = Math.Min(vo.limit, (int)(vo.limit + Singleton<DailyDungeonMode>.Instance.BuyCountEXP - Singleton<DailyDungeonMode>.Instance.remainExp));
        }
        else
        {
            cur = (int)(limit < remain ? limit : limit - remain);
        }

        NGUITools.FindInChild<UILabel>(item, "v0").text = vo.times + ": " + (limit > 0 ? string.Format("[FED600]{0}[-]", (cur + "/" + limit)) : LanguageManager.GetWord("ExperienceItem_300"));
        // A remain of 0 with a positive limit marks the row finished; otherwise over is cleared.
        if (limit > 0 && remain == 0)
        {
            over.SetActive(true);
            btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
        }
        else
        {
            over.SetActive(false);
        }
    }

    private void showTime()
    {
        // Decrements before checking, so a time_end of 1 already shows 00:00:00.
        time_end--;
        if (time_end <= 0)
        {
            timeLab.text = "00:00:00";
            return;
        }
        // Example: time_end 126 becomes 125, giving "02" minutes and "05" seconds between the
        // prefix and unit words; minutes are not folded into hours.
        int min = time_end / 60;
        int sec = time_end % 60;
        string s = curState == 0 ? str2 : startStr;
        timeLab.text = (s + string.Format("{0:D2}", min) + LanguageManager.GetWord("ExperienceItem_1200") + string.Format("{0:D2}", sec) + LanguageManager.GetWord("ExperienceItem_1300"));
    }
}
