/*
 * Runs a timed click-to-damage duel against one monster model. On open it looks up the gold-rush
 * row for the level chosen in IndianaCrazeView and shows a 3-second start countdown. It then
 * enables the two attack buttons and starts the timeTrials coroutine, which ticks the clock once a
 * second and recomputes DPS. Each click counts as one point of damage. Reaching the row's hp
 * before time runs out either asks the server for a chest through IndianaCrazeMode or shows an
 * overflow result, and running out of time or confirming the close shows failure.
 */
using com.game;
using com.game.data;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.u3d.bases.display;
using Com.Game.Module.Manager;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.character;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.com.game.module.IndianaCraze
{
    internal class IndianaCrazeDuelView : BaseView<IndianaCrazeDuelView>
  {
    private UISlider exp_progress;
    private UILabel expLabel;
    private UILabel gradeLabel;
    private UILabel timeLabel;
    private GameObject[] rightItem;
    private Button btn_combat1;
    private Button btn_combat2;
    private Button btn_sure;
    private UIToggle btn_easy;
    private UIToggle btn_normal;
    private UIToggle btn_hard;
    private GameObject tipsGo;
    private GameObject mode;
    private GameObject hutrView;
    private GameObject hutrpos;
    private int combatNum;
    private int countDowm;
    private int dps;
    /// <summary>
    /// Set on a win so the countdown loop ends and the win branch cannot fire a second time.
    /// </summary>
    private bool isSuccess;
    private SysGoldRushVo GoldRush;
    private BaseDisplay display;

    public override string url
    {
      get
      {
        return "UI/IndianaCraze/IndianaCrazeDuelView.assetbundle";
      }
    }

    public override ViewLayer layerType
    {
      get
      {
                return ViewLayer.MiddleLayer;
      }
    }

    public override bool isDestroy
    {
      get
      {
        return true;
      }
    }

    protected override void Init()
    {
      this.exp_progress = this.FindInChild<UISlider>("exp_progress");
      this.timeLabel = this.FindInChild<UILabel>("TimeLabel");
      this.expLabel = this.FindInChild<UILabel>("exp_progress/value");
      this.gradeLabel = this.FindInChild<UILabel>("GradeLabel");
      this.btn_combat1 = this.FindInChild<Button>("btn1");
      this.btn_combat1.onClick = new UIWidgetContainer.VoidDelegate(this.combatBtn);
      this.btn_combat2 = this.FindInChild<Button>("btn2");
      this.btn_combat2.onClick = new UIWidgetContainer.VoidDelegate(this.combatBtn);
      this.hutrpos = this.FindChild("hutr");
      this.hutrView = this.FindChild("hutr/drop");
      this.hutrView.SetActive(false);
      this.tipsGo = this.FindChild("resultTips");
      this.tipsGo.SetActive(false);
      this.mode = this.FindChild("mode");
      // Closing asks for confirmation first. Confirming shows the failure result instead of
      // closing, and the result panel's button then closes the view.
      this.FindInChild<Button>("btn_close").onClick = (UIWidgetContainer.VoidDelegate) (e => ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("IndianaCrazeDuelView_100"), "SELECT_ONE", (ClickCallback) (() => this.resultTpis(0, 0, 0, false)), string.Empty, (ClickCallback) null, string.Empty));
      this.isSuccess = false;
      this.combatNum = 0;
      this.dps = 0;
    }

    protected override void HandleAfterOpenView()
    {
      NGUITools.SetButtonEnabled(this.btn_combat1, false);
      NGUITools.SetButtonEnabled(this.btn_combat2, false);
      // GetGoldRushVo returns null when no row's lvl matches, so the level must name a configured
      // row before this view opens.
      this.GoldRush = Singleton<IndianaCrazeMode>.Instance.GetGoldRushVo(Singleton<IndianaCrazeView>.Instance.level);
      this.countDowm = (int) this.GoldRush.time;
      this.timeLabel.text = LanguageManager.GetWord("IndianaCrazeDuelView_200") + this.countDowm + LanguageManager.GetWord("IndianaCrazeDuelView_300");
      this.dataUpdate();
      this.AddMonster(970301U);
      // The buttons stay disabled until the 3-second start countdown ends, so no clicks count
      // before the clock starts.
      PkStartCountdownControl.StartCountdown(3U, (() =>
      {
                NGUITools.SetButtonEnabled(this.btn_combat1, true);
        NGUITools.SetButtonEnabled(this.btn_combat2, true);
                CoroutineManager.StartCoroutine(this.timeTrials(), true);
      }));
    }

    protected override void HandleBeforeCloseView()
    {
    }

    public override void RegisterUpdateHandler()
    {
    }

    public override void CancelUpdateHandler()
    {
    }

    public override void DataUpdated(object sender, int code)
    {
    }

    private void dataUpdate()
    {
      this.gradeLabel.text = ColorUtils.GetColorText("[4e321e]", "DPS：") + ColorUtils.GetColorText("[8f602f]", this.dps.ToString()) + "\n" + ColorUtils.GetColorText("[4e321e]", LanguageManager.GetWord("IndianaCrazeDuelView_400")) + ColorUtils.GetColorText("[8f602f]", this.combatNum.ToString());
      // Remaining hp is the row's hp minus the clicks. With hp 100 and 30 clicks the label reads
      // 70/100 and the slider sits at 0.7.
      float remainingHp = (float) ((long) this.GoldRush.hp - this.combatNum);
      this.expLabel.text = remainingHp + "/" + this.GoldRush.hp;
      this.exp_progress.value = remainingHp / this.GoldRush.hp;
    }

    private void combatBtn(GameObject go)
    {
      // Counts the hit and plays action state 10 on the monster. It then refreshes the labels,
      // checks for a win against the seconds left and spawns a floating hit marker.
      ++this.combatNum;
      this.display.Controller.ACTControler.SetState(10);
      this.dataUpdate();
      this.bloodUpdate(this.countDowm, (int) this.GoldRush.hp, this.combatNum);
      this.headInfo();
    }

    private void headInfo()
    {
      // Clones the hidden drop template under the hutr anchor at a random x from -50 to 49. The
      // clone tweens up to y 50 at a fixed z of -100 and is destroyed after one second, so markers
      // do not pile up.
      GameObject go = NGUITools.AddChild(this.hutrpos, this.hutrView);
      float offsetX = (float) Random.Range(-50, 50);
      go.GetComponent<TweenPosition>().from.x = offsetX;
      go.GetComponent<TweenPosition>().to.x = offsetX;
      go.GetComponent<TweenPosition>().to.y = 50f;
      go.GetComponent<TweenPosition>().from.z = -100f;
      go.GetComponent<TweenPosition>().to.z = -100f;
      go.SetActive(true);
      Object.Destroy((Object) go, 1f);
    }

    private void bloodUpdate(int time, int blood, int combat)
    {
      // A win needs time left, clicks at least equal to hp and no earlier win. The buttons are
      // disabled at once so extra clicks are not counted.
      if (time > 0 && combat >= blood && !this.isSuccess)
      {
                NGUITools.SetButtonEnabled(this.btn_combat1, false);
        NGUITools.SetButtonEnabled(this.btn_combat2, false);
        // With fewer than 3 chests held, the server is asked for a chest at this level, and the
        // result panel appears when the box list comes back through setRushBoxDate. At 3 or more,
        // the win is shown directly with the overflow message instead of a reward icon.
        if (Singleton<IndianaCrazeMode>.Instance.chest.Count < 3)
        {
          this.isSuccess = true;
                    Singleton<IndianaCrazeMode>.Instance.request1((byte) Singleton<IndianaCrazeView>.Instance.level);
        }
        else
        {
          this.isSuccess = true;
          this.resultTpis(1, 0, 0, true);
        }
      }
      else
      {
        if (time >= 0 || blood <= combat)
          return;
        this.resultTpis(0, 0, 0, false);
      }
    }

    private IEnumerator timeTrials()
    {
      while (this.countDowm > 0 && !this.isSuccess)
      {
        yield return (object) new WaitForSeconds(1f);
        --this.countDowm;
        // DPS is clicks divided by whole seconds elapsed, using integer division. With time 30, 20
        // seconds left and 55 clicks it is 55 / 10 = 5. The equality test keeps the divisor from
        // being zero.
        this.dps = (long) this.GoldRush.time == this.countDowm ? 0 : this.combatNum / ((int) this.GoldRush.time - this.countDowm);
        this.timeLabel.text = LanguageManager.GetWord("IndianaCrazeDuelView_500") + this.countDowm + LanguageManager.GetWord("IndianaCrazeDuelView_600");
      }
      // Failure is shown only when the clock reached zero, the view is still open and no win was
      // recorded, because the loop also exits on a win.
      if (this.countDowm == 0 && this.IsOpened && !this.isSuccess)
        this.resultTpis(0, 0, 0, false);
    }

    /// <summary>
    /// result 1 shows the success title with the reward icon framed by quality; when isoverflow is
    /// set, a text message replaces the icon. result 0 shows the failure title and message. Any
    /// other value only fills the DPS line, and in every case the confirm button is wired to close
    /// the view.
    /// </summary>
    public void resultTpis(int result, int iconid, int quality, bool isoverflow)
    {
      this.tipsGo.SetActive(true);
      this.mode.SetActive(false);
      UILabel failedLabel = NGUITools.FindInChild<UILabel>(this.tipsGo, "failedLabel");
      if (result == 1)
      {
                NGUITools.FindInChild<UISprite>(this.tipsGo, "titleImg").spriteName = "tiaozhanchenggong";
                NGUITools.FindChild(this.tipsGo, "icon").SetActive(true);
        if (isoverflow)
        {
          NGUITools.FindChild(this.tipsGo, "icon").SetActive(false);
          NGUITools.SetActive((UIRect) failedLabel, true);
          failedLabel.text = LanguageManager.GetWord("IndianaCrazeDuelView_700");
        }
        else
        {
          string itemFrameNameByColor = UIUtils.getItemFrameNameByColor(quality);
                    ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(this.tipsGo, "icon/goods"), iconid);
          NGUITools.FindInChild<UISprite>(this.tipsGo, "icon/border").spriteName = itemFrameNameByColor;
          NGUITools.FindInChild<UISprite>(this.tipsGo, "icon/bg").spriteName = itemFrameNameByColor + "1";
          this.tipsGo.SetActive(true);
        }
      }
      else if (result == 0)
      {
                NGUITools.FindInChild<UISprite>(this.tipsGo, "titleImg").spriteName = "tiaozhanshibai";
                NGUITools.FindChild(this.tipsGo, "failedLabel").SetActive(true);
        NGUITools.SetActive((UIRect) failedLabel, true);
        failedLabel.text = LanguageManager.GetWord("IndianaCrazeDuelView_800");
      }
      NGUITools.FindInChild<UILabel>(this.tipsGo, "dpsLabel").text = "DPS:" + this.dps;
      NGUITools.FindInChild<Button>(this.tipsGo, "btn_sure").onClick = (UIWidgetContainer.VoidDelegate) (e => this.CloseView());
    }

    private void AddMonster(uint monsterId)
    {
      MonsterVo monster = new MonsterVo();
      monster.Type = 400;
      monster.monsterId = monsterId;
      monster.Name = "monster";
      // model_radio is read up front so the load callback can scale the model once it arrives.
      int modelRadio = monster.MonsterVO.model_radio;
      monster.ModelLoadCallBack = (System.Action<BaseDisplay>) (dp =>
      {
                // If the view was closed before the model finished loading, the display is
                // disposed instead of placed.
                if (Singleton<IndianaCrazeDuelView>.Instance.IsOpened)
          this.LoadMonsterCallback(dp, modelRadio);
        else
          dp.Dispose();
      });
      this.display = MonsterDisplay.CreateMonster(monster);
      this.display.GoBase.transform.parent = this.mode.transform;
    }

    private void LoadMonsterCallback(BaseDisplay display, int modelRadio)
    {
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
      display.GoBase.transform.localPosition = Vector3.zero;

            // Scale is 30 × modelRadio × 0.03, which is 0.9 per unit of model_radio. A model_radio
            // of 100 gives 90 on each axis.
            display.GoBase.transform.localScale = new Vector3(30f, 30f, 30f) * (float) modelRadio * 0.03f;//显示比例
      
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
    }
  }
}
