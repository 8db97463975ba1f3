/*
 * Heads-up display for the LuanDou map, the PK LuanDou map and the guild pre-battle map. It shows
 * live battle stats and runs the revive, quit and activity-over countdowns. TryOpen checks
 * MapParser to decide whether the view applies, hooks the battle view's stop button and sets the
 * layout for the current mode. DataUpdated passes events from PVPLuanDouMode, PVPPKMode and
 * GuildBattleMode to the matching refresh method, but only while the current map belongs to that
 * mode. The countdowns share time, reviveTime, needRevive and cdType. Update calls ShowReviveTime
 * once per second to count them down and resets the state once time reaches zero.
 */
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.game.module.battle;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Module.Copy;
using com.game.module.GuildBattle;
using com.game.module.PVPPK;
using com.game.module.Chat;
using com.game.module.main;
using com.game.vo;

namespace com.game.module.PVPLd
{
public class PVPLuanDouBattleView : BaseView<PVPLuanDouBattleView> ,BattleViewNode
{
	private UILabel lab_roleNum;
	private UILabel lab_currCount;
	private UILabel lab_hurtAdd;
	private UILabel lab_kill;
    private UILabel lab_assist;
	private UILabel lab_die;
    /// <summary>
    /// Shows the running countdown and is hidden when no countdown is active.
    /// </summary>
    private UILabel labRevive;

    private UILabel labelGuildScore;
    private UILabel labelGuildRank;
    private UISprite bg;
	/// <summary>
	/// The countdown in progress: Normal when idle, DIE while waiting to revive, QUIT after the
	/// stop button, and ActOver once the activity has ended.
	/// </summary>
	private CDType _cdType;
	public override com.game.module.test.ViewLayer layerType
	{
		get
		{
			return com.game.module.test.ViewLayer.NoneLayer;
		}
	}
    /// <summary>
    /// 退出按钮
    /// </summary>
    public Button  cancelBtn;
	private CDType cdType
	{
		get{ return _cdType; }
		set{ _cdType = value; }
	}

	protected override void Init ()
	{
		lab_roleNum = FindInChild <UILabel>("top/lab_roleNum");
        lab_currCount = FindInChild<UILabel>("top/lab_currCount");
        lab_hurtAdd = FindInChild<UILabel>("top/lab_hurtAdd");
        lab_kill = FindInChild<UILabel>("top/lab_kill");
        lab_assist = FindInChild<UILabel>("top/lab_assist");
        lab_die = FindInChild<UILabel>("top/lab_die");
        labRevive = FindInChild<UILabel>("revive");
        labRevive.SetActive(false);

        labelGuildRank = FindInChild<UILabel>("top/lab_guildRank");
        labelGuildScore = FindInChild<UILabel>("top/lab_guildScore");
        bg = FindInChild<UISprite>("top/leftBG");
        
        // The cancel button is a child of the revive label, so it can only be seen while the
        // countdown label is active.
        cancelBtn = FindInChild<Button>("revive/btn_quit");
		cancelBtn.onClick = OnCancelBtn;

		// On the LuanDou map the notice queue is cleared and replaced with a single rumor notice.
		if (MapParser.Instance.IsLuanDou)
		{
		    Singleton<NoticeMode>.Instance.ClearList();
            Singleton<NoticeMode>.Instance.AddNotice(NoticeType.Rumor, LanguageManager.GetWord("PVPLuanDouBattleView_200"));
		}
	}

	public  void SetObjects(Button btn_quit)
	{
		// Pressing the battle's stop button starts a five-second quit countdown; the cancel button
		// can then stop it.
		btn_quit.onClick = delegate(GameObject obj) {
			time = 5;
			cdType = CDType.QUIT;
			cancelBtn.label.text =LanguageManager.GetWord("PVPLuanDouBattleView_100");
		};
	}

	protected override void HandleAfterOpenView ()
	{
		// Clears any countdown left over from an earlier opening, so the view starts idle.
		time=0;
		reviveTime=0;
		needRevive=false;
        labRevive.SetActive(false);
        UpdateBattleInfo();
	}

    protected override void HandleBeforeCloseView()
    {
        // The LuanDou damage bonus is kept while still on the LuanDou or guild pre-battle map, and
        // set to zero when the view closes on any other map.
        if (!MapParser.Instance.IsLuanDou && !MapParser.Instance.IsGuildPreBattleMap)
        {
            MeVo.instance.HurtAdd_LD = 0;
        }
    }

	void OnCancelBtn(GameObject go)
	{
        // In DIE or ActOver the button leaves the copy at once. In QUIT it sets time to 0, and
        // Update then clears the countdown and returns to Normal on the next frame, unless a
        // revive wait is still pending.
        if (cdType == CDType.DIE ||cdType==CDType.ActOver)
		{
			Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
        else if (cdType == CDType.QUIT)
        {
            time = 0;
        }
	}

	/// <summary>
	/// The next Time.time at which the once-per-second countdown tick is due.
	/// </summary>
	float UpdateTime;
	/// <summary>
	/// Time.time of the last MP top-up; Update adds 40 MP each time five seconds have passed.
	/// </summary>
	float UpMpTime;
	/// <summary>
	/// Seconds left on the QUIT or ActOver countdown.
	/// </summary>
	private int time;
	private float reviveTime;
	private bool needRevive;
	public override void Update ()
	{
		// Ticks at most once per second whatever the frame rate; each tick lowers both counters
		// through ShowReviveTime.
		if(Time.time>UpdateTime){
			UpdateTime=Time.time+1f;
			if(time>0||reviveTime>0){
				ShowReviveTime();
			}
		}
		// Runs every frame once time is zero. A pending revive wait moves the state to DIE;
		// otherwise any queued revive is sent and the state returns to Normal.
		if (time == 0)
		{
            labRevive.SetActive(false);
			if (reviveTime>0)
			{
                cdType = CDType.DIE;
			}
			else
			{
				if(needRevive){
                    Singleton<RoleMode>.Instance.ReLife((int)ReLifeDataType.BLW);
					needRevive=false;
				}
				
                cdType = CDType.Normal;
			}
		}
        
        if (Time.time - UpMpTime >= 5)
        {
            UpMpTime = Time.time;
            MeVo.instance.CurMp += 40;
        }
	}
	
	/// <summary>
	/// Called once per second while a countdown runs. For a quit, time starts at 5 and the label
	/// reads 4, 3, 2, 1 on later ticks; on the tick that reaches 0, the label hides and
	/// ApplyQuitCopy leaves the copy.
	/// </summary>
	private void ShowReviveTime()
	{
        time--;
        reviveTime--;
        labRevive.SetActive(true);
        cancelBtn.SetActive(true);
		if (cdType == CDType.DIE)
		{
            labRevive.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
            // The player can't quit through this button while dead; the revive is requested when
            // reviveTime reaches 0.
            cancelBtn.SetActive(false);
            if (reviveTime == 0)
			{
                labRevive.SetActive(false);
				needRevive=false;
                Singleton<RoleMode>.Instance.ReLife((int)ReLifeDataType.BLW);
			}
		}
		else if (cdType == CDType.QUIT)
		{
			labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
			if (time == 0)
			{
                labRevive.SetActive(false);
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
			}
		}
        else if (cdType == CDType.ActOver)
        {
            labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
            if (time == 0)
            {
                labRevive.SetActive(false);
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
        }
	}

	/// <summary>
	/// Starts a five-second revive wait. If another countdown is running, the timer is still set
	/// but the state is not changed, so Update only switches to DIE after that countdown reaches
	/// zero.
	/// </summary>
	public void Revive()
  {
      reviveTime = 5;
      needRevive=true;
      if (cdType != CDType.Normal)
		{
			return;
		}
        cdType = CDType.DIE;
        cancelBtn.SetActive(false);
		cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
	}

	public override void RegisterUpdateHandler ()
	{
		Singleton<PVPLuanDouMode>.Instance.dataUpdated += DataUpdated;
        Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
        Singleton<PVPPKMode>.Instance.dataUpdated += DataUpdated;
	}

	public override void CancelUpdateHandler ()
	{
		Singleton<PVPLuanDouMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<PVPPKMode>.Instance.dataUpdated -= DataUpdated;
	}

    public override void DataUpdated(object sender, int code)
    {
        // Each mode's events are handled only while the current map belongs to that mode, so one
        // mode's updates can't overwrite another mode's display.
        if (sender == Singleton<PVPLuanDouMode>.Instance && MapParser.Instance.IsLuanDou)
        {
            switch (code)
            {
                case PVPLuanDouMode.UpdateBattleInfo:
                    UpdateBattleInfo();
                    break;
                case PVPLuanDouMode.UpdateTitle:
                    UpdateTitle(Singleton<PVPLuanDouMode>.Instance.MyTitle);
                    break;
                case PVPLuanDouMode.GameOver:
                    gameOver();
                    break;
            }
        }
        else if (sender == Singleton<PVPPKMode>.Instance && MapParser.Instance.IsPKLuanDou)
        {
            // The PK LuanDou map refreshes only the player count and the kills.
            switch (code)
            {
                case PVPPKMode.UPDATE_BATTLE_INFO:
                    UpdatePKldBattleInfo();
                    break;
            }
        }
        else if (sender == Singleton<GuildBattleMode>.Instance && MapParser.Instance.IsGuildPreBattleMap)
        {
            switch (code)
            {
                case GuildBattleMode.UPDATE_REAL_RECORD:
                    updateGuildBattleInfo();
                    break;
                case GuildBattleMode.UPDATE_PRE_BATTLE_END:
                    gameOver();
                    break;
                case GuildBattleMode.UPDATE_PRE_BATTLE_TITLE:
                    UpdateTitle(Singleton<GuildBattleMode>.Instance.PreBattleTitle);
                    break;
                
            }
        }
    }

    private void updateGuildBattleInfo()
    {
        // Fills the same labels as UpdateBattleInfo from the guild record, plus guild rank and
        // score; nothing changes until the first record arrives.
        GuildWarRealRecordMsg_55_8 battleInfo = Singleton<GuildBattleMode>.Instance.RealRecord;
        if (battleInfo == null)
            return;

        lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + battleInfo.roleNum;
        lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + battleInfo.score;
        lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + battleInfo.hurtAdd + "%";
        lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + battleInfo.kill;
        lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + battleInfo.assist;
        lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + battleInfo.dead;
        labelGuildRank.text = LanguageManager.GetWord("PVPLuanDouBattleView_1500") + battleInfo.guildRank;
        labelGuildScore.text = LanguageManager.GetWord("PVPLuanDouBattleView_1600") + battleInfo.guildScore;
    }
    
    /// <summary>
    /// Shows the end alert, then after two seconds starts an ActOver countdown at 11. The first
    /// tick shows 10, and the copy is left when the count reaches 0.
    /// </summary>
    private void gameOver()
    {
        Singleton<PVPLuanDouKillAlert>.Instance.OpenView(LanguageManager.GetWord("PVPLuanDouBattleView_700"));
        vp_Timer.In(2, () =>
        {
            time = 11;
            cdType = CDType.ActOver;
            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");
        });
    }

	private void UpdateBattleInfo()
	{
		PvpLdRealRecordMsg_59_5 battleInfo =Singleton<PVPLuanDouMode>.Instance.battleInfo;
		if (battleInfo == null)
			return;

		lab_roleNum.text =LanguageManager.GetWord("PVPLuanDouBattleView_900") + battleInfo.roleNum;
		lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + battleInfo.score;
		lab_hurtAdd.text =LanguageManager.GetWord("PVPLuanDouBattleView_1100") + battleInfo.hurtAdd + "%";
		lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + battleInfo.kill;
        lab_assist.text =LanguageManager.GetWord("PVPLuanDouBattleView_1300") + battleInfo.assist;
		lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + battleInfo.dead;
	}

    private void UpdatePKldBattleInfo()
    {
        // Only the player count and kills are shown here; resetUi has already pointed these labels
        // at the left panel.
        PvpPkLdRealRecordMsg_82_32 battleInfo = Singleton<PVPPKMode>.Instance.battleInfo;
		if (battleInfo == null)
			return;

		lab_roleNum.text =LanguageManager.GetWord("PVPLuanDouBattleView_900") + battleInfo.roleNum;
		lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + battleInfo.kill;
    }

	private void UpdateTitle(int title)
	{
		Singleton<PVPLuanDouKillAlert>.Instance.OpenView(title);
	}

    /// <summary>
    /// The battle view calls this to choose its top view. It returns true and opens on the three
    /// matching maps; otherwise it closes itself and returns false.
    /// </summary>
    public bool TryOpen(BattleView battle)
    {
        if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.IsPKLuanDou)
        {
            battle.OpenTopView();
            // The stop button must be hooked here so that it starts this view's quit countdown.
            SetObjects(battle._btnStop); 
            OpenView();
            resetUi();
            // The battle time bar is hidden on the PK LuanDou map and shown on the other two.
            battle.timeBarView.setEnble(!MapParser.Instance.IsPKLuanDou);
            return true;
        }
        else
        {
            CloseView();
            return false;
        }
    }

    /// <summary>
    /// 根据不同玩法重置界面
    /// </summary>
    private void resetUi()
    {
        // PK LuanDou uses the left panel instead of the top one, so its two labels are looked up
        // there before any refresh writes to them.
        FindChild("top").SetActive(!MapParser.Instance.IsPKLuanDou);
        FindChild("left").SetActive(MapParser.Instance.IsPKLuanDou);
        if (MapParser.Instance.IsPKLuanDou)
        {
            lab_roleNum = FindInChild<UILabel>("left/lab_roleNum");
            lab_kill = FindInChild<UILabel>("left/lab_kill");
        }
        bool isGuildPreBattle = MapParser.Instance.IsGuildPreBattleMap;
        labelGuildRank.SetActive(isGuildPreBattle);
        labelGuildScore.SetActive(isGuildPreBattle);
        // The top background is taller on the guild pre-battle map to fit the two extra guild
        // lines.
        bg.height = isGuildPreBattle ? 122 : 92;
    }
}
}
