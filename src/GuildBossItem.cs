/*
 * Drives one guild boss card in a scrolling list. Init caches the child widgets and wires the
 * buttons. Set picks one of three panel states from GuildBossMode and the given SysGuildBossVo,
 * then spawns or recolors the boss model. Update hides the model outside a horizontal viewport
 * window and keeps beaten bosses in their die pose. Set must run after Init, because it uses the
 * cached widgets. The enter button passes this card to GuildBossEnterView, which reads GuildBossVo
 * back from it, and the open button sends the boss id to GuildBossControl.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.vo;
using com.game.consts;

public class GuildBossItem : MonoBehaviour
{
    public delegate void VoidDelegate(GuildBossItem cti);
    public SysGuildBossVo GuildBossVo { get; set; }
    public bool IsFightMap { get; set; }
    public static int OnCenterIndex { get; set; }
    public bool IsOpen { get; set; }

    public BaseDisplay display;
    private Camera uiCamera;

    private GameObject jisha;
    private GameObject enter;
    private GameObject open;
    private GameObject modelBg;
    private GameObject shade;
    private UILabel labName;

    private UISlider sldHp;
    private UILabel labHp;
    private UILabel fightNum;
    private UILabel fightTime;
    private Button btnEnter;

    private UILabel labCond;
    private Button btnOpen;
    private GameObject lockObj;

    private UIWidgetContainer btnShowTips;

    /// <summary>
    /// Set once Init has run, so Start does not repeat the child lookups when the card's owner has
    /// already called Init.
    /// </summary>
    private bool isInit;

    private void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }

    /// <summary>
    /// The lookups run only the first time, but every call resets IsOpen to false and reassigns the
    /// click and press handlers; a later Set raises IsOpen again.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;

            jisha = NGUITools.FindChild(gameObject, "jisha");
            enter = NGUITools.FindChild(gameObject, "enter");
            open = NGUITools.FindChild(gameObject, "open");
            modelBg = NGUITools.FindChild(gameObject, "juesebg");
            shade = NGUITools.FindChild(gameObject, "shade");
            labName = NGUITools.FindInChild<UILabel>(gameObject, "name");

            labHp = NGUITools.FindInChild<UILabel>(gameObject, "enter/sldHp/value");
            sldHp = NGUITools.FindInChild<UISlider>(gameObject, "enter/sldHp");
            fightNum = NGUITools.FindInChild<UILabel>(gameObject, "enter/num");
            fightTime = NGUITools.FindInChild<UILabel>(gameObject, "enter/time");
            btnEnter = NGUITools.FindInChild<Button>(gameObject, "enter/btn_enter");

            btnOpen = NGUITools.FindInChild<Button>(gameObject, "open/btn_open");
            lockObj = NGUITools.FindChild(gameObject, "open/bg");
            labCond = NGUITools.FindInChild<UILabel>(gameObject, "open/condition");
            // AddMissingComponent reuses an existing UIWidgetContainer, so the whole card becomes
            // the press target for the monster tips.
            btnShowTips = gameObject.AddMissingComponent<UIWidgetContainer>();
        }
        IsOpen = false;
        isInit = true;
        btnOpen.onClick = OpenOnClick;
        btnEnter.onClick = EnterOnClick;
        btnShowTips.onPress = OnShowTips;
    }

    /// <summary>
    /// Pressing shows the tips for the boss monster at the card's world position; releasing closes
    /// them.
    /// </summary>
    private void OnShowTips(GameObject go, bool state)
    {
        if (state)
        {
            Singleton<MonsterTipsView>.Instance.openViewByMonsterVo((uint)GuildBossVo.boss, Com.Game.Module.Tips.PopupRule.A_AutoRule
                , transform.position.x, transform.position.y, ViewLayer.TopUILabyer);
        }
        else
        {
            Singleton<MonsterTipsView>.Instance.CloseView();
        }
    }

    private void OpenOnClick(GameObject obj)
    {
        Singleton<GuildBossControl>.Instance.GuildBossOpen((byte)GuildBossVo.id);
    }

    private void EnterOnClick(GameObject obj)
    {
        Singleton<GuildBossEnterView>.Instance.ShowItem(this);
    }

    /// <summary>
    /// Branch order matters. The fight state needs both a matching map id and an open mode. Any
    /// boss map below GuildBossMode.MapId counts as already beaten. Every other case shows the open
    /// or locked panel.
    /// </summary>
    public void Set(SysGuildBossVo vo)
    {
        GuildBossVo = vo;
        if (Singleton<GuildBossMode>.Instance.MapId == vo.map && Singleton<GuildBossMode>.Instance.IsOpen )
        {
            // Without info for the current boss sequence the method returns here, leaving the
            // name, the model and IsFightMap untouched.
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                return;
            }
            GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];
            IsFightMap = true;
            IsOpen = true;
            jisha.SetActive(false);
            enter.SetActive(true);
            open.SetActive(false);
            shade.SetActive(false);

            // Example: bossHp 3000 of 8000 gives a slider value of 0.375 and the label 37%, since
            // the int cast truncates 37.5.
            sldHp.value = (bossInfo.bossHp*1.0f)/bossInfo.bossHpFull;
            labHp.text = ((int)((bossInfo.bossHp * 100.0f) / bossInfo.bossHpFull))+"%";
            fightNum.text = LanguageManager.GetWord("GuildBossItem_100") + bossInfo.peopleNum + "/" + bossInfo.roomFull;
            // Shows the remaining entries as total minus used, out of the total.
            fightTime.text = LanguageManager.GetWord("GuildBossItem_200") + (bossInfo.totalEnterTimes - bossInfo.enterTimes) + "/" + bossInfo.totalEnterTimes;
        }
        else if (Singleton<GuildBossMode>.Instance.MapId > vo.map)
        {
            IsOpen = true;
            jisha.SetActive(true);
            enter.SetActive(false);
            open.SetActive(false);
            shade.SetActive(false);
        }
        else
        {
            jisha.SetActive(false);
            enter.SetActive(false);
            open.SetActive(true);
            shade.SetActive(true);
            labCond.text = LanguageManager.GetWord("GuildBossItem_300") + GuildBossVo.active_value + LanguageManager.GetWord("GuildBossItem_400");
            // Members without permission see the lock art instead of the open button.
            bool isPower = Singleton<GuildMode>.Instance.CheckPermission();
            lockObj.SetActive(!isPower);
            btnOpen.SetActive(isPower);
            // Reaching this branch with equal map ids means the mode is not open, so only the boss
            // at the current map gets a live white button; later bosses keep a gray, disabled one.
            bool active = (Singleton<GuildBossMode>.Instance.MapId == vo.map);

            btnOpen.label.color = active ? UnityEngine.Color.white : UnityEngine.Color.gray;
            NGUITools.SetButtonEnabled(btnOpen, active);
        }
        SysMapVo dat = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)vo.map);
        labName.text = dat.name;
        //加载模型
        if (display == null)
        {
            // The model is created once per card; later calls only recolor it. Loading finishes
            // asynchronously in LoadMonsterCallback, which needs model_radio from the loaded
            // monster data.
            MonsterVo mvo = new MonsterVo();
            mvo.Type = 400;
            mvo.monsterId = System.Convert.ToUInt32(vo.boss);
            mvo.Name = "monster";
            mvo.CurHp = 100000;
            mvo.ModelLoadCallBack += (dp) =>
            {
                LoadMonsterCallback(dp, mvo.MonsterVO.model_radio);
            };
            display = MonsterDisplay.CreateMonster(mvo);
            display.GoBase.transform.parent = modelBg.transform;
        }
        else
        {
            // White marks a fightable, open boss; every other state is drawn gray.
            if (IsFightMap && IsOpen)
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, UnityEngine.Color.white);
            }
            else
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, UnityEngine.Color.gray);
            }
        }
    }

    /// <summary>
    /// Releases the model so that the next Set creates a fresh one.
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
    /// Runs when the model finishes loading. If GuildBossView has closed in the meantime, the
    /// display is disposed instead of attached.
    /// </summary>
    private void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        if (!Singleton<GuildBossView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }
        display.GoBase.transform.parent = modelBg.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = new Vector3(0, 0, 0);
        if (GuildBossVo.id == 1)
        {
            // Scale is 60 times model_radio as a percent: model_radio 100 gives 60, and the boss
            // with id 1 is enlarged by 1.33, giving 79.8.
            display.GoBase.transform.localScale = new Vector3(1f, 1f, 1f) * 60 * model_radio*1f/100*1.33f;
        }
        else
        {
            display.GoBase.transform.localScale = new Vector3(1f, 1f, 1f) * 60 * model_radio*1f/100;
        }
        

        display.ChangeDire(3);
        // The AI controller is removed so that monster AI does not drive the display model.
        MonsterAiController mac = display.Controller.gameObject.GetComponent<MonsterAiController>();
        if (null != mac)
        {
            Destroy(mac);
        }

        if (IsFightMap && IsOpen)
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, UnityEngine.Color.white);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, UnityEngine.Color.gray);
        }
    }

    /// <summary>
    /// Does nothing until Init has found the UI camera.
    /// </summary>
    private void Update()
    {
        if (uiCamera == null)
        {
            return;
        }
        // Shifts viewport x so the center is zero. The model stays visible from -0.3 to 0.4, that
        // is viewport x 0.2 to 0.9. While GuildBossEnterView is open, its visibility is left as it
        // is.
        float viewportX = uiCamera.WorldToViewportPoint(transform.position).x - 0.5f;
        // Records visibility before the toggle below, so the check further down can tell whether
        // it changed this frame.
        bool bModelActive = display != null && display.GoBase != null && display.GoBase.activeInHierarchy;
        if (display != null && display.GoBase != null && !Singleton<GuildBossEnterView>.Instance.IsOpened)
        {
            display.GoBase.SetActive(viewportX >= -0.3f && viewportX <= 0.4f);
        }
        // For a boss whose map is below the current MapId, the die animation is applied when the
        // model is not in Die or its visibility just changed, so a model that is shown again
        // returns to the die pose.
        if (GuildBossVo != null && Singleton<GuildBossMode>.Instance.MapId > GuildBossVo.map
            && display.Controller != null && display.Controller.ACTControler != null
            && display.Controller.ACTControler.gameObject.activeSelf)
        {
            if (display.Controller.ACTControler.State != AniState.Die
                || bModelActive != display.GoBase.activeSelf)
            {
                display.Controller.ACTControler.SetImmediately("die");
            }
        }
    }
}
