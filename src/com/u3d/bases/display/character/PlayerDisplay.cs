/*
 * Presents a player character in the scene on top of ActionDisplay. Once the model loads it
 * attaches refine and mount-star effects, which load asynchronously and are matched back to the
 * current state in their callbacks. AddScript builds the controller components and subscribes
 * MyDataUpdate to the player VO, and Dispose removes that subscription. The display owns the
 * player's pets and guard: it rebuilds them from the VO's lingBaoList and guardVO, and
 * PetLoadCallBack hangs their HUD pieces under the pet controller. The head-UI setters (title,
 * medal, vip, guild, love, achievement, score) find their widgets lazily under Controller.GoName
 * and then re-stack or re-anchor them, while CreateMode and CreateWeapon swap in fight-spirit
 * assets.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.game;
using com.game.utils;
using com.game.module.effect;
using com.game.vo;
using com.game.manager;
using com.game.module.GuardSprite;
using com.game.module.map;
using com.game.module.login;
using Com.Game.Module.SystemSetting;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.TrumpFight;
using Com.Game.Module.Guild;
using Com.Game.Module.Trump;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.hud;
using com.game.Public.Hud;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Player-specific display that adds pets, a guard, head labels, refine and mount effects, and
    /// model swapping to ActionDisplay.
    /// </summary>
    public class PlayerDisplay : ActionDisplay
    {
        /// <summary>
        /// Instance of the current refine effect. It is replaced, not stacked, when a different
        /// effect name finishes loading.
        /// </summary>
        private GameObject effectRefine;
        /// <summary>
        /// Name of the refine effect most recently requested. The load callback compares against
        /// it, so a load that finishes late for an outdated name is dropped.
        /// </summary>
        private string effectRefineName = null;

        /// <summary>
        /// Mount-star effect, instantiated at most once and afterwards only toggled active or
        /// inactive.
        /// </summary>
        private GameObject effectMountStar;

        protected override String SortingLayer { get { return "Player"; } }

        public byte Refine = 0;
        public byte MountStar = 0;
        /// <summary>
        /// Star value last passed to SetEffectMountStar. The load callback reads it so the effect's
        /// visibility reflects any change made while the asset was loading.
        /// </summary>
        private byte star = 0;
        public PetDisplay ChangeBodyPet;
        /// <summary>
        /// Pets created by ResetPet. The first entry is what StroyPetDisplay returns.
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();
        public GuardDisplay guardDisplay;
        public GameObject GoFashionStrenEffect;
        public GameObject GoWeaponStrenEffect;

        /// <summary>
        /// Delay in seconds that ShowInvincibleEffect waits after the effect callback before it
        /// clears IsUnbeatable.
        /// </summary>
        public const float InvincibleEffectTime = 0.5f;//闪白持续时间

        /// <summary>
        /// Head-label widgets found on first use under Controller.GoName and then kept for later
        /// calls.
        /// </summary>
        private UILabel GoScore;
        private UILabel GoAtips;
        private UILabel GoLoveName;
        private UILabel GoGuildName;
        private UISprite GoVip;
        private UISprite GoMedal;

        /// <summary>获取出站的灵宠</summary>
        public PetDisplay StroyPetDisplay
        {
            get
            {
                // With an empty list this returns null instead of throwing.
                return PetList.Count > 0 ? PetList[0] : null;
            }
        }

        protected override void addOthersAfterLoadModel()
        {
            base.addOthersAfterLoadModel();

            // If the display's VO is not available as a PlayerVo, the effects are not touched.
            var vo = this.GetMeVoByType<PlayerVo>();
            if (vo == null)
                return;

            // Runs on every model load, so a rebuilt model gets its effects re-applied from the
            // VO.
            SetEffectMountStar(vo.MountStar);
            SetEffectRefine(vo.Refine);
        }

        /// <summary>
        /// Returns false for null and for any display that is not a PetDisplay. Otherwise it checks
        /// membership in PetList with List.IndexOf.
        /// </summary>
        public bool ContainsPet(ActionDisplay pet)
        {
            if (pet == null)
                return false;

            if (!(pet is PetDisplay))
                return false;

            var idx = PetList.IndexOf((PetDisplay)pet);
            return idx != -1;
        }

        public void SetEffectRefine(byte refine)
        {
            // Refine below 4 gives an empty name, and the method returns early, which leaves any
            // existing refine effect in place. Asking again for the current name does not reload
            // it.
            string effName = getEffectRefineName(refine);
            if (effectRefineName == effName || string.IsNullOrEmpty(effName))
                return;
            effectRefineName = effName;
            // The lambda captures this display so the callback can check its GoBase once loading
            // finishes.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(effName), o => { effectRefineLoadComplete(o, this); }, null);
        }
        /// <summary>洗练特效加载完成</summary>
        private void effectRefineLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            // The loaded asset, the display and its GoBase must all exist before anything is
            // instantiated.
            if (go != null && playerDisplay != null && playerDisplay.GoBase != null && playerDisplay.GoBase != null)
            {
                // Relies on the loaded asset's name matching the requested effect name. If
                // SetEffectRefine asked for another name meanwhile, this result is discarded.
                if (go.name != effectRefineName)//对名字进行检查
                    return;
                if (effectRefine != null)
                {
                    // The previous instance is destroyed so that only one refine effect hangs
                    // under GoBase.
                    GameObject.DestroyImmediate(effectRefine);
                }
                effectRefine = GameObject.Instantiate(go) as GameObject;
                ModelEffectManager.ReloadShader(effectRefine);
                // Parenting to GoBase at local origin makes the effect follow the player.
                effectRefine.transform.parent = playerDisplay.GoBase.transform;
                effectRefine.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Thresholds are checked from highest to lowest and the first match wins. For example,
        /// refine 20 fails &gt;=24 and &gt;=23, passes &gt;=19 and gives "20071". Refine 3 matches
        /// nothing and gives the empty string.
        /// </summary>
        private string getEffectRefineName(byte refine)
        {
            string effName = string.Empty;
            if (refine >= 24)
            {
                effName = "20073";
            }
            else if (refine >= 23)
            {
                effName = "20072";
            }
            else if (refine >= 19)
            {
                effName = "20071";
            }
            else if (refine >= 16)
            {
                effName = "20070";
            }
            else if (refine >= 12)
            {
                effName = "20066";
            }
            else if (refine >= 11)
            {
                effName = "20065";
            }
            else if (refine >= 7)
            {
                effName = "20064";
            }
            else if (refine >= 4)
            {
                effName = "20063";
            }
            return effName;
        }
        /// <summary>是否显示职业部分的坐骑特效12星以上</summary>
        private bool showEffectMountStar = true;
        /// <summary>
        /// The setter re-evaluates visibility from GetVo().MountStar rather than the stored star
        /// field, and only when an instance already exists.
        /// </summary>
        public bool ShowEffectMountStar
        {
            get
            {
                return showEffectMountStar;
            }
            set
            {
                showEffectMountStar = value;
                if (effectMountStar != null)
                {
                    effectMountStar.SetActive(GetVo().MountStar >= 12 && showEffectMountStar);
                }
            }
        }
        /// <summary>
        /// When the effect already exists this only toggles it; it is never destroyed here.
        /// Otherwise a load starts only at star 12 or above while the effect is enabled. Star 12
        /// with the effect enabled triggers a load, and star 11 loads nothing.
        /// </summary>
        public void SetEffectMountStar(byte star)
        {
            this.star = star;
            if (effectMountStar != null)
            {
                effectMountStar.SetActive(star >= 12 && ShowEffectMountStar);
            }
            else
            {
                if (star >= 12 && ShowEffectMountStar)
                {
                    AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20067"), o => { effectMountStarLoadComplete(o, this); }, null);
                }
            }
        }
        /// <summary>坐骑特效12星加载完成</summary>
        private void effectMountStarLoadComplete(GameObject go, PlayerDisplay playerDisplay)
        {
            // The effectMountStar == null check keeps a second overlapping load from creating a
            // duplicate instance.
            if (go != null && effectMountStar == null && playerDisplay != null && playerDisplay.GoBase != null && playerDisplay.GoBase != null)
            {
                effectMountStar = GameObject.Instantiate(go) as GameObject;
                // Created inactive, then set from the current star and flag, which may have
                // changed since the load was requested.
                effectMountStar.SetActive(false);
                effectMountStar.transform.parent = playerDisplay.GoBase.transform;
                effectMountStar.transform.localPosition = Vector3.zero;

                effectMountStar.SetActive(star >= 12 && ShowEffectMountStar);
            }
        }

        /// <summary>
        /// Entries that are null, or whose controller or AI controller is missing, are skipped.
        /// </summary>
        public void SetPetAIEnabled(bool value)
        {
            for (int i = 0; i < PetList.Count; i++)
            {
                var pet = PetList[i];
                if (pet == null)
                    continue;

                if (pet.Controller != null && pet.Controller.AiController != null)
                    pet.Controller.AiController.enabled = value;
            }
        }
        /// <summary>按Trump的ID获取Trump Display</summary>
        public PetDisplay GetPetDisplay(uint id)
        {
            for (int i = 0; i < PetList.Count; i++)
            {
                var pet = PetList[i];
                if (pet.GetVo().Id == id)
                    return pet;
            }
            return null;
        }
        public bool CheckPetsDeath()
        {
            // An empty list counts as all dead.
            if (PetList.Count == 0)
                return true;

            bool isAllDeath = true;
            // Stops at the first pet with CurHp above 0 and reports false.
            for (int i = 0; i < PetList.Count; i++)
            {
                var pet = PetList[i];
                if (pet.GetMeVoByType<TrumpVo>().CurHp > 0)
                {
                    isAllDeath = false;
                    break;
                }
            }
            return isAllDeath;
        }
        /// <summary>
        /// Does nothing without a Controller. All existing pets are disposed and one pet is created
        /// per lingBao entry, with each entry's Buffer cleared first.
        /// </summary>
        public void ResetAllPet(Transform target = null)
        {
            if (Controller == null)
                return;
            DisposePets();

            var vo = this.GetMeVoByType<PlayerVo>();
            var lingBaoList = vo.lingBaoList;
            for (int i = 0, max = lingBaoList.Count; i < max; i++)
            {
                var lingBaoVo = lingBaoList[i];
                lingBaoVo.Buffer = null;
                ResetPet(lingBaoVo, target);
            }

            // With no entries no pet load callback will run, so the summon notification is sent
            // here instead.
            if (lingBaoList.Count == 0)
                NotifyPetSummon();
        }
        public void ResetPet(TrumpVo vo, Transform target = null)
        {
            // Any existing pet with the same trump id is disposed first, so repeated calls do not
            // duplicate a pet.
            if (vo != null)
                DisposePet(vo.pTrump.id);

            if (vo != null)
            {
                // Without a target, the pet is placed relative to this player's GoBase.
                if (target == null)
                {
                    target = this.GoBase.transform;
                }
                if (MapParser.Instance.IsZiFuFight)
                {
                    // Random.Range(4f, -4f) lies between -4 and 4, and scaling by 0.62225395 keeps
                    // the offset within about ±2.49 on each axis. vo.Y carries the world z
                    // coordinate.
                    vo.X = target.position.x + UnityEngine.Random.Range(4f, -4f) * 0.62225395f;
                    vo.Y = target.position.z + UnityEngine.Random.Range(4f, -4f) * 0.62225395f;
                }
                else
                {
                    // Outside that fight mode the pet spawns at a fixed offset: one unit to -x and
                    // one unit to +z of the target.
                    vo.X = target.position.x - 1;
                    vo.Y = target.position.z + 1;
                }
                // The callback and master are set before CreatePet so they are in place when the
                // model finishes loading.
                vo.ModelLoadCallBack = PetLoadCallBack;
                vo.MasterDisplay = this;

                this.PetList.Add(DisplayCreater.CreatePet(vo));
            }
            else
            {
                // A null vo still sends the summon notification so listeners are not left waiting.
                NotifyPetSummon();
            }
        }
        public void DisposePets()
        {
            if (PetList != null && PetList.Count > 0)
            {
                int count = PetList.Count;
                // Disposes from the last entry to the first, then clears the list.
                while ((--count) > -1)
                {
                    PetList[count].Dispose();
                }
                PetList.Clear();
            }
        }
        public void DisposePet(uint id)
        {
            if (PetList != null && PetList.Count > 0)
            {
                int count = PetList.Count;
                // Scans backward and removes only the first pet whose VO Id matches.
                while ((--count) > -1)
                {
                    PetDisplay pet = PetList[count];
                    if (pet.GetVo().Id == id)
                    {
                        pet.Dispose();
                        PetList.RemoveAt(count);
                        break;
                    }
                }
            }
        }
        public void NotifyPetSummon()
        {
            // Only the local player's VO raises DataMyPetSummon. Displays of other players do
            // nothing here.
            if (Vo == MeVo.instance)
            {
                MeVo.instance.DataUpdate(MeVo.DataMyPetSummon);
            }
        }
        /// <summary>灵宠模型加载完毕</summary>
        private void PetLoadCallBack(BaseDisplay loadedDisplay)
        {
            TrumpVo trumpVo = (TrumpVo)loadedDisplay.GetVo();
            // model_radio is in hundredths. For example, 150 gives a uniform scale of 1.5.
            float modelRadio = trumpVo.SysTrump.model_radio / 100.0f;
            loadedDisplay.GoBase.transform.localScale = new Vector3(modelRadio, modelRadio, modelRadio);
            loadedDisplay.GoBase.transform.rotation = this.GoBase.transform.rotation;

            PetDisplay petDisplay = loadedDisplay as PetDisplay;

            BoxCollider boxCollider = petDisplay.BoxCollider;

            if (MapParser.Instance.NeedSyn)
            {//自己没有决定权，就不要创文字了
                // The name HUD is built only for pets whose config title is 4 or more.
                if (trumpVo.SysTrump.title >= 4)
                {
                    GameObject name = NGUITools.AddChild(loadedDisplay.Controller.gameObject);
                    name.name = "name";

                    Transform target = name.transform;
                    target.localPosition = new Vector3(0, 0, 0);

                    //名字头顶显示
                    string nameText = TrumpLogic.GetPetName((int)trumpVo.pTrump.quality, trumpVo.Name, false) + "\n";
                    string masterName = "[sub][" + trumpVo.MasterVo.Name + "][/sub]";
                    // The master's name is shown green for the local player's own pets and white
                    // for everyone else's.
                    if (trumpVo.MasterVo.Id == MeVo.instance.Id)
                    {
                        masterName = ColorConst.GreenHighText(masterName);
                    }
                    else
                    {
                        masterName = string.Format("[FFFFFF]{0}[-]", masterName);
                    }
                    GameObject goName = HudView.Instance.AddItem(nameText + masterName, target, com.game.module.hud.HudView.Type.Pet, 18, new Vector3());
                    //加入宠物跟随UI
                    GameObject PetHealth = HudView.Instance.AddHeadInfo(target);

                    loadedDisplay.Controller.GoName = goName;
                }
            }

            //World下其他玩家的宠物隐藏
            if (AppMap.Instance.me != this && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !(GetMeVoByType<PlayerVo>().isMachine))
            {
                // In a city map the whole pet and its name are hidden. On other maps only GoCloth
                // is hidden, so the pet's root object stays active.
                if (MapControl.isCityMap)
                {
                    loadedDisplay.GoBase.SetActive(false);
                    if (loadedDisplay.Controller.GoName != null)
                    {
                        loadedDisplay.Controller.SetGoNameVisible(false);
                    }
                }
                else
                {
                    loadedDisplay.GoCloth.SetActive(false);
                }
            }
            GameObject pivot = NGUITools.AddChild(petDisplay.Controller.gameObject);
            // Top of the collider in world scale. For example, center.y 0.5, size.y 1 and cloth
            // scale 2 give (0.5 + 0.5) × 2 = 2, which puts the pivot at 2.3.
            float bodyDis = (boxCollider.center.y + boxCollider.size.y / 2) * petDisplay.GoCloth.transform.localScale.y;
            pivot.transform.localPosition = new Vector3(0, bodyDis + 0.3f, 0);
            pivot.name = "pivot";
            var ActionController = petDisplay.Controller as com.u3d.bases.display.controler.ActionControler;

            if (ActionController != null)
            {
                GameObject goBossMsg = HudView.Instance.AddItem("msg", pivot.transform, com.game.module.hud.HudView.Type.Pet, 18, new Vector3());
                ActionController.GoBossMsg = goBossMsg;
                petDisplay.InitSpeakView(goBossMsg);

                // && binds tighter than ||. A health bar is added when the map type is not 1 and
                // the pet belongs to another player, or whenever IsZiFuFight is set.
                if (MapParser.Instance.MapVo.type != 1 && trumpVo.MasterVo.Id != MeVo.instance.Id || MapParser.Instance.IsZiFuFight)
                {
                    GameObject goHealth = HudView.Instance.AddItem("health", pivot.transform, com.game.module.hud.HudView.Type.Pet, 18, new Vector3());
                    petDisplay.InitHealthView(goHealth);
                    ActionController.GoHealth = goHealth;
                    // The hide flag is false in the ZiFu fight and true everywhere else.
                    petDisplay.SetHealthNeedHide(MapParser.Instance.IsZiFuFight ? false : true);
                }
            }
            //死亡UI
            GameObject PetDeath = NGUITools.AddChild(loadedDisplay.Controller.gameObject);
            PetDeath.name = "PetDeathFollow";
            PetDeath.transform.localPosition = new Vector3(0, bodyDis, 0);
            GameObject goPetDeath = HudView.Instance.AddPetDeathHead(PetDeath.transform);
            TweenPosition download = goPetDeath.transform.GetChild(0).GetComponent<TweenPosition>();
            // The marker bounces ping-pong between y 8 and y 0 every 0.6 seconds.
            download.from = new Vector3(0, 8, 0);
            download.style = UITweener.Style.PingPong;
            download.to = new Vector3(0, 0, 0);
            download.duration = 0.6f;
            ActionController.GoDeath = goPetDeath;
            // The death marker starts hidden.
            goPetDeath.SetActive(false);

            // A pet that loads already at 0 HP goes straight through the map's pet-death handling.
            if (trumpVo.CurHp <= 0)
            {
                Singleton<MapControl>.Instance.DoPetDeath(petDisplay);
            }

            // Only the local player's display plays the relive effect, and only for a living pet.
            if ((this is MeDisplay) && (trumpVo.CurHp > 0))
            {
                petDisplay.ShowReliveEffect();
            }

            // Sent after each pet finishes loading, so listeners see the pet list after each
            // completed pet.
            NotifyPetSummon();

            if (MapParser.Instance.isPetFightMap)
            {
                TrumpFightHelpClass.Instance.PetCreateOver(loadedDisplay);
            }
        }
        public void ReloadTrumpGoName()
        {
            if (MapParser.Instance.MapVo.type == 1)
            {
            }
        }

        /// <summary>
        /// Always disposes the old guard first. No guard is created in the marry map or the ZiFu
        /// fight, and outside map type 1 only the local player gets one.
        /// </summary>
        public void ResetGuardDisplay()
        {
            DisposeGuard();
            //婚礼地图不要守护神兽
            if (MapParser.Instance.IsMarryMap || MapParser.Instance.IsZiFuFight)
                return;

            if (MapParser.Instance.MapVo.type != 1 && this != AppMap.Instance.me)
                return;

            GuardVo guardVO = this.GetMeVoByType<PlayerVo>().guardVO;
            if (guardVO != null)
            {
                // The guard spawns one unit to -x and one unit to +z of the master, using the same
                // offset as pets.
                Vector3 masterPos = GoBase.transform.position;
                guardVO.X = masterPos.x - 1;
                guardVO.Y = masterPos.z + 1;
                guardVO.MasterDisplay = this;
                guardVO.ModelLoadCallBack = delegate (BaseDisplay modelLoadFinish)
                {
                    // The guard is shown at half size, and its visibility follows
                    // GuardSpriteMode.isShowGuard.
                    modelLoadFinish.GoBase.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    modelLoadFinish.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);

                    // For other real players with HidePlayerInMap on, only the cloth is hidden.
                    if ((AppMap.Instance.me != this) && Singleton<SystemSettingMode>.Instance.HidePlayerInMap && !(GetMeVoByType<PlayerVo>().isMachine))
                    {
                        if (modelLoadFinish.GoCloth != null)
                        {
                            modelLoadFinish.GoCloth.SetActive(false);
                        }
                    }
                };
                guardDisplay = DisplayCreater.CreateGuard(guardVO, true);
            }
        }
        public void DisposeGuard()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }

        /// <summary>
        /// Handler subscribed in AddScript and removed in Dispose. It reacts to HP updates and to
        /// the two guard-related codes.
        /// </summary>
        protected void MyDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                // When the health bar should stay hidden, HP updates do not change it.
                if (CheckHealthHide())
                    return;
                var hide = GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind;
                bool viewHide = !hide;
                if (_healthSlider != null)
                {
                    var p = Vo as PlayerVo;
                    // Fraction of HP left. For example, 300 / 1200 gives a slider value of 0.25.
                    _healthSlider.value = (float)p.CurHp / p.Hp;
                    // At zero HP the whole bar container is hidden, whatever the hide state.
                    if (p.CurHp == 0)
                    {
                        _healthSlider.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        _healthSlider.transform.parent.gameObject.SetActive(viewHide);
                        _healthSlider.gameObject.SetActive(viewHide);
                    }
                }
            }
            else if (code == 50001)
            {
                // Code 50001 rebuilds the guard from the VO.
                ResetGuardDisplay();
            }
            else if (code == 50002)
            {
                // Code 50002 only re-applies the guard's visibility setting.
                if ((guardDisplay != null) && (guardDisplay.GoBase != null))
                    guardDisplay.GoBase.SetActive(Singleton<GuardSpriteMode>.Instance.isShowGuard);
            }
        }

        public void HpViewShow()
        {

            // The bar container is shown only outside map type 1 and only when NeedSyn is set.
            if (_healthSlider != null && MapParser.Instance.MapVo.type != 1)
            {
                if (MapParser.Instance.NeedSyn)
                {//自己没有决定权，不需要做判断
                    if (_healthSlider != null)
                    {
                        _healthSlider.transform.parent.gameObject.SetActive(true);
                    }
                }

            }
        }
        /// <summary>
        /// Runs once per object: if a PlayerControler is already present, nothing is added.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<com.u3d.bases.display.controler.PlayerControler>() != null)
                return;

            Controller = go.AddComponent<com.u3d.bases.display.controler.PlayerControler>();
            Controller.Me = this;

            // SkillController gets its MeController before Init is called.
            Controller.SkillController = go.AddComponent<com.u3d.bases.controller.SkillController>();
            Controller.SkillController.MeController = Controller as com.u3d.bases.display.controler.PlayerControler;
            Controller.SkillController.Init();
            Controller.MoveController = (com.u3d.bases.controller.PlayerMoveController)go.AddComponent<com.u3d.bases.controller.PlayerMoveController>();
            Controller.AttackController = (com.u3d.bases.controller.PlayerAttackController)go.AddComponent<com.u3d.bases.controller.PlayerAttackController>();
            Controller.AttackController.MeController = Controller as com.u3d.bases.display.controler.ActionControler;
            // An ActionEventController already on GoCloth is reused rather than duplicated, and it
            // is wired to the skill controller.
            ActionEventController existingActionEventController = GoCloth.GetComponent<ActionEventController>();
            Controller.ActionEventController = existingActionEventController != null ? existingActionEventController : GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
            Controller.ACTControler = null;
            Controller.BeAttackedController = (com.u3d.bases.controller.PlayerBeAttackedController)go.AddComponent<com.u3d.bases.controller.PlayerBeAttackedController>();
            Controller.BeAttackedController.meController = Controller as com.u3d.bases.display.controler.ActionControler;
            Controller.DeathController = (com.u3d.bases.controller.PlayerDeathController)go.AddComponent(typeof(com.u3d.bases.controller.PlayerDeathController));
            Controller.DeathController.MeController = Controller as com.u3d.bases.display.controler.ActionControler;
            Controller.AiController = go.AddComponent<com.u3d.bases.controller.JianShiAiController>();
            Controller.AiController.MeController = Controller as com.u3d.bases.display.controler.ActionControler;

            // BoxCollider is read from GoCloth before SetStandClothGoPosition is called.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();

            // Gives the VO a reference back to this controller.
            this.GetMeVoByType<PlayerVo>().Controller = Controller as com.u3d.bases.display.controler.ActionControler;
            // The buffs the player carries show on the figure that now stands for him.
            Controller.ShowBuffEffect();
            var vo = Vo as PlayerVo;
            // Paired with the unsubscribe in Dispose. The early return above keeps repeat calls
            // from subscribing twice.
            vo.DataUpdatedHandler += MyDataUpdate;
        }

        //新增初始化血条
        public override void InitHealthView(GameObject healthView)
        {
            base.InitHealthView(healthView);
            var hide = GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind;
            bool viewHide = !hide;
            if (CheckHealthHide())
            {
                viewHide = false;
            }
            healthView.gameObject.SetActive(viewHide);
            _healthSlider.gameObject.SetActive(viewHide);

            if (Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, Vo as PlayerVo) == true)
            {
                SetGoHealthStyle(0);
            }
            else
            {
                SetGoHealthStyle(1);
            }
        }


        public void InitHealthView()
        {
            // Does nothing until the controller has a GoHealth object.
            if (Controller != null && Controller.GoHealth != null)
            {
                InitHealthView(Controller.GoHealth);
            }
        }

        //新增小兵血条的隐藏
        private bool CheckHealthHide()
        {
            if (Type == 800)
                return true;
            if (AppMap.Instance.me == this)
            {
                if (MapParser.Instance.IsCrossTeamDuel)//跨服组队决斗不隐藏
                    return false;
                return true;
            }
            return MapParser.Instance.MapVo.type == 8 || (MapParser.Instance.MapVo.type == 11);
        }
        public BaseRoleVo GetVo()
        {
            return Vo as BaseRoleVo;
        }

        /// <summary>
        /// Clears the killer, returns to the standing state, plays the invincibility effect,
        /// restores the foot shadow, then refreshes the HP bar through the same path as an HP
        /// update.
        /// </summary>
        public void Relive()
        {
            if (this == null || Controller == null)
                return;
            if (Controller.killer != null)
            {
                Controller.killer = null;
            }
            Controller.ACTControler.SetState(ActionEnum.STAND);
            ShowInvincibleEffect();
            ShowFootShadow(true);
            MyDataUpdate(BaseRoleVo.DATA_HP_UPDATE);
        }

        //死亡动作（死亡机制）
        public virtual void Death()
        {
            // Death is forwarded to the controller, and nothing happens without one.
            if (Controller == null)
                return;
            Controller.DoDeath();
        }

        /// <summary>
        /// IsUnbeatable is set right away. It is cleared InvincibleEffectTime seconds after the
        /// effect manager runs the supplied callback for effect "1000".
        /// </summary>
        public void ShowInvincibleEffect()
        {
            GetVo().IsUnbeatable = true;
            EffectMgr.Instance.CreateMainFollowEffect("1000", GoCloth, Vector3.zero, false, () =>
            {
                vp_Timer.In(InvincibleEffectTime, () => { GetVo().IsUnbeatable = false; });
            });
        }

        /// <summary>
        /// Returns the collect model to the asset cache and clears the meditation effect. It then
        /// unsubscribes from the VO, disposes the pets, guard and title, and calls base.Dispose
        /// last.
        /// </summary>
        public override void Dispose()
        {
            if (colloectMode != null)
            {
                AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }
            curCollectId = 0;

            if (goMeditation != null)
            {
                goMeditation.Clear();
                goMeditation = null;
            }

            ChangeBodyPet = null;

            if (Vo != null)
            {
                if (Vo is PlayerVo)
                    (Vo as PlayerVo).DataUpdatedHandler -= MyDataUpdate;
            }
            DisposePets();
            DisposeGuard();
            if (GoTitle)
            {
                Destroy(GoTitle);
            }
            GoTitle = null;

            base.Dispose();
        }

        public GameObject GoTitle { get; set; }

        public void ResetName(string newName)
        {
            // The medal is repositioned after the name text changes.
            NGUITools.FindInChild<UILabel>(Controller.GoName, "obj/label").text = newName;
            ChangeMedalPosition();
        }

        /// <summary>设置gotitle显示</summary>
        public bool SetTitleVisible(bool val)
        {
            if (GoTitle != null)
            {
                if (val)
                {
                    if (MapParser.Instance.MapVo.type != 1)
                    {//只有主城才显示挂机显示自己的称号
                        val = false;
                    }
                    if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals)
                    {
                        val = true;
                    }
                    if (MapParser.Instance.IsMarryMap)
                    {
                        val = true;
                    }
                    if ((Vo as BaseRoleVo).IsMeditation())
                    {
                        val = false;
                    }
                    if (!GoBase.activeInHierarchy)
                    {
                        val = false;
                    }
                }
                GoTitle.SetActive(val);
            }
            else
            {
                val = false;
            }
            return val;
        }

        /// <summary>
        /// Controller of the meditation effect currently attached to this player.
        /// </summary>
        private EffectControler goMeditation;
        /// <summary>设置当前角色挂机特效</summary>
        public void SetMeditationEffect()
        {
            BaseRoleVo roleVo = Vo as BaseRoleVo;
            // The effect is created only while meditating with an active cloth. It also needs
            // either the local player's VO or NeedRandomRun off.
            if (roleVo.IsMeditation() && GoCloth != null && GoCloth.activeInHierarchy)
            {
                if (Vo == MeVo.instance || !Singleton<LoginControl>.Instance.NeedRandomRun)
                {
                    EffectMgr.Instance.CreateMainFollowEffect(UrlUtils.GetUIEffectUrl("30077"), GoCloth, new Vector3(0, 1.6f, 0), true,
                        null, MeditationEffect, true, true, true);
                    return;
                }
            }

            // In every other case any existing effect is cleared and the title is re-evaluated.
            if (goMeditation != null)
            {
                SetTitleVisible(true);
                goMeditation.Clear();
                goMeditation = null;
            }
        }
        /// <summary>挂机特效创建完毕</summary>
        private void MeditationEffect(GameObject effectObject)
        {
            if (goMeditation != null)
            {
                goMeditation.Clear();
                goMeditation = null;
            }

            goMeditation = effectObject.GetComponent<EffectControler>();

            // If meditation ended, or the controller went away while the effect was loading, the
            // new effect is discarded and the title hidden.
            if ((Vo as BaseRoleVo).IsMeditation() == false || Controller == null)
            {
                SetTitleVisible(false);
                goMeditation.Clear();
                goMeditation = null;
            }
            else
            {
                SetTitleVisible(true);
            }
        }

        /// <summary>设置称号图标</summary>
        public void SetTitleId(List<uint> titleList)
        {
            if (this.GoTitle == null)
            {
                return;
            }
            // 是否显示称号
            if (Singleton<SystemSettingMode>.Instance.TitleOpen || (Vo as BaseRoleVo).IsMeditation())
            {
                titleList = null;
            }

            // Every widget is disabled first. SetTitleInfo re-enables only the slots it fills.
            UIWidget[] widgets = GoTitle.GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < widgets.Length; i++)
                widgets[i].enabled = false;

            Vector3 pos = Vector3.zero;

            // Up to three slots are stacked upward, each centred half its height above the
            // previous top. For example, heights 20 then 30 put the first at y 10 and the second
            // at 20 + 15 = 35.
            for (int i = 0; i < 3; i++)
            {
                if (titleList != null && titleList.Count > i)
                {
                    UISprite spr = SetTitleInfo(this.GoTitle, titleList[i], i);
                    if (spr == null)
                    {
                        continue;
                    }
                    pos.y += spr.height * 0.5f;
                    spr.transform.parent.localPosition = pos;
                    pos = spr.transform.parent.localPosition;
                    pos.y += spr.height * 0.5f;
                }
                else
                {
                    // Slots past the end of the list are hidden by their child name "0", "1" or
                    // "2".
                    NGUITools.FindChild(GoTitle, i.ToString()).SetActive(false);
                }
            }
        }
        /// <summary>设置勋章</summary>
        public void SetMedal(uint medalID)
        {
            // The medal sprite is found once under obj/xunZhang and cached.
            if (!this.GoMedal && this.Controller.GoName)
                this.GoMedal = NGUITools.FindInChild<UISprite>(this.Controller.GoName, "obj/xunZhang");
            if (this.GoMedal)
            {
                SysMedal medal = BaseDataMgr.instance.GetDataById<SysMedal>(medalID);
                // An unknown medal id hides the sprite instead of showing a stale icon.
                if (medal != null)
                {
                    NGUITools.SetActive(this.GoMedal, true);
                    this.GoMedal.spriteName = medal.mini_icon;
                    this.GoMedal.MakePixelPerfect();
                }
                else
                {
                    NGUITools.SetActive(this.GoMedal, false);
                }
                ChangeMedalPosition();
            }
        }
        private uint curCollectId = 0;
        public void SetCollect(uint collect)
        {
            // Setting the same id again is a no-op.
            if (curCollectId == collect)
            {
                return;
            }
            curCollectId = collect;

            // The previous collect model goes back to the asset cache before the new one loads.
            if (colloectMode != null)
            {
                AssetManager.Instance.AddGCache(colloectUrl, colloectMode);
                colloectMode = null;
            }

            SysTrapVo sysCollectVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(collect);
            if (sysCollectVo != null)
            {
                // colloectUrl is also the cache key used later when the model is returned.
                colloectUrl = "Model/Monster/" + sysCollectVo.res + "/Model/BIP.assetbundle";
                string meUrl = "Model/Monster/" + sysCollectVo.res + "/FBX/Materials/" + sysCollectVo.print + ".assetbundle";
                BatchLoader.LoadUnit(colloectUrl, meUrl, LoadColloectCallBack);
            }
        }

        private GameObject colloectMode;
        private string colloectUrl;
        /// <summary>
        /// If the display is no longer in use when the model arrives, the model is cached at once.
        /// Otherwise it is placed above the "name" node at half scale.
        /// </summary>
        private void LoadColloectCallBack(GameObject loadedModel)
        {
            if (!IsUsing)
            {
                AssetManager.Instance.AddGCache(colloectUrl, loadedModel);
                return;
            }
            colloectMode = loadedModel;
            var nameGO = NGUITools.FindChild(GoBase, "name");
            colloectMode.transform.parent = nameGO.transform;
            colloectMode.transform.localPosition = new Vector3(0, 0.15f, 0);
            colloectMode.transform.localEulerAngles = Vector3.zero;
            colloectMode.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        /// <summary>设置vip</summary>
        public void SetVip(byte vip)
        {
            // In TW_CHECK mode the vip sprite is always hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (!this.GoVip)
                    this.GoVip = NGUITools.FindInChild<UISprite>(this.Controller.GoName, "obj/vip");
                NGUITools.SetActive(this.GoVip, false);
                return;
            }

            if (!this.GoVip && this.Controller.GoName)
                this.GoVip = NGUITools.FindInChild<UISprite>(this.Controller.GoName, "obj/vip");
            if (this.GoVip)
            {
                // Shown only when vip is greater than 0. The sprite name is still set for 0.
                NGUITools.SetActive(this.GoVip, vip > 0);
                this.GoVip.spriteName = com.game.Public.UICommon.UIUtils.GetVipSpriteName(vip);
                ChangeMedalPosition();
            }
        }
        /// <summary>实时调整勋章位置</summary>
        public void ChangeMedalPosition()
        {
            if (!this.GoMedal)
                return;
            if (GoVip && GoVip.gameObject.activeSelf)
            {
                //需先开启重算，否则因为模型原因，使得位置不准确 
                GoVip.GetComponent<UIAnchor>().enabled = true;
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-26, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true;
            }
            else
            {
                GoMedal.GetComponent<UIAnchor>().unitOffset = new Vector2(-6, 0);
                GoMedal.GetComponent<UIAnchor>().enabled = true;
            }
        }

        /// <summary>
        /// The label argument is not read. The local player gets BLUE_COLOR2, an enemy of the local
        /// player gets red, and anyone else gets BLUE_COLOR2.
        /// </summary>
        private Color ResetHeadTextColor(UILabel lab)
        {
            var vo = this.GetMeVoByType<PlayerVo>();
            if (vo == MeVo.instance)
                return ColorConst.BLUE_COLOR2;
            bool isEnemy = Singleton<SkillMode>.Instance.CheckEmenyByFightMode(vo, MeVo.instance);
            if (isEnemy)
                return ColorConst.red;
            return ColorConst.BLUE_COLOR2;
        }
        /// <summary>设置公会名称(和职位)</summary>
        public void SetGuildName(string guildName, byte guildPosition)
        {
            if (this.Controller == null)
                return;
            if (!this.GoGuildName && this.Controller.GoName)
                this.GoGuildName = NGUITools.FindInChild<UILabel>(this.Controller.GoName, "obj/guildName");
            if (this.GoGuildName)
            {
                NGUITools.SetActive(this.GoGuildName, guildPosition > 0);
                if (guildPosition > 0)
                {
                    this.GoGuildName.text = guildName + " [" + Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)guildPosition) + "]";
                }
                this.GoGuildName.color = ResetHeadTextColor(this.GoGuildName);
                ChangeObjNamePosition();
            }
        }
        /// <summary>设置情侣昵称</summary>
        public void SetLoveName(string name)
        {
            // A non-empty name is wrapped with the language template and the love call name. An
            // empty name stays empty, and the re-stack skips it.
            if (!string.IsNullOrEmpty(name))
            {
                var vo = this.GetMeVoByType<PlayerVo>();
                name = string.Format(LanguageManager.GetWord("PlayerDisplay_200"), name, Singleton<LoveMode>.Instance.GetLoveCallName(vo.loveState));
            }
            if (!this.GoLoveName && this.Controller.GoName)
                this.GoLoveName = NGUITools.FindInChild<UILabel>(this.Controller.GoName, "obj/loveName");
            if (this.GoLoveName)
            {
                // These battle maps always hide the love line.
                if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsPKLuanDou || MapParser.Instance.IsKingWarFinals || MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.IsGuildPromotionMap)
                {
                    NGUITools.SetActive(this.GoLoveName, false);
                }
                else
                {
                    NGUITools.SetActive(this.GoLoveName, true);
                    this.GoLoveName.text = name;
                    this.GoLoveName.color = ResetHeadTextColor(this.GoLoveName);
                    ChangeObjNamePosition();
                }
            }
        }
        /// <summary>设置成就节能</summary>
        public void SetAtips(byte achieveLvl)
        {
            if (!this.GoAtips && this.Controller.GoName)
                this.GoAtips = NGUITools.FindInChild<UILabel>(this.Controller.GoName, "obj/atips");
            if (this.GoAtips)
            {
                // An achievement level with no config hides the label.
                SysAchievementTitleVo vo = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>(achieveLvl);
                if (vo == null)
                {
                    NGUITools.SetActive(this.GoAtips, false);
                }
                else
                {
                    NGUITools.SetActive(this.GoAtips, true);
                    this.GoAtips.text = ColorUtils.GetEquipColor(vo.color, vo.title_name);
                }
                ChangeObjNamePosition();
            }
        }
        /// <summary>设置积分</summary>
        public void SetScore(uint score)
        {
            // Set up on first use: font size 16 and a UIFollowTarget aimed at the "name" node,
            // whose handler disables the follower.
            if (!this.GoScore && this.Controller.GoName)
            {
                this.GoScore = NGUITools.FindInChild<UILabel>(this.Controller.GoName, "score");
                this.GoScore.fontSize = 16;
                GameObject go = NGUITools.FindChild(GoBase, "name");
                UIFollowTarget ft = NGUITools.AddMissingComponent<UIFollowTarget>(GoScore.gameObject);
                ft.handler = (UIFollowTarget o) => { o.enabled = false; };
                ft.target = go.transform;
            }
            if (this.GoScore)
            {
                // Shown only on the guild promotion map, where the follower is re-enabled.
                if (MapParser.Instance.IsGuildPromotionMap)
                {
                    NGUITools.SetActive(this.GoScore, true);
                    this.GoScore.text = LanguageManager.GetWord("PlayerDisplay_300") + score; ;
                    UIFollowTarget ft = this.GoScore.gameObject.GetComponent<UIFollowTarget>();
                    if (ft)
                    {
                        ft.enabled = true;
                    }
                }
                else
                {
                    NGUITools.SetActive(this.GoScore, false);
                }
            }
        }

        /// <summary>
        /// Stacks the achievement, guild and love labels downward in that order. Only active labels
        /// with text take a slot, at -20, -40 and -60. With the guild line hidden, for example,
        /// achievement goes to -20 and love to -40.
        /// </summary>
        private void ChangeObjNamePosition()
        {
            var uilableArr = new UILabel[] { GoAtips, GoGuildName, GoLoveName };
            float posValue = -20f;
            for (int i = 0, max = uilableArr.Length; i < max; i++)
            {
                var go = uilableArr[i];
                if (go && go.gameObject && go.gameObject.activeSelf && !string.IsNullOrEmpty(go.text))
                {
                    go.transform.localPosition = new Vector3(0, posValue, 0);
                    posValue -= 20f;
                }
            }
        }

        /// <summary>设置称号</summary>
        public static UISprite SetTitleInfo(GameObject go, uint titleId, int index = 0)
        {
            SysTitleVo data = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
            if (data != null && data.res_id != 0)
            {
                go.SetActive(true);
                NGUITools.FindChild(go, index.ToString()).SetActive(true);
                UISprite title = NGUITools.FindInChild<UISprite>(go, index + "/image");
                title.enabled = true;
                title.spriteName = data.res_id.ToString();
                title.MakePixelPerfect();
                return title;
            }
            else if (data == null)
            {//手游的称号
                SysfameVo fame = BaseDataMgr.instance.GetDataById<SysfameVo>(titleId);
                if (fame != null)
                {
                    go.SetActive(true);
                    NGUITools.FindChild(go, index.ToString()).SetActive(true);
                    UISprite title = NGUITools.FindInChild<UISprite>(go, index + "/image");
                    title.enabled = true;
                    title.spriteName = fame.res_id.ToString();
                    title.MakePixelPerfect();
                    return title;
                }
            }
            else
            {
                NGUITools.FindChild(go, index.ToString()).SetActive(false);
                return null;
            }
            return null;
        }

        /// <summary>武器吸血：按概率回复部分伤害值，不超过上限</summary>
        public ulong BloodSucking(ulong cutHp)
        {
            if (this.Vo.WeaponSpcID == (int)WeaponSpecial.Suck && this.Vo.WeaponSpcArg != null)
            {
                int[] args = this.Vo.WeaponSpcArg;
                if (UnityEngine.Random.Range(0, 10000) < args[0])
                {
                    ulong add_hp = (ulong)(cutHp * 0.0001f * args[1]);
                    if (add_hp > 0)
                    {
                        if (add_hp > (ulong)args[2])
                        {
                            add_hp = (ulong)args[2];
                        }
                        var playerVo = this.GetMeVoByType<PlayerVo>();
                        playerVo.CurHp += add_hp;
                        if (playerVo.CurHp > playerVo.Hp)
                            playerVo.CurHp = playerVo.Hp;

                        HeadInfoItemManager.Instance.ShowHeadInfoByTarget(this, HeadInfoItemType.HP, "+" + add_hp, 1);

                        return add_hp;
                    }
                }
            }
            return 0;
        }

        /// <summary>获取当前战士类型</summary>
        public override SkillSynType GetSkillSynType()
        {
            return SkillSynType.Player;
        }
        /// <summary>变身为某灵宠模型 电影变身</summary>
        public void ChangeBody(PlayerVo vo, bool changeBody, int triggerType = -1, uint attackRadio = 1)
        {
            vo.ChangedBody = changeBody;
            vo.ChangedTriggerType = triggerType;
            uint ochangeAttackRadio = vo.ChangeAttackRadio;
            vo.ChangeAttackRadio = attackRadio;
            (Controller as com.u3d.bases.display.controler.ActionControler).StopWalk(true);
            vo.X = Controller.transform.position.x;
            vo.Y = Controller.transform.position.z;
            isCreatedModeSucced = false;

            SetVo(vo);
            // Current HP is scaled by the attack ratio when entering and divided by the previous
            // ratio when leaving. For example, ratio 2 turns 500 into 1000, and leaving turns 1000
            // back into 500.
            if (changeBody && attackRadio > 1)
            {
                vo.CurHp *= attackRadio;
            }
            else if (!changeBody && ochangeAttackRadio > 1)
            {
                vo.CurHp /= ochangeAttackRadio;
            }
        }

        /// <summary>
        /// Returns null without GoCloth or a collider. bodyHeight is collider height × cloth scale
        /// + cloth y, so 2 × 1 + 0 gives 2, with the pivot at 2.3. Existing "name" and "pivot"
        /// children are reused.
        /// </summary>
        public virtual GameObject InitNameObj()
        {
            var boxcollider = BoxCollider;
            if (!GoCloth)
                return null;
            if (boxcollider == null)
            {
                return null;
            }

            float bodyHeight = boxcollider.size.y * GoCloth.transform.localScale.y + GoCloth.transform.localPosition.y;
            GameObject name = NGUITools.FindChild(GoBase, "name");
            if (name == null)
            {
                name = NGUITools.AddChild(GoBase);
                name.name = "name";
            }
            name.transform.localPosition = new Vector3(0, bodyHeight, 0);

            GameObject pivot = NGUITools.FindChild(GoBase, "pivot");
            if (pivot == null)
            {
                pivot = NGUITools.AddChild(GoBase);
                pivot.name = "pivot";
            }
            pivot.transform.localPosition = new Vector3(0, bodyHeight + 0.3f, 0);
            return name;
        }

        /// <summary>
        /// 获取“真实方向”：0 /键，1 ←键，2 ↑键， 3 ↓键， 4 //键，5 ↖键，6 ↙键，7 ↗键，8 ↘键
        /// </summary>
        public int GetRealDir()
        {
            int dir = 0;
            if (GoBase == null)
            {
                return dir;
            }

            float localAngleInY = GoBase.transform.localEulerAngles.y;
            int[] dirArray = new int[9] { 5, 2, 7, 3, 8, 4, 6, 1, 5 };
            float angle = 0;
            float sectorWidth = 22.5f;
            for (int i = 0; i < dirArray.Length; i++)
            {
                if (i != 0)
                {
                    sectorWidth = 45;
                }

                if (localAngleInY >= angle)
                {
                    angle += sectorWidth;
                    if (localAngleInY < angle)
                    {
                        dir = dirArray[i];
                    }
                }
            }

            return dir;
        }

        /// <summary>是否需要切换精灵模型</summary>
        public bool NeedChangeSpirit
        {
            get
            {
                if (Vo is PlayerVo && (isSpirit != ((Vo as PlayerVo).FightSpirit != null)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the given URL and the VO mapping by default. With a FightSpirit and no change body,
        /// the awake config replaces them with monster paths for route 1 and role paths otherwise,
        /// and isSpirit is set.
        /// </summary>
        protected override void CreateMode(String url)
        {
            isSpirit = false;
            _modelUrl = url;
            _modelMUrl = Vo.Mapping;
            PlayerVo vo = Vo as PlayerVo;
            if (vo != null && vo.FightSpirit != null && !vo.ChangedBody)
            {
                isSpirit = true;
                SysFightAwakeVo awakeCfg = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(vo.FightSpirit.fsId);
                if (awakeCfg.route == 1)
                {
                    _modelUrl = "Model/Monster/" + awakeCfg.model + "/Model/BIP.assetbundle";
                    _modelMUrl = "Model/Monster/" + awakeCfg.model + "/FBX/Materials/" + awakeCfg.res + ".assetbundle";
                }
                else
                {
                    _modelUrl = "Model/Role/" + awakeCfg.model + "/Model/" + awakeCfg.model + ".assetbundle";
                    _modelMUrl = "Model/Role/" + awakeCfg.model + "/FBX/Materials/" + awakeCfg.res + ".assetbundle";
                }
            }
            BatchLoader.LoadUnit(_modelUrl, _modelMUrl, LoadModelCallBack);
        }

        /// <summary>
        /// Route 1 keeps the ordinary weapon. Other routes choose a weapon-change config by awake
        /// id: 10001 gives 1001, 10002 gives 1002, and any other id gives 1003. That config's id
        /// becomes WeaponId, and the weapon is created from the VO's weapon URLs instead of the
        /// arguments.
        /// </summary>
        public override void CreateWeapon(String url, String effectUrl)
        {
            isSpiritWeapon = false;
            PlayerVo vo = Vo as PlayerVo;
            if (vo != null && vo.FightSpirit != null && !vo.ChangedBody)
            {
                SysFightAwakeVo awakeCfg = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(vo.FightSpirit.fsId);
                if (awakeCfg.route == 1)
                {
                    isSpiritWeapon = false;
                }
                else
                {
                    SysWeaponChangeVo weaponCfg;
                    if (awakeCfg.id == 10001)
                    {
                        weaponCfg = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(1001);
                    }
                    else if (awakeCfg.id == 10002)
                    {
                        weaponCfg = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(1002);
                    }
                    else
                    {
                        weaponCfg = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(1003);
                    }

                    if (weaponCfg != null)
                    {
                        isSpiritWeapon = true;
                        vo.WeaponId = weaponCfg.id;
                    }

                    base.CreateWeapon(vo.weaponUrl, vo.weaponEffectUrl);
                    return;
                }
            }
            base.CreateWeapon(url, effectUrl);
        }
    }
}
