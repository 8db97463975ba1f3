/*
 * Runs the climb-tower dungeon on the client. ClimbTowerControl turns server replies into
 * ClimbTowerMode state. After a fight it plays a win or lose effect, then offers the next floor or
 * a return home, with an optional five-second auto countdown. ClimbTowerInfoView shows one floor's
 * name, level, description and monster lineup, and starts the fight after a pet is picked.
 * ClimbTowerItem is the per-floor MonoBehaviour that loads a monster, chest or player model into
 * its "mode" child. It tints and animates that model by the floor's state and hides it when it
 * drifts away from the screen centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Task;
using com.game.vo;
using Com.Game.Module.Role;
using com.net;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
using com.game.module.effect;
using com.game.module.Guide;
using com.game.module.main;
using Com.Game.Module.Copy;
using Com.Game.Module.Trump;
using Com.Game.Module.ClimbTower;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerControl : BaseControl<ClimbTowerControl>
    {        
        /// <summary>
        /// Countdown shared by CheckAutoToNext and CheckAutoGoHome. GoNext sets it to 5 and each
        /// timer tick subtracts one.
        /// </summary>
        private float remainSecond = 0;

        /// <summary>
        /// Scene map id of the next floor, saved by GoNext so the countdown, tip text and dialog
        /// callbacks all use the same target.
        /// </summary>
        private uint nextMapId = 0;

        /// <summary>
        /// Dialog opened by GoNext. Its buttons set it back to null, which also stops the countdown
        /// chain, because the tick only reschedules while this is non-null.
        /// </summary>
        private ConfirmView toNextView = null;

        public ClimbTowerControl()
        {

        }

        /// <summary>
        /// Registers one handler per server command id. Each handler parses its message from the
        /// packet's memory stream and writes the result into ClimbTowerMode or shows the error
        /// code.
        /// </summary>
        protected override void NetListener()
        {

            AppNet.main.addCMD("2068", Fun_8_20);
            AppNet.main.addCMD("2069", Fun_8_21);
            AppNet.main.addCMD("2070", Fun_8_22);
            AppNet.main.addCMD("2071", Fun_8_23);
            AppNet.main.addCMD("2075", Fun_8_27);
            AppNet.main.addCMD("2077", Fun_8_29);
        }

        /// <summary>
        /// Closes the waiting overlay opened by OpenBox before parsing, so it goes away whether the
        /// reply succeeds or fails.
        /// </summary>
        void Fun_8_29(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            DungeonTowerOpenBoxMsg_8_29 message = new DungeonTowerOpenBoxMsg_8_29(); 
            message.read(receiveData.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }
        /// <summary>
        /// Also closes the waiting overlay, then hands the whole tower status message to
        /// ClimbTowerMode without checking a result code.
        /// </summary>
        void Fun_8_20(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            DungeonTowerInfoMsg_8_20 message = new DungeonTowerInfoMsg_8_20();
            message.read(data.GetMemoryStream());
            Singleton<ClimbTowerMode>.Instance.UpdateTowerStatus(message);           
        }

        /// <summary>
        /// On success, shows the spirit points and souls held in ClimbTowerMode, then zeroes both
        /// so the same amounts are not shown or claimed twice.
        /// </summary>
        void Fun_8_21(INetData data)
        {
            DungeonGetTowerRewardMsg_8_21 message = new DungeonGetTowerRewardMsg_8_21();
            message.read(data.GetMemoryStream());
            if (message.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_100") + Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse, MessageManager.ShowType.NORMAL);
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerControl_200") + Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritPointCanUse = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoulCanUse = 0;
            }
            else
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }

        void Fun_8_22(INetData data)
        {
            DungeonTowerResetMsg_8_22 message = new DungeonTowerResetMsg_8_22();
            message.read(data.GetMemoryStream());
            if (message.code == 0)
            {
                //消耗的元宝和重置次数
                Singleton<ClimbTowerMode>.Instance.LastMapId = message.mapid;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = message.resetTime;
                Singleton<ClimbTowerMode>.Instance.Price = message.price;
            }
            else
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }

        /// <summary>
        /// Overwrites the current spirit soul total with the server value; the message has no
        /// result code to check.
        /// </summary>
        void Fun_8_23(INetData data)
        {
            DungeonSpiritSoulMsg_8_23 message = new DungeonSpiritSoulMsg_8_23();
            message.read(data.GetMemoryStream());
            Singleton<ClimbTowerMode>.Instance.CurSpiritSoul = message.spiritSoul;
        }

        /// <summary>
        /// Sweep reply: rebuilds the sweep gains by walking the tower chain from LastMapId up to
        /// MaxId. It adds each visited floor's spirit and soul points into the _Add totals.
        /// </summary>
        void Fun_8_27(INetData data)
        {
            DungeonTowerMopupMsg_8_27 message = new DungeonTowerMopupMsg_8_27();
            message.read(data.GetMemoryStream());
            if (message.code == 0)
            {
                // The totals are zeroed first because the loop below only adds to them.
                Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
                Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;
                SysThroughVo tv = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
                // Trace: LastMapId 101, MaxId 103, with floor 101 linking to 102 and 102 to 103.
                // The first pass moves to 102 and adds its points, the second moves to 103 and
                // adds its points, and then 103 is not below MaxId, so the loop stops. When
                // LastMapId is 0 it starts at MapId, so that floor's points count too.
                while (Singleton<ClimbTowerMode>.Instance.LastMapId == 0 ||
                        (tv != null && tv.next > 0 &&
                        Singleton<ClimbTowerMode>.Instance.MaxId > Singleton<ClimbTowerMode>.Instance.LastMapId))
                {
                    if (Singleton<ClimbTowerMode>.Instance.LastMapId == 0)
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MapId;
                    }
                    else
                    {
                        Singleton<ClimbTowerMode>.Instance.LastMapId = (uint)tv.next;
                    }
                    tv = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.LastMapId);
                    if (tv != null)
                    {
                        Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add += tv.spirit_point;
                        Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add += tv.soul_point;
                    }
                }
                // After the walk the last cleared floor is pinned to MaxId, whatever floor the
                // chain reached.
                Singleton<ClimbTowerMode>.Instance.LastMapId = Singleton<ClimbTowerMode>.Instance.MaxId;
                Singleton<ClimbTowerMode>.Instance.ResetTimes = Singleton<ClimbTowerMode>.Instance.ResetTimes;
                if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen)
                {
                    // Tower info is requested again only while the box is open.
                    Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
                }
            }
            else
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }


        /// <summary>
        /// A result of 1 counts as a win and leads to GoNext once the win effect finishes. Any
        /// other value plays the fail effect instead.
        /// </summary>
        public void ReciveChallengeResult(byte result)
        {
            if (result == 1)
            {                
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, GoNext, true);
            }
            else
            {                
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero, ChallengeFailResultAnimCallBack, true);
            }
        }

        /// <summary>
        /// With HP left, the copy is simply quit; at zero HP the revive/return-to-city flow runs.
        /// The tower view is reopened in both cases.
        /// </summary>
        private void ChallengeFailResultAnimCallBack()
        {
            if (MeVo.instance.CurHp > 0)
            {
                ChallengeEnd();
            }
            else
            {   //复活界面
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }

            Singleton<ClimbTowerView>.Instance.OpenView(true);
        }

        /// <summary>
        /// One countdown tick, scheduled every second. With 5 seconds left, the ticks read 4, 3, 2,
        /// 1, and at 0 the dialog closes and the scene changes to nextMapId.
        /// </summary>
        private void CheckAutoToNext()
        {
            remainSecond-=1;
            if (remainSecond > 0)
            {
                if (toNextView != null)
                {
                    toNextView.labTips.text = GetNextTip();
                    vp_Timer.In(1f, new vp_Timer.Callback(CheckAutoToNext));
                }
            }
            else
            {
                if (toNextView != null)
                {
                    toNextView.CloseView();
                }
                // The scene change runs even if the dialog was already closed, as long as the
                // chain got this far.
                Singleton<MapMode>.Instance.changeScene(nextMapId);
            }            
        }

        /// <summary>
        /// Same tick pattern as CheckAutoToNext, but it ends the challenge at zero instead of
        /// loading a floor.
        /// </summary>
        private void CheckAutoGoHome()
        {            
            remainSecond-=1;
            if (remainSecond > 0)
            {
                if (toNextView != null)
                {
                    toNextView.labTips.text = GetGoHomeTip();
                    vp_Timer.In(1f, new vp_Timer.Callback(CheckAutoGoHome));
                }
            }
            else
            {
                if (toNextView != null)
                {
                    toNextView.CloseView();
                }
                ChallengeEnd();
            }            
        }
        
        /// <summary>
        /// The countdown text is only used when the player is level 43 or higher and meets the next
        /// map's level. This is the same test GoNext uses before starting the auto timer, so the
        /// text matches whether a countdown runs.
        /// </summary>
        private string GetNextTip()
        {            
            SysMapVo mv=BaseDataMgr.instance.GetMapVo(nextMapId);
            if (MeVo.instance.Level >= 43 && mv != null && mv.lvl <= MeVo.instance.Level)
            {
                return string.Format(LanguageManager.GetWord("ClimbTowerControl_300"), remainSecond);
            }
            else
            {
                return LanguageManager.GetWord("ClimbTowerControl_301");
            }
        }
        
        private string GetGoHomeTip()
        {
            return string.Format(LanguageManager.GetWord("ClimbTowerControl_700"), remainSecond);
        }

        /// <summary>
        /// Called after a win. It reads the current floor's tower record, stores it as LastMapId,
        /// then follows its next link. With no record or no next floor, the challenge ends.
        /// </summary>
        public void GoNext()
        {
            // Clears any countdown still pending from an earlier dialog, so two chains never tick
            // the same remainSecond.
            vp_Timer.CancelAll("CheckAutoToNext");            
            uint mapid = Singleton<ClimbTowerMode>.Instance.MapId;
            SysThroughVo thv = BaseDataMgr.instance.GetTower(mapid);
            if (thv != null)
            {
                Singleton<ClimbTowerMode>.Instance.LastMapId = mapid;
                mapid = (uint)thv.next;
                if (mapid > 0)
                {
                     thv = BaseDataMgr.instance.GetTower(mapid);
                     remainSecond = 5;
                     // When the box is open or the next floor is in the current stage, the player
                     // may continue. Otherwise only a go-home dialog with its own countdown is
                     // shown.
                     if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen ||
                         thv.stage == Singleton<ClimbTowerMode>.Instance.CurStage)
                    {
                        nextMapId = (uint)thv.map_id;
                        toNextView = ConfirmMgr.Instance.ShowSelectOneAlert(GetNextTip(), "SELECT_ONE", (() =>
                        {
                            vp_Timer.CancelAll("CheckAutoToNext");                            
                            SysMapVo mv = BaseDataMgr.instance.GetMapVo(nextMapId);
                            // The level is checked again at click time. A player below the map
                            // level gets an error and leaves the copy instead of loading the
                            // floor.
                            if (mv.lvl <= MeVo.instance.Level)
                            {
                                Singleton<MapMode>.Instance.changeScene((uint)thv.map_id);
                            }
                            else
                            {
                                MessageManager.ShowError(LanguageManager.GetWord("ClimbTowerControl_600"));
                                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                            }
                            toNextView = null;
                        }), LanguageManager.GetWord("ClimbTowerControl_400"), ( () =>
                        {
                            vp_Timer.CancelAll("CheckAutoToNext");    
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();//退本;
                            toNextView = null;
                        }), LanguageManager.GetWord("ClimbTowerControl_500"));

                        SysMapVo nextMapVo = BaseDataMgr.instance.GetMapVo(nextMapId);

                        // The auto-advance timer only starts when the same level conditions as
                        // GetNextTip hold; otherwise the dialog waits for a click.
                        if (MeVo.instance.Level >= 43 && nextMapVo!=null && nextMapVo.lvl <= MeVo.instance.Level)
                        {                            
                            vp_Timer.In(1f, new vp_Timer.Callback(CheckAutoToNext));
                        }
                    }
                    else
                    {
                        // Go-home dialog: its button and the countdown both end in ChallengeEnd.
                        toNextView = ConfirmMgr.Instance.ShowOkAlert(GetGoHomeTip(), "OK", ( () =>
                        {
                            vp_Timer.CancelAll("CheckAutoGoHome");
                            ChallengeEnd();
                         }), LanguageManager.GetWord("ClimbTowerControl_800"));
                        vp_Timer.In(1f, new vp_Timer.Callback(CheckAutoGoHome));
                    }
                }
                else
                {
                    ChallengeEnd();                    
                }
            }
            else
            {
                ChallengeEnd();
            }          
        }

        /// <summary>
        /// Leaves the dungeon copy and reopens the tower view with true.
        /// </summary>
        public void ChallengeEnd()
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();//退本;
            Singleton<ClimbTowerView>.Instance.OpenView(true);
        }

        /// <summary>
        /// Closes the reward, info, main and tower views in that order.
        /// </summary>
        public void CloseClimbTowerView()
        {
            Singleton<ClimbTowerRewardView>.Instance.CloseView();
            Singleton<ClimbTowerInfoView>.Instance.CloseView();
            Singleton<ClimbTowerMainView>.Instance.CloseView();
            Singleton<ClimbTowerView>.Instance.CloseView();
        }
        /// <summary>
        /// Shows the waiting overlay, then sends an empty request with 8 and 29. The overlay stays
        /// until a handler such as Fun_8_29 closes it.
        /// </summary>
        public void OpenBox()
        {
            Singleton<WaitingView>.Instance.OpenView();
            AppNet.gameNet.send(new MemoryStream(), 8, 29);
        }
    }
   
    /// <summary>
    /// Popup for one tower floor that shows its name, level, description and monsters, and lets the
    /// player start the fight.
    /// </summary>
    public class ClimbTowerInfoView : BaseView<ClimbTowerInfoView>
    {
        private Button btnClose;

        public Button btnOpenFight;

        private UILabel fb_name;


        private UILabel labDesc;

        private UILabel labLvl;

        private ClimbTowerItem item;
        
        private List<MonsterContainer> monsterContainerList;
        public ClimbTowerInfoView()
        {

        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        /// <summary>
        /// Must run before ShowItem, since it binds the buttons and labels and builds the monster
        /// slot list.
        /// </summary>
        public void Init()
        {            
            btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = (UnityEngine.GameObject obj) =>
            {
                CloseView();
            };

            btnOpenFight = this.FindInChild<Button>("btn_fight");
            btnOpenFight.onClick = OpenFight;
            labDesc = this.FindInChild<UILabel>("desc");
            fb_name = this.FindInChild<UILabel>("fb_name");            
            labLvl = this.FindInChild<UILabel>("fb_lvl");

            monsterContainerList = new List<MonsterContainer>();
            GameObject monsters = FindChild("monsters");
            for (int i = 0; i < monsters.transform.childCount; i++)
            {                
                // AddMissingComponent reuses a MonsterContainer already on the child and only adds
                // one when none is there.
                MonsterContainer cc = NGUITools.AddMissingComponent<MonsterContainer>(monsters.transform.GetChild(i).gameObject);
                cc.Init();
                cc.SetActive(false);
                monsterContainerList.Add(cc);
            }
            // Slots are sorted by world x so that index 0 is the leftmost slot; ShowItem fills
            // them in that order.
            monsterContainerList.Sort((MonsterContainer a, MonsterContainer b) => { return a.transform.position.x.CompareTo(b.transform.position.x); });
        }

        /// <summary>
        /// Fills the popup from the item's tower record and that record's map data, then lays the
        /// monsters out in the slots.
        /// </summary>
        public void ShowItem(ClimbTowerItem item)
        {
            this.OpenView();            
            this.item = item;            
            fb_name.text = Singleton<ClimbTowerMode>.Instance.GetFullName(item.ThroughVo);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)item.ThroughVo.map_id);
            labLvl.text = LanguageManager.GetWord("ClimbTowerInfoView_100") + mapVo.lvl.ToString();            
            labDesc.text = mapVo.desc; 
            uint[] monIdList = BaseDataMgr.instance.GetMapMonList((uint)item.ThroughVo.map_id, true);
            List<SysMonsterVo> monsterList = new List<SysMonsterVo>();
                        
            foreach (uint monsterId in monIdList)
            {
                SysMonsterVo monsterVo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
                // Monsters the shared filter rejects are skipped and get no slot.
                if (Assets.Scripts.com.game.consts.MonsterConst.IsFilteredMonster(monsterVo))
                {
                    continue;
                }
                monsterList.Add(monsterVo);
            }
            //排序优先boss
            monsterList.Sort((SysMonsterVo l, SysMonsterVo r) => 
            { 
                // Quality 3 sorts ahead of every other quality. All other pairs compare equal, and
                // List.Sort is not stable, so their relative order may change.
                if (l.quality == 3 && r.quality != 3) { return -1; } 
                if (r.quality == 3 && l.quality != 3) { return 1; } 
                return 0; 
            });
            // Every slot is hidden first so slots left over from a larger lineup don't stay
            // visible.
            foreach (MonsterContainer mc in monsterContainerList)
            {
                mc.SetActive(false);
            }
            int ri = 0;
            foreach (SysMonsterVo sm in monsterList)
            {
                monsterContainerList[ri].setMonster((uint)sm.id, ViewLayer.TopUILabyer, false);
                monsterContainerList[ri].SetActive(true);
                ri++;
            }
            
        }


        /// <summary>
        /// Does nothing unless the item is the floor to fight. Otherwise it opens pet selection,
        /// and the selection callback records the layer, loads the map and closes the tower and
        /// state-level views.
        /// </summary>
        private void OpenFight(GameObject obj)
        {
            if (item.IsFightMap)
            {
                Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
                {
                    Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;
                    Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id);
                    Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
                    Singleton<com.game.module.StateLevel.StateLevelMenuView>.Instance.CloseView();//状态界面
                });
            }
        }
    }
    
}

/// <summary>
/// One floor slot in the tower list. Set decides whether the floor is the one to fight and which
/// model to show, and LoadMonsterCallback places and styles that model.
/// </summary>
public class ClimbTowerItem : MonoBehaviour
{
    public delegate void VoidDelegate(ClimbTowerItem cti);

    public delegate void VoidLayer(SysThroughVo tv);
    public SysThroughVo ThroughVo { get; set; }

    public bool IsFightMap { get; set; }

    /// <summary>
    /// Static, so every ClimbTowerItem shares one value.
    /// </summary>
    public static int OnCenterIndex { get; set; }

    public bool IsRole { get; set; }

    public bool IsBaoXiang { get; set; }

    public bool CanOpenBox { get; set; }    
    
    private BaseDisplay display;

    private Camera uiCamera;
    private GameObject mode;

    private bool isInit;

    /// <summary>
    /// Start runs Init only if a caller has not already done so.
    /// </summary>
    void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }
    /// <summary>
    /// The UI camera is only cached on the first call. Every call clears the floor state and finds
    /// the "mode" child again, tilting it -15 degrees about x.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        }
        IsFightMap = false;
        isInit = true;
        ThroughVo = null;
        mode = NGUITools.FindChild(gameObject,"mode");        
        mode.transform.localEulerAngles = new Vector3(-15, 0, 0);
    }
    /// <summary>
    /// Trace: MapId 105, vo.id 105, LastMapId 104 gives passState false, so this is the fight floor
    /// and its monster shows. If LastMapId were also 105 the floor would count as passed but still
    /// show, since 105 &lt;= 105.
    /// </summary>
    public void Set(SysThroughVo vo)
    {
        // A player model left from SetRoleMode is removed before the floor's monster is shown.
        if (IsRole)
        {
            Destroy();
        }
        IsRole = false;
        IsBaoXiang = false;
        ThroughVo = vo;
        bool passState = (Singleton<ClimbTowerMode>.Instance.MapId > (int)vo.id ||
                          (Singleton<ClimbTowerMode>.Instance.MapId == Singleton<ClimbTowerMode>.Instance.LastMapId &&
                           Singleton<ClimbTowerMode>.Instance.MapId != 0));
        if (!passState && Singleton<ClimbTowerMode>.Instance.MapId == (uint)vo.id)
        {
            IsFightMap = true; 
        }

        // Floors at or above the current MapId show their monster. Floors below it lose their
        // model.
        if (Singleton<ClimbTowerMode>.Instance.MapId <= (uint)vo.id)
        {
            if (display == null)
            {
                AddMonster(Convert.ToUInt32(vo.show));
            }
            else
            {
                // An existing display is not reloaded; the layout and tint are applied again with
                // its stored model ratio.
                LoadMonsterCallback(display, display.GetMeVoByType<MonsterVo>().MonsterVO.model_radio);
            }
        }
        else
        {
            Destroy();
        }
    }

    /// <summary>
    /// Loads the monster as a display model only and parents it under "mode" straight away.
    /// </summary>
    private void AddMonster(uint monsterId)
    {
        MonsterVo monvo = new MonsterVo();
        monvo.Type = 400;
        monvo.monsterId = monsterId;
        monvo.Name = "monster";
        monvo.CurHp = Convert.ToUInt32(100000);
        // The model ratio is read before loading so the callback can scale the model.
        int modelRadio = monvo.MonsterVO.model_radio;
        monvo.ModelLoadCallBack = new Action<BaseDisplay>((BaseDisplay dp) =>
        {
            // If the tower view closed while the model was loading, the loaded display is disposed
            // instead of placed.
            if (Singleton<ClimbTowerView>.Instance.IsOpened)
            {
                //增加加载回调
                LoadMonsterCallback(dp, modelRadio);
            }
            else
            {
                dp.Dispose();
            }
        });
        display = MonsterDisplay.CreateMonster(monvo);        
        display.GoBase.transform.parent = mode.transform;        
    }
    /// <summary>
    /// Waits 3 seconds, then sets the act state to 3 every 15 seconds. It stops when this object is
    /// destroyed or the display or its controllers are gone.
    /// </summary>
    IEnumerator PlayAtt(BaseDisplay display)
    {
        yield return new WaitForSeconds(3);
        while (gameObject)
        {
            if (display == null || display.Controller == null || display.Controller.ACTControler == null)
            {
                break;
            }
            display.Controller.ACTControler.SetState(3);            
            yield return new WaitForSeconds(15);
        }
    }

    /// <summary>
    /// The open flag is updated on every call, but the chest model is only loaded the first time.
    /// </summary>
    public void SetBaoXiang(bool canOpenBox)
    {
        CanOpenBox = canOpenBox;
        IsRole = false;
        if (IsBaoXiang)
        {
            return;
        }
        IsBaoXiang = true;
        AddMonster(980003);
    }
    /// <summary>
    /// Shows the player's own model, built from job, weapon, fashion and wing and their star
    /// levels. The call does nothing when a role display already exists.
    /// </summary>
    public void SetRoleMode()
    {
        IsBaoXiang = false;
        if (IsRole && display != null)
        {
            return;
        }
        if (display != null)
        {
            display.Dispose();
        }
        IsRole = true;
        display = new RoleDisplay();
        (display as RoleDisplay).CreateRole(MeVo.instance.job,
            MeVo.instance.WeaponId,
            MeVo.instance.WeaponStar,
            MeVo.instance.fashionId,
            MeVo.instance.FashionStar,
            MeVo.instance.WingId,
            MeVo.instance.WingStar,
            new Com.Game.Module.Role.ModelControl((GameObject go) =>
            {
                if (Singleton<ClimbTowerView>.Instance.IsOpened)
                {
                    // A fixed ratio of 200 is used for the role. The model then turns to 135
                    // degrees, which replaces the 180 set by the layout.
                    LoadMonsterCallback(display, 200);
                    display.GoBase.transform.localRotation = Quaternion.AngleAxis(135f, Vector3.up);
                }
                else { display.Dispose(); }
            }), 1);
    }

    /// <summary>
    /// Disposes the model and clears the reference so the next Set or AddMonster builds a fresh
    /// one.
    /// </summary>
    public void Destroy()
    {
        IsBaoXiang = false;
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    /// <summary>
    /// Returns early if the model parts are missing or this item was destroyed while loading.
    /// </summary>
    private void LoadMonsterCallback(BaseDisplay display, int modelRadio)
    {
        if (!display.GoBase || !display.GoCloth)
        {
            return;
        }
        if (!gameObject)
        {
            return;
        }        
        display.GoBase.transform.parent = mode.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = Vector3.zero;
        // The scale is 30 times the model ratio over 100: a ratio of 100 gives 30 and 200 gives
        // 60.
        display.GoBase.transform.localScale = new Vector3(30, 30, 30) * modelRadio * 0.01f;
        display.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
        if (display is MonsterDisplay)
        {
            // The monster's AI controller is removed so the display model does not act on its own.
            MonsterAiController mac = display.GoBase.GetComponent<MonsterAiController>();
            if (null != mac)
            {
                UnityEngine.Object.Destroy(mac);
            }
            // Floors that are neither the fight floor nor an openable box get a gray, 0.8-alpha
            // tint; others stay at full white.
            if (!IsFightMap && !CanOpenBox)
            {
                Color whitesmoke = Color.gray;
                whitesmoke.a = 0.8f;
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, whitesmoke);
            }
            else
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
            }
        }
        // The fight floor turns to 225 degrees and starts the periodic attack loop. Any other
        // floor stops every coroutine on this item.
        if (IsFightMap)
        {
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            StartCoroutine(PlayAtt(display));
        }
        else
        {            
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Shows the model only near the middle of the screen. At viewport x 0.7 the distance is 0.2
    /// and it shows; at 0.9 the distance is 0.4 and it hides.
    /// </summary>
    void Update()
    {
        if (uiCamera == null)
        {
            return;
        }
        float dis = Mathf.Abs(uiCamera.WorldToViewportPoint(transform.position).x-0.5f);
        if (display != null && display.GoBase != null)
        {            
            display.GoBase.SetActive(dis<0.35f);
        }
    }
}
