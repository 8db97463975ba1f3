/*
 * Drives one stage card in the five-stage refine list. FiveRefineView calls Init once with the
 * card's index, then calls SetInfo and InitMonster each time stage data arrives. SetInfo fills in
 * the name, wave progress and stars, and decides whether the enter and sweep buttons can be used.
 * InitMonster creates the stage's monster model once and afterwards only tints it. Entering
 * records the wave range in FiveRefineMode and changes scene, while sweeping passes a confirm
 * dialog and an energy check before asking for a fast fight.
 */
using com.game.manager;
using UnityEngine;
using com.game.consts;
using Com.Game.Module.FiveRefine;
using com.game.module.map;
using com.game.vo;
using com.game.data;
using com.game.sound;
using com.game.Public.Confirm;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;

public class FiveRefineItem : MonoBehaviour
{
	/// <summary>
	/// Monster model shown on the card; null until InitMonster creates it, and null again after
	/// Destroy or after a load that finishes once the view has closed.
	/// </summary>
	public BaseDisplay display;

	private Camera uiCamera;

	private GameObject modelBg;

	/// <summary>
	/// Position of this card in the list, 0 to 4; it indexes FiveRefineMode.RefineMonsterScales
	/// when the model loads.
	/// </summary>
	public int RefineIndex;

	private UISlider sldWave;

	private UILabel labWave;

	private UILabel lab_name;

	private Button btnEnter;

	private Button btnSweep;

	private GameObject starList;

	private UIGrid btnGrp;

	private UILabel lab_desc;

	private UILabel lab_cost;

	public PCustomDataType.PTrialInfo RefineVo { get; set; }

	public bool IsFightMap { get; set; }

	public static int OnCenterIndex { get; set; }

	public bool IsOpen { get; set; }

	public void Init(int index)
	{
		RefineIndex = index;
		// Kept for Update, which projects the card into viewport space every frame.
		uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
		modelBg = this.gameObject.FindChild("juesebg");
		labWave = this.gameObject.FindInChild<UILabel>("sldWave/wave");
		sldWave = this.gameObject.FindInChild<UISlider>("sldWave");
		btnGrp = this.gameObject.FindInChild<UIGrid>("btnGrp");
		btnEnter = this.gameObject.FindInChild<Button>("btnGrp/btn_enter");
		btnSweep = this.gameObject.FindInChild<Button>("btnGrp/btn_sd");

        this.lab_desc = this.gameObject.FindInChild<UILabel>("lab_desc");
        if (null != this.lab_desc)
            this.lab_desc.gameObject.SetActive(false);

        this.btnGrp.SetActive(false);
		this.lab_cost = btnSweep.FindInChild<UILabel>("lab_cost");
		lab_name = this.gameObject.FindInChild<UILabel>("lab_name");
		starList = this.gameObject.FindChild("starList");
		// Below level 50 the sweep button is hidden and the enter button moves to x = 0 so it sits
		// alone in the middle.
		if (MeVo.instance.Level >= 50)
		{
			btnSweep.SetActive(true);
		}
		else
		{
			btnSweep.SetActive(false);
			btnEnter.transform.localPosition = new Vector3(0, btnEnter.transform.localPosition.y, 0);
		}
		SetStar(0);
		IsOpen = false;
		btnEnter.onClick = EnterOnClick;
		btnSweep.onClick = SweepOnClick;
	}

	private void EnterOnClick(GameObject obj)
	{
		// A stored wave of 0 is sent as 1, so a stage never played starts at wave 1.
		Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)((RefineVo.wave != 0) ? RefineVo.wave : 1), RefineVo.waveSum);
		Singleton<MapMode>.Instance.changeScene(RefineVo.mapid);
	}

	/// <summary>
	/// preInfo is the card before this one; while its grade is 0 this card stays locked and names
	/// the stage to clear first. Both buttons are disabled up front and re-enabled only when waves
	/// remain, so a null vo leaves the card inert.
	/// </summary>
	public void SetInfo(PCustomDataType.PTrialInfo vo, PCustomDataType.PTrialInfo preInfo)
	{
		RefineVo = vo;
		btnGrp.SetActive(false);
		btnEnter.isEnabled = false;
		btnSweep.isEnabled = false;
		if (RefineVo == null)
		{
			return;
		}
		SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(RefineVo.mapid);
		lab_name.text = mapVo.name;
		// The slider shows the cleared share: wave 2 of 5 gives 0.4.
		sldWave.value = (float)RefineVo.wave * 1f / (float)RefineVo.waveSum;
		SetStar(vo.grade);
		if (preInfo == null || preInfo.grade > 0)
		{
			this.lab_desc.SetActive(false);
			this.btnGrp.SetActive(true);
			btnEnter.SetActive(true);
			// This grade check replaces the level-based sweep visibility set in Init; sweeping
			// needs a grade of at least 3.
			btnSweep.SetActive(RefineVo.grade >= 3);
			lab_cost.text = LanguageManager.GetWord("FiveRefineItem_300") + RefineVo.energy;
		}
		else
		{
			SysMapVo preMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(preInfo.mapid);
            this.lab_desc.SetActive(true);
            this.lab_desc.text = LanguageManager.GetWord("FiveRefineItem_400") + preMapVo.name + LanguageManager.GetWord("FiveRefineItem_500");
		}
		// A wave count past the total means the stage is finished: the done text shows and both
		// buttons stay disabled from the start of the method.
		if (RefineVo.wave > RefineVo.waveSum)
		{
			labWave.text = LanguageManager.GetWord("FiveRefineItem_100");
		}
		else
		{
			labWave.text = LanguageManager.GetWord("FiveRefineItem_200") + RefineVo.wave + "/" + RefineVo.waveSum;
			btnEnter.isEnabled = true;
			btnSweep.isEnabled = true;
		}
		btnGrp.Reposition();
	}

	/// <summary>
	/// The first call only starts an asynchronous model load; later calls just recolor the existing
	/// model, gray for a finished stage and white otherwise.
	/// </summary>
	public void InitMonster(uint monsterId)
	{
		if (display == null)
		{
			MonsterVo monsterVo = new MonsterVo();
			monsterVo.Type = 400;
			monsterVo.monsterId = monsterId;
			monsterVo.Name = "monster";
			monsterVo.CurHp = 100000uL;
			monsterVo.ModelLoadCallBack = delegate(BaseDisplay dp)
			{
				LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio);
			};
			display = MonsterDisplay.CreateMonster(monsterVo);
			// The model stays under the background node until LoadMonsterCallback moves it into
			// modelContainer.
			display.GoBase.transform.parent = modelBg.transform;
		}
		else if (RefineVo.waveSum < RefineVo.wave)
		{
			ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
		}
		else
		{
			ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
		}
	}

	/// <summary>
	/// Gives the first star children "star04" and the rest "star03"; with three children and star
	/// 2, children 0 and 1 get "star04" and child 2 gets "star03".
	/// </summary>
	private void SetStar(int star)
	{
		int childCount = starList.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			UISprite starSprite = starList.transform.GetChild(i).GetComponent<UISprite>();
			if (i < star)
			{
				starSprite.spriteName = "star04";
			}
			else
			{
				starSprite.spriteName = "star03";
			}
		}
	}

	/// <summary>
	/// Disposing and clearing display makes a second call do nothing.
	/// </summary>
	public void Destroy()
	{
		if (display != null)
		{
			display.Dispose();
			display = null;
		}
	}

	/// <summary>
	/// Runs when the model finishes loading; if FiveRefineView has closed in the meantime the model
	/// is disposed instead of shown.
	/// </summary>
	private void LoadMonsterCallback(BaseDisplay display, int model_radio)
	{
		if (!Singleton<FiveRefineView>.Instance.IsOpened)
		{
			display.Dispose();
			this.display = null;
		}
		else
		{
			display.GoBase.transform.parent = this.gameObject.FindChild("modelContainer").transform;
			NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
			display.GoBase.transform.localPosition = Vector3.zero;
			float stageScale = Singleton<FiveRefineMode>.Instance.RefineMonsterScales[RefineIndex];
			// Final scale is the stage scale times model_radio percent: index 1 with scale 120 and
			// model_radio 100 gives 120 on each axis.
			display.GoBase.transform.localScale = new Vector3(stageScale, stageScale, stageScale) * model_radio * 0.01f;
			display.ChangeDire(3);
			// The AI controller component is removed from the loaded model when one is present.
			MonsterAiController aiController = display.Controller.gameObject.GetComponent<MonsterAiController>();
			if (null != aiController)
			{
				UnityEngine.Object.Destroy(aiController);
			}
			if (RefineVo.waveSum < RefineVo.wave)
			{
				ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
			}
			else
			{
				ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
			}
		}
	}

	private void Update()
	{
		if (!(uiCamera == null))
		{
			// Viewport x runs from 0 to 1, so subtracting 0.5 gives the offset from the screen
			// centre.
			float centreOffset = uiCamera.WorldToViewportPoint(base.transform.position).x - 0.5f;
			if (display != null && display.GoBase != null)
			{
				// The model is shown only within 0.4 of centre, that is viewport x 0.1 to 0.9: a
				// card at x 0.95 (offset 0.45) hides its model.
				display.GoBase.SetActive(centreOffset >= -0.4f && centreOffset <= 0.4f);
			}
		}
	}

    public delegate void VoidDelegate(GuildBossItem cti);

    private void SweepOnClick(GameObject go)
	{
		// Confirm leads to sweepBefor; cancel does nothing.
		ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("FiveRefineItem_600") + RefineVo.energy + LanguageManager.GetWord("FiveRefineItem_700"), string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), null);
	}

	private void sweepBefor()
	{
		// Energy is checked only after confirmation, against FiveRefineMode.CurEnergy at that
		// moment.
		if (Singleton<FiveRefineMode>.Instance.CurEnergy < RefineVo.energy)
		{
			MessageManager.Show(LanguageManager.GetWord("FiveRefineItem_800"));
		}
		else
		{
			sweepFB();
		}
	}

	private void sweepFB()
	{
		// Requests one fast fight on this stage's map and shows the waiting view with a delay,
		// tied to the sweep button.
		Singleton<CopyPointMode>.Instance.ApplyFastFight(RefineVo.mapid, 1);
		Singleton<WaitingView>.Instance.DelayOpenView(btnSweep);
	}
}
