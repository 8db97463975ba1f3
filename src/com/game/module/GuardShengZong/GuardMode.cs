/*
 * Holds the state of the guard copy and reacts to server replies and map events for it. Requests
 * for copy info, teammate pages and the challenge start are written with Proto.Module_8 and sent
 * on module 8; the matching Update methods store the replies and raise one of the UPDATE_ codes
 * through DataUpdate. ChangeSceneOk must run on each scene change: it detects the guard map,
 * resets paging, wave and boss state, and turns the grid routes into world points that
 * GetCacheMovePath later hands out. During play, monsters that finish their route lower the guard
 * boss's HP in MonsterRunEnd, and GuardFail chains a camera move, an effect and the fail view.
 */
namespace Com.Game.Module.GuardShengZong
{
    using Com.Game.Module.Copy;
    using com.game;
    using com.game.module.effect;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using com.u3d.bases.display.character;
    using com.u3d.bases.display.controler;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public partial class GuardMode : BaseMode<GuardMode>
    {
        /// <summary>
        /// Set once the guard boss's HP reaches zero; while it is set, MonsterRunEnd no longer
        /// lowers HP. ChangeSceneOk clears it.
        /// </summary>
        public bool theEnd;
        /// <summary>
        /// Codes passed to DataUpdate: HP and enemy count are raised by UpdateWaveInfo, MonsterBorn
        /// and MonsterDeath, copy info by UpdateGuardCopyInfo, teammate info by the paging methods
        /// and ChangeSceneOk, and sweep by UpdateSweep.
        /// </summary>
        public readonly int UPDATE_GUARD_HP_ENEMYNUM = 1;
        public readonly int UPDATE_GUARD_COPY_INFO = 2;
        public readonly int UPDATE_GUARD_TEAMMATE_INFO = 3;
        public readonly int UPDATE_GUARD_SWEEP = 4;
        /// <summary>
        /// Allowed entries, compared with useTime in CheckEnterTime and replaced by
        /// UpdateGuardCopyInfo.
        /// </summary>
        public byte maxTime = 3;
        /// <summary>
        /// Three fixed slots in selection order; an empty slot is null, and ApplyStartChallenge
        /// sends it as role id 0.
        /// </summary>
        public PCustomDataType.PDefendTeammate[] selectTeammates = new PCustomDataType.PDefendTeammate[3];
        public Proto.DungeonMopUpMsg_8_15 SweepMsg;
        /// <summary>
        /// Teammates loaded so far, in page order; UpdateGuardTeammateInfo only appends a page that
        /// directly follows the stored ones.
        /// </summary>
        public List<PCustomDataType.PDefendTeammate> allTeammates = new List<PCustomDataType.PDefendTeammate>();
        /// <summary>
        /// Filled by the list overload of UpdateTeammateAttr, which must run before the
        /// single-teammate overload adds to these lists.
        /// </summary>
        public List<PlayerVo> teammateAttrs;
        public List<PlayerVo> baseTeammateAttrs;
        private const int DEST_CENTER_X = 8;
        private const int DEST_CENTER_Y = 0x35;
        private const int GUARD_EFFECT_X = 10;
        private const int GUARD_EFFECT_Y = 0x35;
        public MonsterVo guardBoss;
        public MonsterDisplay guardBossDisplay;
        public Vector3 guardPoint;
        public Vector3 effectPoint;
        public byte useTime;
        public bool bBoss;
        public bool bGuardMap;
        public bool bGuarding;
        /// <summary>
        /// Paging state: sumPage is the page count reported by the server, curPage the last page
        /// received, and curPageShow how many pages the list shows; bApplying is set while a page
        /// request is out.
        /// </summary>
        public byte sumPage = 1;
        public readonly int NUM_PER_PAGE = 6;
        public byte curPage = 0;
        public byte curPageShow = 0;
        public bool bApplying = false;
        /// <summary>
        /// Looping effect shown on the guard map; it is null until its load callback runs and again
        /// after ClearGuardEffect.
        /// </summary>
        private EffectControler _guardEffect;
        private float nextTime;
        /// <summary>
        /// HP taken from the guard boss when a monster ends its route: 1 for an ordinary monster, 3
        /// for monster type 3, and 5 for that type with LAST_BOSS_TYPEID.
        /// </summary>
        public readonly int MONSTER_END_REDUCE_HP = 1;
        public readonly int BOSS_END_REDUCE_HP = 3;
        public readonly int LAST_BOSS_END_REDUCE_HP = 5;
        /// <summary>
        /// Monster id whose birth sets bBoss and whose route end costs LAST_BOSS_END_REDUCE_HP.
        /// </summary>
        public readonly int LAST_BOSS_TYPEID = 710099;
        public ushort curWave = 1;
        public ushort maxWave = 3;
        /// <summary>
        /// Before the last boss appears, CheckRoleCanGo allows only targets within this distance.
        /// </summary>
        public float roleActivityDis = 9.45f;
        /// <summary>
        /// Three routes in grid cells, each a start cell followed by the shared end cell (30, 52);
        /// ChangeSceneOk converts them into refreshPointsPath.
        /// </summary>
        private Vector2[][] refreshGridPath = new Vector2[][] { new Vector2[] { new Vector2(48f, 70f), new Vector2(30f, 52f) }, new Vector2[] { new Vector2(54f, 46f), new Vector2(30f, 52f) }, new Vector2[] { new Vector2(48f, 37f), new Vector2(30f, 52f) } };
        /// <summary>
        /// World-space copy of refreshGridPath; it stays null until the guard map is first entered.
        /// </summary>
        public Vector3[][] refreshPointsPath;
        private Dictionary<Vector2, List<Vector2>> cachePaths = new Dictionary<Vector2, List<Vector2>>();

        /// <summary>
        /// Monster count on the map less two, never below zero, so a map with one or no monsters
        /// gives 0.
        /// </summary>
        public int enemyNum
        {
            get
            {
                return Math.Max(0, AppMap.Instance.MonsterNumber - 2);
            }
        }

        public void ApplyGuradInfo()
        {
            MemoryStream msg = new MemoryStream();
            Proto.Module_8.write_8_33(msg);
            AppNet.gameNet.send(msg, 8, 0x21);
        }

        /// <summary>
        /// Shows the next page of teammates. If a page already received is not yet shown, only
        /// curPageShow advances and the view refreshes; otherwise, when no request is out and pages
        /// remain, page curPage + 1 is requested. Example: curPage 2 with curPageShow 1 shows page
        /// 2 locally, while curPage 2, curPageShow 2 and sumPage 3 requests page 3.
        /// </summary>
        public void ApplyTeammateInfo()
        {
            if (this.curPageShow < this.curPage)
            {
                this.bApplying = true;
                this.curPageShow = (byte) (this.curPageShow + 1);
                base.DataUpdate(this.UPDATE_GUARD_TEAMMATE_INFO);
                this.bApplying = false;
            }
            else if (!this.bApplying && (this.curPage < this.sumPage))
            {
                this.bApplying = true;
                MemoryStream msg = new MemoryStream();
                Proto.Module_8.write_8_34(msg, (byte) (this.curPage + 1));
                AppNet.gameNet.send(msg, 8, 0x22);
            }
        }

        public void UpdateSweep(Proto.DungeonMopUpMsg_8_15 msg)
        {
            this.SweepMsg = msg;
            base.DataUpdate(this.UPDATE_GUARD_SWEEP);
        }

        /// <summary>
        /// Sends one role id per slot in slot order, so the server always gets three ids, with 0
        /// for an empty slot. The normal trump group list goes along, and the temporary trump data
        /// is cleared only after sending.
        /// </summary>
        public void ApplyStartChallenge()
        {
            List<ulong> teammates = new List<ulong>();
            for (int i = 0; i < this.selectTeammates.Length; i++)
            {
                if (this.selectTeammates[i] != null)
                {
                    teammates.Add(this.selectTeammates[i].roleId);
                }
                else
                {
                    teammates.Add(0L);
                }
            }
            MemoryStream msg = new MemoryStream();
            Proto.Module_8.write_8_35(msg, teammates, Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.NORMAL));
            AppNet.gameNet.send(msg, 8, 0x23);
            Singleton<LingBaoGroupMode>.Instance.clearTempVO();
        }

        /// <summary>
        /// Candidates for slot index: the teammate already in that slot comes first, then loaded
        /// teammates that sit in no slot, in list order. Adding stops once the list holds
        /// curPageShow * NUM_PER_PAGE entries, so with one page shown and the slot filled, at most
        /// five others follow. The check runs after each step, so with curPageShow 0 at most one
        /// unselected teammate is added.
        /// </summary>
        public List<PCustomDataType.PDefendTeammate> GetCanFights(int index)
        {
            List<PCustomDataType.PDefendTeammate> infos = new List<PCustomDataType.PDefendTeammate>();
            List<ulong> ids = new List<ulong>();
            if (this.selectTeammates[index] != null)
            {
                infos.Add(this.selectTeammates[index]);
            }
            for (int i = 0; i < this.selectTeammates.Length; i++)
            {
                if (this.selectTeammates[i] != null)
                {
                    ids.Add(this.selectTeammates[i].roleId);
                }
            }
            for (int i = 0; i < this.allTeammates.Count; i++)
            {
                if (!ids.Contains(this.allTeammates[i].roleId))
                {
                    infos.Add(this.allTeammates[i]);
                }
                if (infos.Count >= (this.curPageShow * this.NUM_PER_PAGE))
                {
                    break;
                }
            }
            return infos;
        }

        public void UpdateGuardCopyInfo(byte max, byte use)
        {
            this.maxTime = max;
            this.useTime = use;
            base.DataUpdate(this.UPDATE_GUARD_COPY_INFO);
        }

        public void UpdateWaveInfo(ushort wave, ushort waveSum)
        {
            this.curWave = wave;
            this.maxWave = waveSum;
            base.DataUpdate(this.UPDATE_GUARD_HP_ENEMYNUM);
        }

        /// <summary>
        /// Stores a page reply. curPage, sumPage and curPageShow change even when the page is
        /// dropped, and the teammates are appended only when the page follows the stored ones.
        /// Example: with 6 stored, page 2 gives (2 - 1) * 6 = 6 and is added; page 2 again, with 12
        /// stored, is ignored.
        /// </summary>
        public void UpdateGuardTeammateInfo(byte page, byte pageSum, List<PCustomDataType.PDefendTeammate> teammates)
        {
            this.curPage = page;
            this.curPageShow = (byte) (this.curPageShow + 1);
            this.sumPage = pageSum;
            if (((this.curPage - 1) * this.NUM_PER_PAGE) == this.allTeammates.Count)
            {
                this.allTeammates.AddRange(teammates);
                base.DataUpdate(this.UPDATE_GUARD_TEAMMATE_INFO);
            }
        }

        /// <summary>
        /// Must run after every scene change. On the guard map it resets paging, wave, boss and
        /// guard-boss references; on any other map it ends guarding and releases the camera.
        /// </summary>
        public void ChangeSceneOk()
        {
            this.theEnd = false;
            this.bGuardMap = this.IsGuardMap();
            if (this.bGuardMap)
            {
                this.ClearTeamateData();
                this.curWave = 1;
                base.DataUpdate(this.UPDATE_GUARD_TEAMMATE_INFO);
                this.bBoss = false;
                this.bGuarding = true;
                // CreateGuardTeammates runs while selectTeammates still holds the chosen slots,
                // which are emptied right after.
                Singleton<MapControl>.Instance.CreateGuardTeammates();
                for (int i = 0; i < this.selectTeammates.Length; i++)
                {
                    this.selectTeammates[i] = null;
                }
                // Fixed guard and effect positions; GuardFail moves the camera to the same point
                // as effectPoint.
                this.guardPoint = new Vector3(5.289159f, 0f, 33.29059f);
                this.effectPoint = new Vector3(6.533667f, 0f, 33.29059f);
                this.guardBoss = null;
                this.guardBossDisplay = null;
                // The guard effect starts two seconds after the scene is ready.
                vp_Timer.In(2f, new vp_Timer.Callback(this.StartTeammateAi), null);
                this.cachePaths = new Dictionary<Vector2, List<Vector2>>();
                this.refreshPointsPath = new Vector3[this.refreshGridPath.Length][];
                for (int i = 0; i < this.refreshGridPath.Length; i++)
                {
                    this.refreshPointsPath[i] = new Vector3[this.refreshGridPath[i].Length];
                    for (int j = 0; j < this.refreshPointsPath[i].Length; j++)
                    {
                        // A grid cell becomes a world point as (cell + 0.5) * 0.62225395, with
                        // grid y becoming world z and world y left at 0. Example: cell (48, 70)
                        // gives x = 48.5 * 0.62225395 ≈ 30.18 and z = 70.5 * 0.62225395 ≈ 43.87.
                        this.refreshPointsPath[i][j].x = (this.refreshGridPath[i][j].x + 0.5f) * 0.62225395f;
                        this.refreshPointsPath[i][j].z = (this.refreshGridPath[i][j].y + 0.5f) * 0.62225395f;
                    }
                }
                Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(0x2f, null);
            }
            else
            {
                this.bGuarding = false;
                MyCamera.stopMove = false;
            }
        }

        private void StartTeammateAi()
        {
            EffectMgr.Instance.CreateMainEffect("20032", this.effectPoint, true, null, true, 0f, 0f, new Effect.EffectCreateCallback(this.guardEffectLoadCallBack1), false, true);
        }

        /// <summary>
        /// Keeps the EffectControler of the loaded effect, which the loaded object must carry, and
        /// sets it to loop so it lasts until ClearGuardEffect.
        /// </summary>
        private void guardEffectLoadCallBack1(GameObject go)
        {
            this._guardEffect = go.GetComponent<EffectControler>();
            this._guardEffect.SetLoop(true);
        }

        /// <summary>
        /// Acts only on the guard map: it stops guarding and removes the looping effect.
        /// </summary>
        public void GuardSuccess()
        {
            if (this.bGuardMap)
            {
                this.bGuarding = false;
                this.ClearGuardEffect();
            }
        }

        /// <summary>
        /// Fail sequence: every visible monster outside camp 1 stops walking, monster management
        /// stops, and the camera moves to effectPoint. CameraStop then swaps the looping effect for
        /// effect 20033, and when that effect ends the fail view opens.
        /// </summary>
        public void GuardFail()
        {
            if (this.bGuardMap)
            {
                this.bGuarding = false;
                foreach (MonsterDisplay display in AppMap.Instance.monsterList)
                {
                    if ((display.MonsterVo.camp != 1) && !display.isTransparent)
                    {
                        (display.Controller as ActionControler).StopWalk(true);
                    }
                }
                Singleton<MonsterMgr>.Instance.stop();
                Singleton<MapControl>.Instance.MyCamera.StartMoveToPointTween(new Vector3(6.533667f, 0f, 33.29059f), new Action(this.CameraStop));
            }
        }

        private void ClearTeamateData()
        {
            this.curPage = 0;
            this.curPageShow = 0;
            this.allTeammates.Clear();
        }

        private void CameraStop()
        {
            this.ClearGuardEffect();
            EffectMgr.Instance.CreateMainEffect("20033", this.effectPoint, true, new Effect.EffectCallback(this.GuardFailEffectEnd), true, 0f, 0f, null, false, true);
        }

        private void GuardFailEffectEnd()
        {
            Singleton<CopyControl>.Instance.OpenCopyFailView(1, 0);
        }

        /// <summary>
        /// Does nothing before the effect has loaded or once it has been cleared.
        /// </summary>
        private void ClearGuardEffect()
        {
            if (this._guardEffect != null)
            {
                this._guardEffect.Clear(true);
                this._guardEffect = null;
            }
        }

        public void Update()
        {
            if (this.bGuardMap && (Time.time > this.nextTime))
            {
                this.nextTime = Time.time + 30f;
            }
        }

        /// <summary>
        /// The guard map is map type 2 with subtype 0x10. MonsterDeath checks this directly, while
        /// the other methods use the bGuardMap value taken in ChangeSceneOk.
        /// </summary>
        public bool IsGuardMap()
        {
            return ((MapParser.Instance.MapVo.type == 2) && (MapParser.Instance.MapVo.subtype == 0x10));
        }

        /// <summary>
        /// Lowers the guard boss's HP when a monster reaches the end of its route, unless the guard
        /// has already ended. guardBoss must have been set by GuardBossBorn since the last
        /// ChangeSceneOk, because ChangeSceneOk resets it to null.
        /// </summary>
        public void MonsterRunEnd(int typeId, int monsterType)
        {
            if (!this.theEnd)
            {
                int reduce = this.MONSTER_END_REDUCE_HP;
                if (monsterType == 3)
                {
                    if (typeId == this.LAST_BOSS_TYPEID)
                    {
                        reduce = this.LAST_BOSS_END_REDUCE_HP;
                    }
                    else
                    {
                        reduce = this.BOSS_END_REDUCE_HP;
                    }
                }
                // The subtraction is done as int and clamped, so HP 2 hit by a boss (3) becomes 0
                // instead of wrapping as uint.
                this.guardBoss.CurHp = (uint) Math.Max(0, ((int) this.guardBoss.CurHp) - reduce);
                this.ShowFailEffect();
            }
        }

        public void MonsterDeath()
        {
            if (this.IsGuardMap())
            {
                base.DataUpdate(this.UPDATE_GUARD_HP_ENEMYNUM);
            }
        }

        /// <summary>
        /// At zero HP this marks the end, which blocks further reductions, and plays the guard
        /// boss's death.
        /// </summary>
        private void ShowFailEffect()
        {
            if (this.guardBoss.CurHp <= 0L)
            {
                this.theEnd = true;
                this.guardBossDisplay.Controller.DoDeath();
            }
        }

        /// <summary>
        /// Example: maxTime 3 and useTime 3 show the error text and return false, while useTime 2
        /// returns true.
        /// </summary>
        public bool CheckEnterTime()
        {
            if (this.useTime < this.maxTime)
            {
                return true;
            }
            MessageManager.ShowError(LanguageManager.GetWord("GuardMode_100"));
            return false;
        }

        /// <summary>
        /// True when a slot is free and some loaded teammate whose flag is not 1 is still unchosen;
        /// false when all three slots are filled or no such teammate is loaded.
        /// </summary>
        public bool CheckNeedTips()
        {
            List<ulong> selectIds = new List<ulong>();
            for (int i = 0; i < this.selectTeammates.Length; i++)
            {
                if (this.selectTeammates[i] != null)
                {
                    selectIds.Add(this.selectTeammates[i].roleId);
                }
            }
            if (selectIds.Count == 3)
            {
                return false;
            }
            for (int i = 0; i < this.allTeammates.Count; i++)
            {
                if ((this.allTeammates[i].flag != 1) && !selectIds.Contains(this.allTeammates[i].roleId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Off the guard map, or once the last boss has appeared, any distance is allowed;
        /// otherwise the two points may be at most roleActivityDis apart, with that distance itself
        /// allowed.
        /// </summary>
        public bool CheckRoleCanGo(Vector3 bornPoint, Vector3 enemyPoint)
        {
            if (!this.bGuardMap || this.bBoss)
            {
                return true;
            }
            float dis = Vector3.Distance(bornPoint, enemyPoint);
            if (dis <= this.roleActivityDis)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// bBoss stays set until the next ChangeSceneOk.
        /// </summary>
        public void MonsterBorn(MonsterVo monsterVo)
        {
            if (monsterVo.MonsterVO.id == this.LAST_BOSS_TYPEID)
            {
                this.bBoss = true;
            }
            base.DataUpdate(this.UPDATE_GUARD_HP_ENEMYNUM);
        }

        public void GuardBossBorn(MonsterVo monsterVo, MonsterDisplay md)
        {
            this.guardBoss = monsterVo;
            this.guardBossDisplay = md;
        }

        /// <summary>
        /// Rebuilds both attribute lists from the robot data, passing 0 for the fashion and wing
        /// stars.
        /// </summary>
        public void UpdateTeammateAttr(List<PCustomDataType.PRobot> allTeammates)
        {
            this.teammateAttrs = new List<PlayerVo>();
            this.baseTeammateAttrs = new List<PlayerVo>();
            for (int i = 0; i < allTeammates.Count; i++)
            {
                this.UpdateTeammateAttr(allTeammates[i].userid, allTeammates[i].skills, allTeammates[i].attr, allTeammates[i].weapon, allTeammates[i].fashion, allTeammates[i].wing, allTeammates[i].weaponStar, 0, 0, allTeammates[i].trumpList, allTeammates[i].x, allTeammates[i].y, allTeammates[i].skillRefine);
            }
        }

        /// <summary>
        /// The first loaded teammate with this role id, or null.
        /// </summary>
        private PCustomDataType.PDefendTeammate GetDefendInfo(ulong roleId)
        {
            for (int i = 0; i < this.allTeammates.Count; i++)
            {
                if (this.allTeammates[i].roleId == roleId)
                {
                    return this.allTeammates[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds two PlayerVo objects from the same data. Only info receives the trump list, so
        /// GetBaseAttr returns data without trumps. roleId must already be in allTeammates, because
        /// job, name, sex, level and fight point come from that entry.
        /// </summary>
        public void UpdateTeammateAttr(ulong roleId, List<uint> skills, PCustomDataType.PBaseAttr recRoleBaseAttr, uint weaponId, uint fashionId, uint wingId, byte weaponStar, byte fashionStar, byte wingStar, List<PCustomDataType.PTrumpSetInfo> trumpList, ushort posX, ushort posY, List<uint> skillRefine)
        {
            PlayerVo info = new PlayerVo();
            PlayerVo baseInfo = new PlayerVo();
            PCustomDataType.PDefendTeammate defendInfo = this.GetDefendInfo(roleId);
            info.Id = baseInfo.Id = roleId;
            info.job = baseInfo.job = defendInfo.job;
            info.Name = baseInfo.Name = defendInfo.name;
            info.sex = baseInfo.sex = defendInfo.sex;
            info.Level = baseInfo.Level = defendInfo.level;
            info.WeaponId = baseInfo.WeaponId = weaponId;
            info.fashionId = baseInfo.fashionId = fashionId;
            info.WingId = baseInfo.WingId = wingId;
            info.WeaponStar = baseInfo.WeaponStar = weaponStar;
            info.FashionStar = baseInfo.FashionStar = fashionStar;
            info.WingStar = baseInfo.WingStar = wingStar;
            Com.Game.Module.Trump.TrumpLogic.AddOtherTrumpList(info, trumpList);
            info.X = baseInfo.X = posX;
            info.Y = baseInfo.Y = posY;
            info.SetSkillList(skills);
            baseInfo.SetSkillList(skills);
            info.refineSkills = baseInfo.refineSkills = skillRefine;
            info.setAttrByPBase(recRoleBaseAttr, true);
            baseInfo.setAttrByPBase(recRoleBaseAttr, true);
            info.FightPoint = baseInfo.FightPoint = defendInfo.fightPoint;
            this.teammateAttrs.Add(info);
            this.baseTeammateAttrs.Add(baseInfo);
        }

        /// <summary>
        /// Linear search of baseTeammateAttrs that returns null when the id is not there.
        /// </summary>
        public PlayerVo GetBaseAttr(ulong roleId)
        {
            for (int i = 0; i < this.baseTeammateAttrs.Count; i++)
            {
                if (this.baseTeammateAttrs[i].Id == roleId)
                {
                    return this.baseTeammateAttrs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses the route whose first point is nearest bornPoint, and on a tie keeps the earlier
        /// route. The stored array itself is returned.
        /// </summary>
        private Vector3[] GetRefreshPoint(Vector3 bornPoint)
        {
            int index = 0;
            float minDis = float.MaxValue;
            for (int i = 0; i < this.refreshPointsPath.Length; i++)
            {
                float dis = Vector3.Distance(this.refreshPointsPath[i][0], bornPoint);
                if (dis < minDis)
                {
                    index = i;
                    minDis = dis;
                }
            }
            return this.refreshPointsPath[index];
        }

        /// <summary>
        /// A random grid cell one to three cells from the guarded centre (DEST_CENTER), on the side
        /// that the route's end (x, z in world units) lies; destPoint is that cell's centre in world units.
        /// </summary>
        private Vector2 GetRandomDest(float x, float z, out Vector3 destPoint)
        {
            Vector2 center = new Vector2(DEST_CENTER_X, DEST_CENTER_Y);
            // Turns the world point back into a grid cell and takes the unit direction from the
            // centre. Example: end cell (30, 52) lies (22, -1) from centre (8, 53), which
            // normalizes to about (0.999, -0.045).
            Vector2 dir = (new Vector2(x, z) / 0.62225395f - new Vector2(0.5f, 0.5f) - center).normalized;
            // The int overload of Random.Range excludes its upper bound, so the step is 1, 2 or 3
            // cells. With 3, the example gives about (10.997, 52.864), which rounds to cell (11,
            // 53).
            Vector2 dest = center + dir * UnityEngine.Random.Range(1, 4);
            dest = new Vector2(Mathf.RoundToInt(dest.x), Mathf.RoundToInt(dest.y));
            destPoint = new Vector3((dest.x + 0.5f) * 0.62225395f, 0f, (dest.y + 0.5f) * 0.62225395f);
            return dest;
        }

        /// <summary>
        /// Route for a monster born at bornPoint: the points of the nearest route, then one random
        /// cell near the centre, all in hundredths of world units truncated to ushort. destPoint
        /// receives that last point in world units.
        /// </summary>
        public List<PCustomDataType.PPath> GetCacheMovePath(Vector3 bornPoint, out Vector3 destPoint)
        {
            PCustomDataType.PPath data;
            int startX = (int) (bornPoint.x * 1.6070609f);
            int startZ = (int) (bornPoint.z * 1.6070609f);
            Vector3[] path = this.GetRefreshPoint(bornPoint);
            Vector2 center = new Vector2(8f, 53f);
            List<PCustomDataType.PPath> pathPoints = new List<PCustomDataType.PPath>();
            for (int i = 0; i < path.Length; i++)
            {
                data = new PCustomDataType.PPath();
                // Example: x ≈ 30.1793 becomes 3017.
                data.x = (ushort) (path[i].x * 100f);
                data.y = (ushort) (path[i].z * 100f);
                pathPoints.Add(data);
            }
            Vector2 end = this.GetRandomDest(path[path.Length - 1].x, path[path.Length - 1].z, out destPoint);
            data = new PCustomDataType.PPath();
            // Uses the same formula as destPoint, scaled by 100.
            data.x = (ushort) ((end.x + 0.5f) * 100f * 0.62225395f);
            data.y = (ushort) ((end.y + 0.5f) * 100f * 0.62225395f);
            pathPoints.Add(data);
            return pathPoints;
        }
    }
}
