/*
 * Drives one displayed character each frame and handles its buff effects, HUD cleanup and death.
 * Unity's Update runs Execute only while Me is set and in use, and Execute calls the overridable
 * Move, Render and Logic hooks in that order before adjusting the foot shadow. Buff effects load
 * asynchronously, so SetBuffEffect and its callback LoadBuffEffect share buffEffDic and the
 * isDisposed flag to drop effects that arrive late. DoDeath reports a monster's death to the map
 * module or resolves a player's death, and ends by starting the StartDeath coroutine, which may
 * chain into DeathFloatEnd.
 */
using System;
using com.game;
using com.game.manager;
using System.Collections.Generic;
using com.game.module.effect;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.sound;
using PCustomDataType;
using com.game.module.test;
using com.game.module.copy;
using com.game.module.map;
using com.game.data;
using com.u3d.bases.controller;
using com.game.Public.Message;
using System.Collections;
using Com.Game.Module.Buff;
using System.Globalization;
using com.u3d.bases.consts;

namespace com.u3d.bases.display.controler
{
	public class BaseControler : UnityEngine.MonoBehaviour 
	{
	    
		public AiControllerBase AiController;
	    public ActionEventController ActionEventController;
        public AttackControllerBase AttackController;
        public BeAttackedControllerBase BeAttackedController;
	    public DeathController DeathController;
        public ContinueCutMgr ContCutMgr;
        public UnityEngine.GameObject GoBossMsg;
        public UnityEngine.GameObject GoGTH;
		public UnityEngine.GameObject GoLifeTime;
		public UnityEngine.GameObject GoHealth;
		public UnityEngine.GameObject GoHeadInfo;
		public UnityEngine.GameObject		GoNumber;
		public UnityEngine.GameObject GoDeath;
   
	    //成员对象
        public UnityEngine.Transform MeTransform;

        public MoveControllerBase MoveController;

        public SkillController SkillController;

        /**奇门遁甲技能**/
        public GuardSkillController m_GuardSkillController;

        /**被动技能**/
        public PassiveSkillController passiveSkillController;
        /// <summary>
        /// 法宝被动技能
        /// </summary>
        public TrumpTalentSkillController trumpSkillController;
        private float _vertigoTime = -1;
        private float _silentTime = -1;
        private UnityEngine.GameObject _goHp;
        private UnityEngine.GameObject _goName;
        private UnityEngine.GameObject _goTitle;

        public UnityEngine.GameObject VertigoEffect;
        public UnityEngine.GameObject SilentEffect;

        /// <summary>
        /// Cache behind ACTControler; it can also be set directly through the property's setter.
        /// </summary>
        private ActionMgr _actionMgr;
        protected float curAlpha = 1.0f;
        public float CurAlpha { get { return this.curAlpha; } }

        /// <summary>
        /// On first use, looks through all children, inactive ones included, and caches the first
        /// ActionMgr found. If none exists it returns null, and the next access searches again.
        /// </summary>
        public ActionMgr ACTControler
        {
            get
            {
                if (_actionMgr == null)
                {
                    var childrenActMgr = GetComponentsInChildren<ActionMgr>(true);
                    if (childrenActMgr != null && childrenActMgr.Length > 0)
                    {
                        _actionMgr = childrenActMgr[0];
                    }
                }
                return _actionMgr;
            }
            set { _actionMgr = value; }
        }

        public BaseDisplay Me { get; set; }

        /// <summary>
        /// Mirrors this component's enabled state onto the display's Enable flag, but only once Me
        /// has been assigned.
        /// </summary>
        private void OnDisable()
        {
            if (Me != null) { Me.Enable = false; }
        }

        private void OnEnable()
        {
            if (Me != null) { Me.Enable = true; }
        }
        /// <summary>
        /// False until Me is assigned, so Update does nothing for a controller that has no display
        /// yet.
        /// </summary>
        protected bool IsUsing { get { return Me != null && Me.IsUsing; } }



        public bool bStiff;//卡肉显示
        public float StiffEndTime = 0;//卡肉结束时间
        public float StiffProtectEndTime = 0;
        public UnityEngine.GameObject GoName
        {
            get
            {
                return _goName;
            }
            set
            {
                _goName = value;
            }
        }

        public UnityEngine.GameObject GoTitle
        {
            get
            {
                return _goTitle;
            }
            set
            {
                _goTitle = value;
            }
        }
        public UnityEngine.GameObject GoNpcNum
        {
            get;
            set;
        }

        /// <summary>
        /// The requested visibility can be overridden. On melee maps and king-war finals maps every
        /// name except the local player's is hidden. Treasure-type roles never show a name. Any
        /// other name is hidden while its base object is inactive in the hierarchy.
        /// </summary>
        public void SetGoNameVisible(bool val)
        {
             
            if (GoName != null)
            {
                if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsKingWarFinals)
                {
                    if (this.Me.GetVo() != MeVo.instance)
                    {
                        GoName.SetActive(false);
                        return;
                    }
                }
                BaseRoleVo vo = Me.GetMeVoByType<BaseRoleVo>();
                if (vo != null && vo.Type == (int)AttributeType.eAtTreasure)
                {
                    GoName.SetActive(false);
                }
                else
                {
                    if (!Me.GoBase.activeInHierarchy) 
                    {
                        val = false;
                    }
                    GoName.SetActive(val);
                }
            }
        }
        public ActionDisplay killer;
        public UnityEngine.GameObject GoHp
        {
            get
            {
                return _goHp;
            }
            set
            {
                _goHp = value;
            }
        }
        //得到成员对象
        public T GetMeByType<T>() where T : BaseDisplay
        {
            return Me as T;
        }

        public virtual void MoveTo(float x, float y, MoveEndCallback callback=null, bool isLookAt = false)
        {
        }

        private void Update()
        {
            if (IsUsing)
            {
                Execute();
            }
        }

	    /// <summary>
	    /// After the three hooks, the foot shadow shrinks and fades as the cloth object rises. For
	    /// example, a cloth local y of 0.5 gives a divisor of 1 + 0.5 × 0.4 = 1.2, so both scale
	    /// axes and the alpha become about 0.83 of their base values.
	    /// </summary>
	    protected virtual void Execute()
        {
            Move();
            Render();
            Logic();
            var go = Me.GoCloth;
            if (go != null && Me._footShadowGameObject != null)
            {
                UnityEngine.Vector3  clothPos = go.transform.localPosition;
                Me._footShadowGameObject.transform.localScale = new UnityEngine.Vector3(Me._footShadowScaleX / (1 + clothPos.y * 0.4f), Me._footShadowScaleY / (1 + clothPos.y * 0.4f), 1);
                UnityEngine.Color newColor = Me._footShadowSpriteRender.color;
                newColor.a = 1 / (1 + clothPos.y * 0.4f);
                Me._footShadowSpriteRender.color = newColor;
            }
        }

		protected virtual void Move()
		{
		}

        protected virtual void Render()
        {
            if (Me.GoCloth == null)
                return;

        }

        protected virtual void Logic()
        {

        }

        /// <summary>
        /// Maps a buff ID to its live effect object. Entries are added only in LoadBuffEffect,
        /// after the asynchronous load finishes.
        /// </summary>
        private Dictionary<uint, UnityEngine.GameObject> buffEffDic = new Dictionary<uint, UnityEngine.GameObject>();
        /// <summary>
        /// 设置角色buffer特效
        /// </summary>
        /// <param name="buffID">buffer ID</param>
        /// <param name="state">添加或者清除</param>
        /// <param name="clear">当state为false时，用来决定是否真正清除buffer，false即为隐藏buffer</param>
        public SysBuffVo SetBuffEffect(uint buffID, bool state, bool clear = true)
        {
            // Buffs whose config has no effect (effect == 0) return straight away and never touch
            // the dictionary.
            SysBuffVo vo = BaseDataMgr.instance.GetSysBuffVo(buffID, 1);
            if (vo.effect == 0)
            {
                return vo;
            }
            if (state)
            {
                // An effect that is already loaded is only shown again, unless the role is hidden
                // or marked NoBeFind.
                if (buffEffDic.ContainsKey(buffID))
                {
                    BaseRoleVo rvo = Me.GetMeVoByType<BaseRoleVo>();
                     bool isHide = rvo != null && (rvo.isHide() || Me.NoBeFind);
                     buffEffDic[buffID].SetActive(!isHide);
                   
                }
                else
                {
                    UnityEngine.GameObject target = Me.GoCloth;
                    ActionDisplay display = GetMeByType<ActionDisplay>();
                    UnityEngine.BoxCollider collider = display.BoxCollider;
                    float yOffset;
                    // eff_position picks the height from the body's box collider, scaled by the
                    // cloth's y scale. With center.y = 1, size.y = 2 and scale 1: position 3 gives
                    // the bottom plus 0.1 (0.1), position 2 gives the center (1), and any other
                    // value gives the top plus 0.1 (2.1).
                    int position = vo.eff_position;
                    if (position == 3)
                        yOffset = (collider.center.y - collider.size.y / 2) * display.GoCloth.transform.localScale.y + 0.1f;
                    else if (position == 2)
                        yOffset = collider.center.y * display.GoCloth.transform.localScale.y;
                    else
                        yOffset = (collider.center.y + collider.size.y / 2) * display.GoCloth.transform.localScale.y + 0.1f;

                    UnityEngine.Vector3 offset = new UnityEngine.Vector3(0, yOffset, 0);
                    // The effect is stored only when the load callback runs. A second call before
                    // that finishes will request another load, and LoadBuffEffect then replaces
                    // the earlier entry.
                    EffectMgr.Instance.CreateMainFollowEffect(vo.effect.ToString(), target, offset,
                        false, null, (effectObject) =>
                        {
                            LoadBuffEffect(effectObject, buffID);
                        }, true, false, !vo.can_turn);
                }
            }
            else
            {
                if (buffEffDic.ContainsKey(buffID))
                {
                    // Passing clear as false only hides the effect and keeps its entry, so a later
                    // call with state true can show it again without reloading.
                    if (clear)
                    {
                        if (buffEffDic[buffID] != null)
                        {
                            buffEffDic[buffID].GetComponent<EffectControler>().Clear(true);
                        }
                        buffEffDic.Remove(buffID);
                    }
                    else
                    {
                        buffEffDic[buffID].SetActive(false);
                    }
                    
                }
            }
            return vo;
        }

       /// <summary>
       /// Load callback for SetBuffEffect. It first clears any effect already stored for this buff
       /// ID, so only the newest loaded object is kept.
       /// </summary>
       public  void LoadBuffEffect(UnityEngine.GameObject effectObject, uint buffID)
        {
            if (buffEffDic.ContainsKey(buffID))  //补丁 当快速添加清除特效时触发
            {
                if (buffEffDic[buffID] != null)
                {
                    EffectControler eff = buffEffDic[buffID].GetComponent<EffectControler>();
                    if (eff != null)
                        eff.Clear(true);
                }
                buffEffDic.Remove(buffID);
            }
            BaseRoleVo vo = Me.GetMeVoByType<BaseRoleVo>();
            bool isHide = vo != null && (vo.isHide() || Me.NoBeFind);
            // A load that finishes after Dispose, or after the buff has left the role's buff list,
            // is cleared at once instead of being stored.
            if (isDisposed || vo.GetBuffForBuffId(buffID) == null)
            {
                EffectControler eff = effectObject.GetComponent<EffectControler>();
                if (eff != null)
                {
                    eff.Clear(true);
                }
                return;
            }
            buffEffDic.Add(buffID, effectObject);
            // Loaded while the role is hidden, the effect is stored but starts inactive.
            if (isHide)
            {
                effectObject.SetActive(false);
            }
            
        }

        /// <summary>
        /// Requests an effect for every buff in the role's current buff list. Effects already
        /// loaded are just shown again, and buffs with no configured effect are skipped.
        /// </summary>
        public void ShowBuffEffect()
        {
            BaseRoleVo vo = Me.GetMeVoByType<BaseRoleVo>();
            if (vo == null)
            {
                return;
            }
            List<Com.Game.Module.Buff.BuffData> buffs = vo.Buffer;

            for (int i = 0; i < buffs.Count; i++)
            {
                SetBuffEffect(buffs[i].id, true);
            }
        }

        /// <summary>
        /// When Unity destroys the object before Dispose has run, disposal goes through the display
        /// object instead.
        /// </summary>
        void OnDestroy()
        {
            if (!isDisposed)
            {
                Me.Dispose();
            }
            
        }
        private bool isDisposed = false;

        /// <summary>
        /// isDisposed is set first so that buff effects still loading are discarded when their
        /// callbacks arrive. The HUD objects, the buff effects and the controller components are
        /// then destroyed. ActionEventController is only dropped, not destroyed.
        /// </summary>
        public virtual void Dispose()
        {
            isDisposed = true;
            if (_goName != null) Destroy(_goName);

            if (_goTitle != null) Destroy(_goTitle);

            if (GoNumber != null)
            {
                Destroy(GoNumber);
            }

            if (GoBossMsg != null)
            {
                Destroy(GoBossMsg);
            }

            if (GoGTH != null)
            {
                Destroy(GoGTH);
            }

            if (GoHealth != null)
            {
                Destroy(GoHealth);
            }

            if (_goHp != null) Destroy(_goHp);

            if (GoDeath != null) Destroy(GoDeath);

            if (GoLifeTime != null) Destroy(GoLifeTime);
            DisposeBuffEffect();
            if (AiController != null) Destroy(AiController);

            if (AttackController != null) Destroy(AttackController);

            if (BeAttackedController != null) Destroy(BeAttackedController);

            if (MoveController != null) Destroy(MoveController);

            if (SkillController != null) Destroy(SkillController);

            if (trumpSkillController != null) Destroy(trumpSkillController);

            if (_actionMgr != null) Destroy(_actionMgr);

            if (ActionEventController != null) { ActionEventController = null; }
            if (ContCutMgr != null)
                Destroy(ContCutMgr);
            if (DeathController != null)
                Destroy(DeathController);
            killer = null;
        }

        public void DisposeBuffEffect()
        {
            foreach (UnityEngine.GameObject effectObject in buffEffDic.Values)
            {
                if (effectObject != null)
                {
                    EffectControler eff = effectObject.GetComponent<EffectControler>();
                    if (eff != null)
                        eff.Clear(true);
                }
            }
            buffEffDic.Clear();
        }

        /// <summary>
        /// The local player's own role keeps its name and HP bar. For any other role, only those
        /// two HUD objects are destroyed.
        /// </summary>
        public void DisposeHudView()
        {
            if (Me.GetVo().Type == (int)AttributeType.eAtPlayerRole && MeVo.instance.Id == Me.GetVo().Id)
            {
                return;
            }
            if (_goName != null)
            {
                Destroy(_goName);
            }
            if (_goHp != null) Destroy(_goHp);
        }

        /// <summary>
        /// Monsters record the kill, lose all buffs, may roll a delayed area blast, and report
        /// their death to the map module. Players resolve body changes, pet deaths and the revive
        /// or copy-failure view. Both paths, apart from the early returns, finish by starting
        /// StartDeath.
        /// </summary>
        public void DoDeath()
        {
            if (this.Me.GetVo().Type == (int)AttributeType.eAtMonster)
            {
                // For this one model ID a UI sound is played, and any exception from playing it is
                // ignored.
                if (Me.GetVo().ModelID == "300002")
                {
                    try
                    {
                        SoundMgr.Instance.PlayUIAudio("3021", 0);
                    }
                    catch 
                    { 
                    }
                }
                // The death position is sent scaled by this factor and truncated to whole numbers.
                uint posX = (uint)(this.transform.position.x * 1.6070609f);
                uint posZ = (uint)(this.transform.position.z * 1.6070609f);

                List<PKeyValue64> trumpList=new List<PKeyValue64>();
                if (AppMap.Instance.me != null)
                {
                    // Walks the local player's pet list from the end and collects each pet's ID
                    // with its current HP; null entries are skipped. The list is sent along with
                    // the death notice.
                    int index=AppMap.Instance.me.PetList.Count;
                    while(--index>=0)
                    {
                        PetDisplay pd=AppMap.Instance.me.PetList[index];
                        if (pd != null)
                        {
                            PKeyValue64 kv = new PKeyValue64();
                            kv.key = (uint)pd.GetVo().Id;
                            kv.val = (pd.GetVo() as TrumpVo).CurHp;
                            trumpList.Add(kv);
                        }
                    }
                }
                MonsterVo mvo = this.Me.GetMeVoByType<MonsterVo>();
                CopyClearManager.Instance.addCopyClearData(CopyClearDataType.TYPE_KILL_MONSTER, mvo.monsterId);
                Singleton<BuffMode>.Instance.RemoveAllBuff(this.Me as ActionDisplay, Singleton<BuffMode>.Instance.BUFF_ALL, int.MaxValue);

                // The boom setting must split into exactly seven values: chance, effect ID, delay,
                // radius, damage, push distance and push time. Times and distances are stored in
                // thousandths, so a delay of 1500 gives 1.5 seconds.
                string[] strbs = com.game.utils.StringUtils.GetValueListFromString(mvo.MonsterVO.boom);
                if (strbs != null && strbs.Length == 7)
                {
                    int prob = int.Parse(strbs[0]);
                    // Random.Range with int bounds returns 0 to 9999, so a chance value of 2500
                    // succeeds for 2501 of the 10000 results.
                    int val = UnityEngine.Random.Range(0, 10000);
                    if (val <= prob)
                    {
                        UnityEngine.Vector3 sourcePositon = this.transform.position;
                        float duration = int.Parse(strbs[2]) / 1000.0f;
                        float range = int.Parse(strbs[3]) / 1000.0f;
                        int blood = int.Parse(strbs[4]);
                        float runawayRange = int.Parse(strbs[5]) / 1000.0f;
                        float runawayrTime = int.Parse(strbs[6]) / 1000.0f;
                        EffectMgr.Instance.CreateMainEffect(strbs[1], sourcePositon, true, null,
                            true, 0, 0, (effectObject) =>
                            {
                                if (effectObject != null)
                                {
                                    EffectControler eff = effectObject.GetComponent<EffectControler>();
                                    if (eff != null)
                                    {
                                        eff.Effect.SkillController = AppMap.Instance.me.Controller.SkillController;
                                    }
                                }
                            }, false, true);

                        // When the delay ends, the blast is measured against the position saved at
                        // death, so it still hits even though the monster object may have been
                        // removed by then.
                        vp_Timer.In(duration, () =>
                        {
                            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                            {
                                UnityEngine.Vector3 mePos = AppMap.Instance.me.Controller.transform.position;
                                UnityEngine.Vector3 offset_pos = mePos - sourcePositon;
                                if (offset_pos.magnitude <= range)
                                {
                                    // HP is an unsigned value, so the damage is clamped to stop at
                                    // zero rather than wrap around.
                                    if (MeVo.instance.CurHp >= (ulong)blood)
                                    {
                                        MeVo.instance.CurHp -= (ulong)blood;
                                    }
                                    else
                                    {
                                        MeVo.instance.CurHp = 0;
                                    }
                                    if (MapParser.Instance.NeedSyn)
                                    {
                                        Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, (uint)blood);
                                    }
                                    
                                    // Zero HP queues a death action for the local player.
                                    // Otherwise the damage number, a hit effect and the being-hit
                                    // display are shown.
                                    if (MeVo.instance.CurHp == 0)
                                    {
                                        com.game.module.fight.vo.ActionVo ac = new com.game.module.fight.vo.ActionVo();
                                        ac.ActionType = "death";
                                        AppMap.Instance.me.Controller.AttackController.AddAttackList(ac);
                                    }
                                    else
                                    {
                                        AppMap.Instance.me.Controller.AiController.AddHudView(false,false, false, blood, MeVo.instance.CurHp, UnityEngine.Color.yellow);
                                        
                                        com.game.module.effect.Effect effect = new com.game.module.effect.Effect()
                                        {
                                            URL = "Effect/Skill/401141.assetbundle",
                                            Offset = new UnityEngine.Vector3(0.0f, 0.55f, 0.0f),
                                            Target = AppMap.Instance.me.GoBase,
                                            Zoom = 1.0f,
                                            EulerAngles = UnityEngine.Vector3.zero,
                                            NeedCache = true
                                        };
                                        EffectMgr.Instance.CreateSkillEffect(effect);
                                        AppMap.Instance.me.StartShowModelBeAttackedEffect();
                                    }
                                    
                                    // Pushes the player directly away from the blast point over
                                    // the configured time. If the player stands exactly on that
                                    // point, the normalized offset is zero and the player is not
                                    // moved.
                                    if (runawayRange > 0)
                                    {
                                        PlayerBeAttackedController beatcon = AppMap.Instance.me.Controller.BeAttackedController as PlayerBeAttackedController;
                                        if (beatcon != null)
                                        {
                                            UnityEngine.Vector3 movepos = mePos + offset_pos.normalized * runawayRange;
                                            beatcon.MoveTo(runawayrTime, movepos);
                                        }
                                    }
                                }
                            }
                        }, null);
                    }
                }
                // A timed monster that still has HP reports a plain death notice, and its HP is
                // then set to zero.
                if (mvo.MonsterVO.expire > 0 && mvo.CurHp > 0) //限时怪物死亡
                {
                    
                    Singleton<MapMode>.Instance.MonsterDeath((uint)Me.GetVo().Id, (int)MsgID.MsgIDNoticeEntityDie, posX,
                        posZ, ((MonsterAiController)this.AiController).GetDropItems(), trumpList);
                    mvo.CurHp = 0;
                }
                else
                {
                    // Experience monsters that still have HP also drop their HP bar and fade out,
                    // then return early, so StartDeath is never started for them.
                    if (mvo.MonsterVO.type == MonsterType.eMonsterExp && mvo.CurHp > 0)
                    {
                        ACTControler.SetCullingType(UnityEngine.AnimationCullingType.AlwaysAnimate);
                        Singleton<MapMode>.Instance.MonsterDeath((uint)Me.GetVo().Id, (int)MsgID.MsgIDNoticeEntityDie, posX,
                            posZ, ((MonsterAiController)this.AiController).GetDropItems(), trumpList);
                        GetMeByType<MonsterDisplay>().HpViewDispose();
                        mvo.CurHp = 0;
                        DoFadeOut();
                        return;
                    }
                    else
                    {
                        // Every other monster death is reported with the death-finish message.
                        Singleton<MapMode>.Instance.MonsterDeath((uint)Me.GetVo().Id, (int)MsgID.MsgIDNoticeEntityDieFinish, posX,
                            posZ, ((MonsterAiController)this.AiController).GetDropItems(), trumpList);
                    }
                }
               
            }
            else if (this.Me.GetVo().Type == (int)AttributeType.eAtPlayerRole)
            {
                PlayerDisplay pd = Me as PlayerDisplay;

                // A body-changed player whose change pet still exists hands death over to that
                // pet's trump skill controller. A changed body with a target type instead reverts
                // the player's form. Both branches return before buff removal and StartDeath.
                if (this.Me.GetVo().ChangedBody && pd.ChangeBodyPet != null)
                {
                    pd.ChangeBodyPet.Controller.trumpSkillController.DoMyChangeBody();
                    return;
                }
                else if (this.Me.GetVo().ChangedBody && Me.GetVo().ChangedTargetType != 0)
                {
                    DisplayCreater.SetMeVoNoChange(Me.GetMeVoByType<PlayerVo>());
                    AppMap.Instance.me.ChangeBody(Me.GetMeVoByType<PlayerVo>(), false);
                    return;
                }
                else
                {
                       
                        // Pets die along with their owner, except on king-war finals maps, where
                        // they are left in place.
                        if (!(MapParser.Instance.MapVo.type == (int)MapType.KING_WAR && (MapParser.Instance.MapVo.subtype == (int)MapSubType.KINGWAR_FINALS_LOW || MapParser.Instance.MapVo.subtype == (int)MapSubType.KINGWAR_FINALS_HIGH)))
                        {
                          foreach (PetDisplay pet in (Me as PlayerDisplay).PetList)
                          {
                            Singleton<MapControl>.Instance.DoPetDeath(pet);
                          }
                        }
                    
                  
                }

                Singleton<BuffMode>.Instance.RemoveAllBuff(this.Me as PlayerDisplay, Singleton<BuffMode>.Instance.BUFF_ALL, int.MaxValue);
                EffectMgr.Instance.Clear(SkillController);
                PlayerVo vo = Me.GetMeVoByType<PlayerVo>();
                // Clears the player's state flags after all buffs are removed.
                vo.StateFlag = 0;
                // The local player felled on a map that lets him revive is offered it (ReviveView).
                if (Me == AppMap.Instance.me && MapParser.Instance.MapVo.can_revive != 0)
                {
                    Singleton<com.game.Public.Revive.ReviveView>.Instance.OpenView();
                }
                // In a copy that gives no revive, the copy is lost.
                else if (Me == AppMap.Instance.me && Com.Game.Module.Copy.CopyMode.isCopyMap(MapParser.Instance.MapVo))
                {
                    Singleton<Com.Game.Module.Copy.CopyControl>.Instance.OpenCopyFailView((int)Com.Game.Module.Copy.CopyFailReason.DEATH, 0);
                }
            }


            // Runs for every monster and player death that did not return early above.
            StartCoroutine(StartDeath());
        }

        /// <summary>
        /// Fades the whole base object to zero alpha over 1.2 seconds. The monster is removed 0.1
        /// seconds after the fade ends, looked up by its ID as an invariant-culture string.
        /// </summary>
        public void DoFadeOut()
        {
            iTween.FadeTo(Me.GoBase, 0, 1.2f);

            vp_Timer.In(1.3f, ()=>{ Singleton<MonsterMgr>.Instance.RemoveMonster(Me.GetVo().Id.ToString(System.Globalization.CultureInfo.InvariantCulture));});
        }
        
        /// <summary>
        /// Continues the death float with a small hop. The object drifts backward at half of param
        /// per second, rises at 3 units per second and slows at 20 per second squared, so it peaks
        /// after 0.15 s and lands at about 0.3 s. The die animation's length caps the loop.
        /// </summary>
        IEnumerator DeathFloatEnd(float param)
        {
            if (Me == null || Me.GoCloth == null)
            {
                yield break;
            }

            var posCloth = Me.GoCloth.transform.localPosition;

            if (ACTControler != null && Me.GoCloth != null && Me.GoBase != null)
            {
                posCloth.y = 0;
                Me.GoCloth.transform.localPosition = posCloth;
                ACTControler.SetImmediately("die");
                var hurtDownTime = ACTControler.CurrAnimationLength();
                float currentTime = UnityEngine.Time.time;
                var _ySpeed = 3.0f;
                var _aSpeed = 20.0f;

                // The loop also stops if the base object is destroyed mid-fall.
                while (UnityEngine.Time.time - currentTime < hurtDownTime && Me.GoBase != null)
                {
                    var tf = Me.GoBase.transform;
                    var position = tf.localPosition;
                    position -= tf.forward * param * 0.5f * UnityEngine.Time.deltaTime;
                    position += tf.up * UnityEngine.Time.deltaTime * _ySpeed;
                    _ySpeed -= _aSpeed * UnityEngine.Time.deltaTime;

                    // Setting currentTime to 0 makes the elapsed time huge, so landing ends the
                    // loop at the next check.
                    if (position.y < 0)
                    {
                        currentTime = 0;
                        position.y = 0;
                    }

                    tf.localPosition = position;

                    yield return 0;
                }

                // Snaps the base back to the ground in case the animation time ran out in mid-air.
                if (Me.GoBase != null)
                {
                    var posGoBase = Me.GoBase.transform.localPosition;
                    posGoBase.y = 0;
                    Me.GoBase.transform.localPosition = posGoBase;
                }
            }

            // Ends the stiff state and hides the foot shadow, the same as the non-floating death
            // path.
            if (Me.GoCloth != null && ACTControler != null)
            {
                ACTControler.SetState(ActionDisplay.STATE_STIFF_END);
                Me.ShowFootShadow(false);
                yield return 0;
            }
        }

        /// <summary>
        /// Clears this character's skill effects and snaps the animation to idle before choosing
        /// how to die.
        /// </summary>
        IEnumerator StartDeath()
        {
            int state = ACTControler.State;
            EffectMgr.Instance.Clear(SkillController);
            ACTControler.SetImmediately("idel");
            if (Me.GetVo().Type == (int)AttributeType.eAtMonster)
            {
                ACTControler.SetCullingType(UnityEngine.AnimationCullingType.AlwaysAnimate);
                MonsterVo monsterVo = Me.GetMeVoByType<MonsterVo>();
                // Monsters with death_type 1 are knocked flying. The coroutine waits for
                // MoveController.DeathFloating, whose callback passes a value on to DeathFloatEnd.
                // Other monsters and players just end the stiff state and hide the foot shadow.
                if (monsterVo.MonsterVO.death_type == 1)
                {
                    ACTControler.SetHurtFlyImmediately();
                    yield return StartCoroutine(MoveController.DeathFloating(delegate(float param)
                    {
                        StartCoroutine(DeathFloatEnd(param));
                    }));
                }
                else
                {
                    ACTControler.SetState(ActionDisplay.STATE_STIFF_END);
                    Me.ShowFootShadow(false);
                }
            }
            else
            {
                ACTControler.SetState(ActionDisplay.STATE_STIFF_END);
                Me.ShowFootShadow(false);
            }
        }
	}
}
