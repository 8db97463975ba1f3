/*
 * Runs one map trap as a Unity component. Start parses the trap's type, subtype, timing and
 * comma-separated data string into fields, and Update then runs a per-frame state machine for that
 * type. Callers supply the effect object through SetEffectGameObject and the trap's map-unit
 * controller through SetCenterController; that controller's position is the centre of every range
 * test, which compares world distance times 1000 with the configured range. Once its delay has
 * passed, a trap damages, drains, slows, buffs, rewards or hands off to collection logic while the
 * player is in range. Thing traps wait for ReduceAttackCount to reach zero, act once and Remove
 * themselves, while lock traps cycle or remove themselves when their effect's action time ends.
 */
using UnityEngine;
using com.game;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.character;
using Com.Game.Module.Buff;
using com.game.module.effect;
using com.u3d.bases.display;
using com.game.sound;
using com.game.module.fight.vo;
using com.game.Public.Hud;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.Task;
using Com.Game.Module.Copy;
using com.game.module.ResourceFight;
using com.game.module.copy;

namespace com.u3d.bases.controller
{
    public class TrapController : MonoBehaviour
    {
        /// <summary>
        /// Multiplier from world x/z to A* tile indices; the (int) casts in setTileBlock then
        /// truncate toward zero, so x = 3.0 gives 3 × 1.607… ≈ 4.82, tile 4.
        /// </summary>
        private const float GRID_SCALE = 1.6070609f;

        /// <summary>
        /// Must be assigned before Start runs, which reads its SysTrapVo without a null check.
        /// </summary>
        public TrapVo trapVo;
        private EffectControler _effectControler;
        private BaseControler _centerController;
        private float _startTime;
        private bool _loop;
        private TrapVo.TrapVoIdType _type;
        private int _subType;
        /// <summary>
        /// Seconds to wait after _startTime before the trap is displayed; a finished lock cycle
        /// replaces it with _interval.
        /// </summary>
        private float _delay;
        private float _interval;
        private float _range;
        private bool _isDisplay;
        private float _displayTime;
        /// <summary>
        /// Set while the player stands inside a solid subtype 3 trap and cleared when they leave
        /// range; CheckAndReduceSpeed changes speed only while it is true.
        /// </summary>
        private bool _isInJianSuArea;

        /// <summary>
        /// Time of the last hit; it starts at 0, so the first hit lands as soon as the other timing
        /// conditions allow.
        /// </summary>
        private float _attackTime;
        private float _attackInterval;
        /// <summary>
        /// Meaning depends on type and subtype: an HP or MP amount, a reward amount, a buff id, or
        /// for slow traps the speed mode 1 to 4 read by CheckAndReduceSpeed.
        /// </summary>
        private float _attackValue;
        /// <summary>
        /// Throttles buff and collection range checks to one every 0.5 seconds.
        /// </summary>
        private float _lastCheckCollide;

        private float _attackDelay;
        /// <summary>
        /// Remaining count a thing trap waits on; it acts only after ReduceAttackCount has taken
        /// this to 0.
        /// </summary>
        private int _attackCount;
        /// <summary>
        /// Thing-trap extras: a drop id, or an effect id with damage in _arg3, or range type and
        /// range for tile blocking, depending on subtype.
        /// </summary>
        private int _arg2;
        private int _arg3;

        /// <summary>
        /// Set at the start of Remove so Update stops acting while a die animation plays.
        /// </summary>
        private bool isRemoved = false;
        /// <summary>
        /// Optional fourth data field of lock traps; 1 switches HP damage to a percentage, and
        /// subtype 5 uses it as the buff level.
        /// </summary>
        private int _level = 0;
        private bool _isPercent;

        /// <summary>
        /// Only clears the effect; the trap's map unit is taken away by Remove.
        /// </summary>
        public void Dispose()
        {
            if (_effectControler != null)
            {
                _effectControler.Clear(true);
            }
        }

        /// <summary>
        /// Caches the effect's EffectControler and makes it loop; until this is called, Update
        /// returns early for solid, lock, buff and candy traps, which are not in its exemption
        /// list.
        /// </summary>
        public void SetEffectGameObject(GameObject effect)
        {
            _effectControler = effect.GetComponent<EffectControler>();
            _effectControler.SetLoop(true);
        }

        /// <summary>
        /// Its transform is the centre of every range test, and its display is moved, removed and
        /// used as the buff source; it is used without null checks.
        /// </summary>
        public void SetCenterController(BaseControler value)
        {
            _centerController = value;
        }

        private void Start()
        {
            SysTrapVo sysTrapVo = trapVo.SysTrapVo;
            _startTime = Time.time;
            _type = (TrapVo.TrapVoIdType)sysTrapVo.type;
            _subType = sysTrapVo.subType;
            // The configured delay is in milliseconds and is converted to seconds before the
            // trapVo delay is added unchanged, so 1500 and 0.5 give 2 seconds.
            _delay = sysTrapVo.delay / 1000.0f + trapVo.delay;
            _interval = sysTrapVo.interval / 1000.0f;
            // Range keeps the config unit; tests compare it with world distance times 1000, so
            // 2000 means 2 world units.
            _range = sysTrapVo.range;
            _loop = sysTrapVo.recycle;
            string sysData = sysTrapVo.data;
            string[] dataList = null;
            _isPercent = false;
            // Data layouts: solid is value,intervalMs; lock is delayMs,value,intervalMs with an
            // optional level; thing is count with optional arg2 and arg3. A missing required field
            // throws on the index, a bad number throws from Int32.Parse.
            switch (_type)
            {
                case TrapVo.TrapVoIdType.TYPE_SOLID:
                    dataList = StringUtils.GetValueListFromString(sysData, ',');
                    _attackValue = System.Int32.Parse(dataList[0]);
                    _attackInterval = System.Int32.Parse(dataList[1]) / 1000.0f;
                    break;
                case TrapVo.TrapVoIdType.TYPE_LOCK:
                    dataList = StringUtils.GetValueListFromString(sysData, ',');
                    _attackDelay = System.Int32.Parse(dataList[0]) / 1000.0f;
                    _attackValue = System.Int32.Parse(dataList[1]);
                    _attackInterval = System.Int32.Parse(dataList[2]) / 1000.0f;
                    if (dataList.Length > 3)
                    {
                        this._level = System.Int32.Parse(dataList[3]);
                        _isPercent = this._level == 1;
                    }
                    break;
                case TrapVo.TrapVoIdType.TYPE_THING:
                    dataList = StringUtils.GetValueListFromString(sysData, ',');
                    _attackCount = System.Int32.Parse(dataList[0]);
                    if (dataList.Length > 1)
                    {
                        _arg2 = System.Int32.Parse(dataList[1]);
                    }
                    if (dataList.Length > 2)
                    {
                        _arg3 = System.Int32.Parse(dataList[2]);
                    }
                    break;
            }
            
            // A lock trap of subtype 1 is moved onto the player so it strikes where they stand;
            // Update repeats this each time the trap is displayed again.
            if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1)
			{
				if(AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
				{
	                Vector3 pos = AppMap.Instance.me.Controller.transform.position;
	                _centerController.Me.Pos(pos.x, pos.y, pos.z);
				}
            }
            
            // Blocks tiles at spawn; Update frees the same tiles with the same arguments when the
            // thing trap is used up.
            if (_type == TrapVo.TrapVoIdType.TYPE_THING && _subType == 3)
            {
                this.setTileBlock(true, this._arg2, this._arg3);
            }

            if (sysTrapVo.show_name)
            {
                // Traps that show a name are drawn at 0.3 alpha when the map marks their spot as
                // half-transparent.
                if (MapParser.Instance.isHalf_Transparent(this.transform.position.x, this.transform.position.z))
                {
                    ModelEffectManager.ChangeAlpha(this.gameObject, 0.3f, false);
                }
            }
        }

        /// <summary>
        /// Spends one count and returns true while any remain, and returns false at 0; Update
        /// watches the count itself, not this result.
        /// </summary>
        public bool ReduceAttackCount()
        {
            if (this._attackCount > 0)
            {
                this._attackCount--;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies a solid subtype 3 trap's slow or haste to the player's MoveSpeedRadio and
        /// returns true while the player is inside; otherwise it returns false, and this method
        /// never restores the ratio.
        /// </summary>
        public bool CheckAndReduceSpeed()
        {
            if (this._isInJianSuArea)
            {
                ActionControler actionControler = AppMap.Instance.me.Controller as ActionControler;
                if (this._attackValue == 1)
                {
                    // Mode 1 takes a flat amount off the speed; _attackInterval*1000 recovers the
                    // raw second data field, so speed 300 and amount 60 give (300-60)/300 = 0.8.
                    actionControler.MoveSpeedRadio = (actionControler.MoveSpeed - (this._attackInterval * 1000)) / actionControler.MoveSpeed;
                }
                else if (this._attackValue == 2)
                {
                    // Mode 2 reduces by ten-thousandths: 2000 gives 1 - 0.2 = 0.8.
                    actionControler.MoveSpeedRadio = 1 - (this._attackInterval * 1000) / 10000;
                }
                else if (this._attackValue == 3)
                {
                    // Mode 3 adds a flat amount: speed 300 and amount 60 give 1.2.
                    actionControler.MoveSpeedRadio = (actionControler.MoveSpeed + (this._attackInterval * 1000)) / actionControler.MoveSpeed;
                }
                else if (this._attackValue == 4)
                {
                    // Mode 4 adds ten-thousandths: 2000 gives 1.2.
                    actionControler.MoveSpeedRadio = 1 + (this._attackInterval * 1000) / 10000;
                }
                // Any other mode still returns true and leaves the ratio unchanged.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the trap's own tile unwalkable when value is true, or walkable when it is false.
        /// With a non-zero range it does the same to more tiles: rangeType 2 covers a (2r+1)²
        /// square, 3 a row along x and 4 a column along z. rangeType 1, any other value or a range
        /// of 0 touches only the centre tile. For example, range 2 with type 2 covers 25 tiles.
        /// </summary>
        private void setTileBlock(bool value, int rangeType, int range)
        {
            Vector3 pos = this.gameObject.transform.position;

            AutoRoad.intance.GetAstar().setTileWalkable(
                (int)(pos.x * GRID_SCALE),
                (int)(pos.z * GRID_SCALE),
                !value);

            if (range != 0)
            {
                if (rangeType == 1)
                {
                    return;
                }
                else if (rangeType == 2)
                {
                    for (int x = -range; x <= range; x++)
                    {
                        for (int y = -range; y <= range; y++)
                        {
                            AutoRoad.intance.GetAstar().setTileWalkable(
                                (int)(pos.x * GRID_SCALE) + x, 
                                (int)(pos.z * GRID_SCALE) + y,
                                !value);
                        }
                    }

                }
                else if (rangeType == 3)
                {
                    for (int x = -range; x <= range; x++)
                    {
                        AutoRoad.intance.GetAstar().setTileWalkable(
                                (int)(pos.x * GRID_SCALE) + x,
                                (int)(pos.z * GRID_SCALE),
                                !value);
                    }
                }
                else if (rangeType == 4)
                {
                    for (int y = -range; y <= range; y++)
                    {
                        AutoRoad.intance.GetAstar().setTileWalkable(
                                (int)(pos.x * GRID_SCALE),
                                (int)(pos.z * GRID_SCALE) + y,
                                !value);
                    }
                }
            }
        }

        private void Update()
        {
            // Nothing happens once the copy is over or the trap is being removed.
            if (CopyClearManager.Instance.HasOvered || isRemoved) return;
            MeDisplay me = AppMap.Instance.me;
            // Skips the frame during story movement, when an effect-driven type has no effect
            // controller, or when the player is missing or cannot be attacked; timers use
            // Time.time, so skipped frames still count toward every delay.
            if (MapMode.InStoryMove || 
                (_effectControler == null 
                    && _type != TrapVo.TrapVoIdType.TYPE_THING
                    && _type != TrapVo.TrapVoIdType.TYPE_COLLECTION
                    && _type != TrapVo.TrapVoIdType.TYPE_SKYDROPITEM
                    && _type != TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT
                    && _type != TrapVo.TrapVoIdType.TYPE_CRYSTA
                    && _type != TrapVo.TrapVoIdType.TYPE_MTASK
                    && _type != TrapVo.TrapVoIdType.TYPE_GUILDWAR
                    && _type != TrapVo.TrapVoIdType.TYPE_STARWAR)
                || (me == null || me.Controller == null || me.GetVo().isNoBeAttack()))
            {
                return;
            }
            
            // Once the delay has elapsed the trap is displayed, and _displayTime starts the lock
            // trap's action-time and attack-delay clocks.
            if (_isDisplay == false && Time.time - _startTime > _delay)
            {
                this._isDisplay = true;
                _displayTime = Time.time;
                if (_type == TrapVo.TrapVoIdType.TYPE_LOCK && _subType == 1 && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
                {
                    Vector3 pos = AppMap.Instance.me.Controller.transform.position;
                    _centerController.Me.Pos(pos.x, pos.y, pos.z);
                }
                if (_effectControler != null)
                {
                    _effectControler.Show();
                }
            }

            // Until the trap is displayed, its effect object is kept inactive and no type acts.
            if (!_isDisplay)
            {
                if (_effectControler != null)
                {
                    _effectControler.gameObject.SetActive(false);
                }
                return;
            }

            if (_type == TrapVo.TrapVoIdType.TYPE_SOLID)
            {
                // Solid traps act once per _attackInterval, except subtype 3, which checks range
                // every frame so the slow flag follows the player closely.
                if (Time.time - _attackTime > _attackInterval || _subType == 3)
                {
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    // Leaving range clears the slow flag and keeps _attackTime, so the next frame
                    // checks again.
                    if (dist * 1000 > _range)
                    {
                        this._isInJianSuArea = false;
                        return;
                    }
                    _attackTime = Time.time;

                    // Subtype 1 deals flat HP damage, clamped at 0 because HP is unsigned.
                    // Reaching 0 queues a death action; otherwise it shows the damage number and a
                    // hit effect.
                    if (_subType == 1 && MeVo.instance.CurHp > 0)
                    {
                        if (MeVo.instance.CurHp >= _attackValue)
                        {
                            MeVo.instance.CurHp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurHp = 0;
                        }

                        if (MeVo.instance.CurHp == 0)
                        {
                            ActionVo actionVo = new ActionVo();
                            actionVo.ActionType = "death";
                            me.Controller.AttackController.AddAttackList(actionVo, true);
                        }
                        else
                        {
                            me.Controller.AiController.AddHudView(false, false, false, (long)_attackValue, MeVo.instance.CurHp, Color.yellow, false,false);
                            Effect effect = new Effect();
                            effect.URL = string.Format("Effect/Skill/401141.assetbundle");
                            effect.Offset = new Vector3(0, 0.55f, 0);
                            effect.Target = me.GoBase;
                            effect.Zoom = 1.0f;
                            effect.EulerAngles = Vector3.zero;
                            effect.NeedCache = true;
                            EffectMgr.Instance.CreateSkillEffect(effect);
                            me.StartShowModelBeAttackedEffect();
                        }
                        // When the map needs syncing, the HP loss is also reported through
                        // BuffUpdateHpMp.
                        if (MapParser.Instance.NeedSyn)
                        {
                            BuffControl.Instance.BuffUpdateHpMp(2, 0, 2, (uint)_attackValue);
                        } 
                    }
                    else if (_subType == 2)
                    {
                        // Subtype 2 drains MP with the same clamp and then raises an HP/MP data
                        // update.
                        if (MeVo.instance.CurMp >= _attackValue)
                        {
                            MeVo.instance.CurMp -= (uint)_attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurMp = 0;
                        }
                        MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
                    }
                    else if (_subType == 3)
                    {
                        // Subtype 3 does no damage; it only marks the player as inside the slow
                        // area for CheckAndReduceSpeed.
                        this._isInJianSuArea = true;
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_LOCK)
            {
                float displayTime = _effectControler.getActionTime();
                // A lock trap stays displayed for the effect's action time. When a positive action
                // time has passed, the effect is reset and the cycle restarts with _interval as
                // the new delay, or the trap is removed if it does not recycle.
                if (_effectControler != null && displayTime > 0 && Time.time - _displayTime > displayTime)
                {
                    if (_effectControler != null)
                    {
                        _effectControler.Reset(true);
                    }
                    _startTime = Time.time;
                    _delay = _interval;
                    this._isDisplay = false;
                    if (!_loop)
                    {
                        this.Remove();
                    }
                    return;
                }

                // Hits start _attackDelay seconds after display and repeat every _attackInterval
                // while the player is in range.
                if (Time.time - _displayTime > _attackDelay && Time.time - _attackTime > _attackInterval)
                {
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);

                    if (dist * 1000 > _range)
                    {
                        return;
                    }
                    _attackTime = Time.time;

                    if (_subType == 1 || _subType == 2)
                    {
                        float attackValue = _attackValue;
                        if (_isPercent)
                        {
                            // Percent mode reads the value as ten-thousandths of max HP: 500 with
                            // Hp 20000 gives 1000 damage.
                            attackValue = _attackValue * MeVo.instance.Hp / 10000f;
                        }
                        if (MeVo.instance.CurHp >= attackValue)
                        {
                            MeVo.instance.CurHp -= (uint)attackValue;
                        }
                        else
                        {
                            MeVo.instance.CurHp = 0;
                        }

                        if (MeVo.instance.CurHp == 0)
                        {
                            ActionVo actionVo = new ActionVo();
                            actionVo.ActionType = "death";
                            me.Controller.AttackController.AddAttackList(actionVo, true);
                        }
                        else
                        {
                            me.Controller.AiController.AddHudView(false, false, false, (long)attackValue, MeVo.instance.CurHp, Color.yellow, false, false);
                            Effect effect = new Effect();
                            effect.URL = string.Format("Effect/Skill/401141.assetbundle");
                            effect.Offset = new Vector3(0, 0.55f, 0);
                            effect.Target = me.GoBase;
                            effect.Zoom = 1.0f;
                            effect.EulerAngles = Vector3.zero;
                            effect.NeedCache = true;
                            EffectMgr.Instance.CreateSkillEffect(effect);
                            me.StartShowModelBeAttackedEffect();
                        }
                        if (MapParser.Instance.NeedSyn)
                        {
                            BuffControl.Instance.BuffUpdateHpMp(2, 0, 2, (uint)attackValue);
                        }
                    }
                    else if (_subType == 3)
                    {
                        // Subtype 3 rewards instead of harming. It shows the amount as floating
                        // text above the player's collider, adds that many of item 900002 to the
                        // battle view and notifies the copy mode.
                        MeDisplay meDisplay = AppMap.Instance.me;
                        BaseControler baseControler = meDisplay.Controller;

                        Vector3 headInfoPos = baseControler.transform.position;
                        headInfoPos.y += baseControler.GetMeByType<ActionDisplay>().BoxCollider.size.y;
                        // HUD
                        HeadInfoItemManager.Instance.ShowHeadInfo(
                            LanguageManager.GetWord("TrapController_100") + this._attackValue, ColorConst.FIGHT_JINGBI,
                            headInfoPos, 4, HeadInfoItemType.TypePetTalentHp, 1.4f, 36);
                        BattleView.Instance.AddItemNum(900002, (uint)_attackValue);
                        CopyMode.Instance.NotifyGetGoldItem((uint)_attackValue, 0);
                    }
                    else if (_subType == 5)
                    {
                        // Subtype 5 gives the player the buff with id _attackValue at level
                        // _level, with the trap's display as the source, once per interval while
                        // in range.
                        SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)_attackValue, (uint)this._level);
                        BuffMode.Instance.AddBuff(buffVo, AppMap.Instance.me, true, _centerController.Me, 0);
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_THING)
            {
                // Thing traps stay idle until calls to ReduceAttackCount bring the count to 0, or
                // act at once if the data gave 0. They then act a single time with no range check.
                if (_attackCount > 0)
                {
                    return;
                }

                // Subtype 1 plays a sound and creates a drop at the trap only when _arg2 is
                // non-zero.
                if (_subType == 1)
                {
                    SoundMgr.Instance.PlayUIAudio("3020");
                    if (_arg2 != 0)
                    {
                        MapControl.Instance.CreateDrop((uint)_arg2, this.gameObject.transform.position.x, this.gameObject.transform.position.z);
                    }
                }
                else if (_subType == 2)
                {
                    // Subtype 2 plays effect _arg2 at the trap and deals _arg3 damage to the
                    // player, with the same clamp, death and hit handling as the other HP damage.
                    SoundMgr.Instance.PlayUIAudio("3022");
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetSkillEffectUrl(_arg2.ToString());
                    effect.AutoDestroy = true;
                    effect.BasePosition = this.transform.position;
                    EffectMgr.Instance.CreateSkillEffect(effect);
                    if (MeVo.instance.CurHp >= (ulong)_arg3)
                    {
                        MeVo.instance.CurHp = MeVo.instance.CurHp - (ulong)_arg3;
                    }
                    else
                    {
                        MeVo.instance.CurHp = 0;
                    }

                    if (MeVo.instance.CurHp == 0)
                    {
                        ActionVo actionVo = new ActionVo();
                        actionVo.ActionType = "death";
                        me.Controller.AttackController.AddAttackList(actionVo, true);
                    }
                    else
                    {
                        me.Controller.AiController.AddHudView(false, false, false, _arg3, MeVo.instance.CurHp, Color.yellow, false, false);
                        Effect ef = new Effect();
                        ef.URL = string.Format("Effect/Skill/401141.assetbundle");
                        ef.Offset = new Vector3(0, 0.55f, 0);
                        ef.Target = me.GoBase;
                        ef.Zoom = 1.0f;
                        ef.EulerAngles = Vector3.zero;
                        ef.NeedCache = true;
                        EffectMgr.Instance.CreateSkillEffect(ef);
                        me.StartShowModelBeAttackedEffect();
                    }
                    if (MapParser.Instance.NeedSyn)
                    {
                        BuffControl.Instance.BuffUpdateHpMp(2, 0, 2, (uint)_arg3);
                    }
                }
                else if (_subType == 3)
                {
                    // Subtype 3 frees the tiles that Start blocked.
                    this.setTileBlock(false, this._arg2, this._arg3);
                }
                // Remove sets isRemoved, so this branch runs only once.
                this.Remove();
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_BUFF)
            {
                // Buff traps test range every 0.5 seconds and, on each in-range check, ask the map
                // to pick the element buff by the trap unit's id.
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    _lastCheckCollide = Time.time;
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);

                    if (dist * 1000 <= _range)
                    {
                        MapControl.Instance.PickElemBuff(_centerController.Me.GetVo().Id);
                    }
                }
            }
            else if (_type == TrapVo.TrapVoIdType.TYPE_CANDY
                || _type == TrapVo.TrapVoIdType.TYPE_COLLECTION
                || _type == TrapVo.TrapVoIdType.TYPE_SKYDROPITEM
                || _type == TrapVo.TrapVoIdType.TYPE_RESOURCE_FIGHT
                || _type == TrapVo.TrapVoIdType.TYPE_CRYSTA
                || _type == TrapVo.TrapVoIdType.TYPE_MTASK
                || _type == TrapVo.TrapVoIdType.TYPE_GUILDWAR
                || _type == TrapVo.TrapVoIdType.TYPE_STARWAR)
            {
                if (Time.time - _lastCheckCollide > 0.5f)
                {
                    // Collection traps not needed by a task are skipped, and so is every type here
                    // while the player's state or temp state is 11; these returns leave
                    // _lastCheckCollide unchanged, so the check is retried next frame.
                    if ((_type == TrapVo.TrapVoIdType.TYPE_COLLECTION && 
                        !TaskModel.Instance.IsCollection((uint)trapVo.SysTrapVo.id))
                        || MeVo.instance.Controller.ACTControler.State == 11
                        || MeVo.instance.Controller.ACTControler.TempState == 11)
                        return;
                    // Crystal traps are skipped when ResourceFightMode reports no crystal count.
                    if (_type == TrapVo.TrapVoIdType.TYPE_CRYSTA &&
                        !ResourceFightMode.Instance.HasCrystalCount())
                        return;
                    _lastCheckCollide = Time.time;
                    float dist = Vector3.Distance(_centerController.transform.position, me.Controller.transform.position);
                    // Each 0.5-second check starts collecting this trap when in range and calls
                    // CollectOut when not.
                    if (dist * 1000 <= _range)
                    {
                        CollectMode.Instance.CollectIn(_centerController.Me.GetVo(), CollectType.Trap);
                    }
                    else
                    {
                        CollectMode.Instance.CollectOut((uint)_centerController.Me.GetVo().Id);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the trap removed, then clears its spawn state at the unit's X/Y and removes the
        /// unit from the map. For configured type 3 with a "die" animation, both steps wait for the
        /// animation's full length.
        /// </summary>
        private void Remove()
        {
            isRemoved = true;
            Animation anim = this.gameObject.GetComponentInChildren<Animation>();
            if (trapVo.SysTrapVo.type == 3 && anim != null && anim["die"] != null)
            {
                AnimationState animState = anim["die"];
                anim.Play(animState.name);
                vp_Timer.In(animState.length, delegate()
                {
                    TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                    AppMap.Instance.remove(_centerController.Me, true);
                }, null);
            }
            else
            {
                TrapSpawnMgr.instance.ClearState(_centerController.Me.GetVo().X, _centerController.Me.GetVo().Y);
                AppMap.Instance.remove(_centerController.Me, true);
            }
        }
    }
}
