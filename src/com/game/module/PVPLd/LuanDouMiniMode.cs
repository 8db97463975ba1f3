/*
 * Runs the brawl mini-copy. Start builds a fresh battle record on PVPLuanDouMode, spawns five
 * robot players at the local player's position and loads the battle titles sorted by id. Each
 * death goes to OnePlayerDeth, which updates the shared record's kill and death counts, raises
 * title and battle-info updates, schedules a five-second relive, and ends the copy on the fifth
 * kill. Dispose removes the spawned robots, drops the record and cancels pending relives. The
 * record lives on PVPLuanDouMode.battleInfo, so AddRobot needs Start to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.module.copy;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Copy;
using com.u3d.bases.display.character;
using com.game.module.PVPLd;

namespace com.game.module.PVPLd
{
    /// <summary>
    /// 乱斗小副本
    /// </summary>
    public class LuanDouMiniMode : BaseMode<LuanDouMiniMode>
    {
        /// <summary>
        /// Maps each robot registered with PlayerMgr (the key) to a twin PlayerVo built with the
        /// same job, model, level, attributes and skills; Dispose removes players by the keys.
        /// </summary>
        public Dictionary<PlayerVo, PlayerVo> playerVoMap = new Dictionary<PlayerVo, PlayerVo>();

        public const int RobotNum = 5;
        public const float RobotAttrRatio = 0.3f;
        public const float ReliveTime = 5f;

        /// <summary>
        /// Jobs handed out in order to the first three robots of an AddRobot call; later robots
        /// pick one of them at random.
        /// </summary>
        private int[] jobArr = new int[] { 1, 2, 3 };
        /// <summary>
        /// Robot id counter; CreateRobot does not reset it, so ids keep rising across runs, the
        /// first robot of the first run getting 1001.
        /// </summary>
        private ulong RobotID = 1000;

        public const int SUCC_COND_KILL_NUM = 5;

        private List<SysTitleVo> titleList = new List<SysTitleVo>();

        public void Start()
        {
            // Robots are created before the title list is loaded, and AddRobot already raises a
            // battle-info update.
            CreateRobot();
            titleList = BaseDataMgr.instance.GetTitleListByType((int)eTitleDispType.BATTLE);
            // Sorting by id makes titleList[k] the title for k kills, as read in OnePlayerDeth.
            titleList = titleList.OrderBy(p => p.id).ToList();
        }

        void CreateRobot()
        {
            PvpLdRealRecordMsg_59_5 record = new PvpLdRealRecordMsg_59_5();
            Singleton<PVPLuanDouMode>.Instance.battleInfo = record;
            // roleNum counts the local player; AddRobot(5) then raises it to 6.
            record.roleNum = 1;
            playerVoMap.Clear();

            AddRobot(RobotNum);
        }

        public void AddRobot(int roleNum)
        {
            Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum += (byte)roleNum;

            for (int i = 0; i < roleNum; i++)
            {
                PlayerVo baseAttrVo = new PlayerVo();
                PlayerVo botVo = new PlayerVo();

                // roleNum was already raised above, so camps use the new total: after CreateRobot
                // it is 6 and the five robots get camps 16 to 20, each robot a camp of its own.
                baseAttrVo.fightCamp = botVo.fightCamp = (byte)(Singleton<PVPLuanDouMode>.Instance.battleInfo.roleNum + i + 10);
                baseAttrVo.isMachine = botVo.isMachine = true;

                byte job = 0;
                // Random.Range with int bounds excludes the upper bound, so the random index is 0
                // to 2.
                if (i < jobArr.Length)
                    job = (byte)jobArr[i];
                else
                    job = (byte)jobArr[Random.Range(0, jobArr.Length)];
                baseAttrVo.job = botVo.job = job;
                baseAttrVo.Id = botVo.Id = ++RobotID;

                SysRoleBaseInfoVo roleVo = BaseDataMgr.instance.GetSysRoleBaseInfo(botVo.job);

                baseAttrVo.ModelID = botVo.ModelID = roleVo.Model;
                baseAttrVo.ClothUrl = botVo.ClothUrl = "Model/Role/" + roleVo.Model + "/Model/" + roleVo.Model + ".assetbundle";
                baseAttrVo.WeaponId = botVo.WeaponId = (uint)roleVo.weapon;
                baseAttrVo.Level = botVo.Level = MeVo.instance.Level;

                // ratio is drawn from 0.1 to 0.3, so the divisor handed to setAttrWithDiv lies
                // between about 3.33 and 10; both twins get the same divisor.
                float ratio = Random.Range(0.1f, RobotAttrRatio);
                botVo.setAttrWithDiv(MeVo.instance, 1 / ratio);
                baseAttrVo.setAttrWithDiv(MeVo.instance, 1 / ratio);

                botVo.resetHpMp();
                baseAttrVo.resetHpMp();

                baseAttrVo.mapId = botVo.mapId = MapParser.Instance.MapId;
                baseAttrVo.X = botVo.X = MeVo.instance.X;
                baseAttrVo.Y = botVo.Y = MeVo.instance.Y;

                string[] ids = StringUtils.GetValueListFromString(baseAttrVo.SysRoleBaseInfo.SkillList, ',');
                List<uint> skillIds = new List<uint>();
                for (int k = 0; k < ids.Length; k++)
                {
                    // Entries before the Skill_Slot_Nor_Atk1 index are skipped; each kept entry
                    // must parse as uint or uint.Parse throws.
                    if (k >= (int)SkillSlotType.Skill_Slot_Nor_Atk1)
                        skillIds.Add(uint.Parse(ids[k]));
                }
                baseAttrVo.SetSkillList(skillIds);
                botVo.SetSkillList(skillIds);

                // Dictionary.Add throws on a duplicate key; each iteration uses new instances.
                playerVoMap.Add(botVo, baseAttrVo);
                PlayerMgr.instance.addPlayer(botVo);
            }

            // One battle-info update is raised for the whole batch.
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UPDATE_BATTLE_INFO);
        }

        /// <summary>
        /// 一个人死亡
        /// </summary>
        public void OnePlayerDeth(PlayerDisplay player)
        {
            // Deaths outside the mini-copy map, or after Dispose cleared the record, are ignored.
            if (false == com.game.MapParser.Instance.IsLuanDouMini)
                return;

            if (Singleton<PVPLuanDouMode>.Instance.battleInfo == null)
                return;

            if (player.Controller == null)
            {
                return;
            }

            PvpLdRealRecordMsg_59_5 record = Singleton<PVPLuanDouMode>.Instance.battleInfo;
            // The local player's death only raises the death count; a death credited to the local
            // player raises the kill count; any other death, such as a robot killed by a robot,
            // just schedules a relive.
            if (player == AppMap.Instance.me)
            {
                record.dead++;
            }
            else if (player.Controller.killer == AppMap.Instance.me)
            {
                record.kill++;

                // Equality ends the copy: the fifth kill calls Over and schedules no relive or
                // title change.
                if (record.kill == SUCC_COND_KILL_NUM)
                {
                    Over();
                }
                else
                {
                    // After k kills the title at sorted index k is shown, e.g. the second kill
                    // selects titleList[2]; if fewer titles exist nothing changes.
                    if (titleList.Count > record.kill)
                    {
                        Singleton<PVPLuanDouMode>.Instance.MyTitle = titleList[(int)record.kill].id;
                        Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UPDATE_TITLE);
                    }

                    vp_Timer.In(5f, OnLuanDouMiniPlayerRelive, player);
                }
            }
            else
            {
                vp_Timer.In(5, OnLuanDouMiniPlayerRelive, player);
            }

            // Raised on every branch that passes the guards, so views see the new kill and death
            // counts.
            Singleton<PVPLuanDouMode>.Instance.DataUpdate(PVPLuanDouMode.UPDATE_BATTLE_INFO);
        }

        void OnLuanDouMiniPlayerRelive(object parm)
        {
            // Skips players that are gone or have no controller by the time the timer fires.
            PlayerDisplay player = parm as PlayerDisplay;
            if (player == null || player.Controller == null)
            {
                return;
            }
            PlayerVo vo = (PlayerVo)player.GetMeVoByType<PlayerVo>();
            // HP is refilled before Relive, and the display is moved to its stored X and Y.
            vo.CurHp = vo.Hp;
            player.Pos(vo.X, vo.Y);
            player.Relive();
        }

        public void DisposeReliveTimer()
        {
            // Cancels pending relive timers by the name string.
            vp_Timer.CancelAll("OnLuanDouMiniPlayerRelive");
        }

        public void Dispose()
        {
            foreach (PlayerVo vo in playerVoMap.Keys)
            {
                PlayerMgr.instance.removePlayer(vo.Id, false, true);
            }
            // The record is cleared only when robots were present.
            if (playerVoMap.Count > 0)
            {
                Singleton<PVPLuanDouMode>.Instance.battleInfo = null;
                playerVoMap.Clear();
            }

            DisposeReliveTimer();
        }

        void Over()
        {
            // Tells CopyClearManager the mini-copy is over, then requests the copy result with
            // argument 0.
            CopyClearManager.Instance.LuanDouMiniOver();
            Singleton<CopyMode>.Instance.RequestResult(0);
        }
    }
}
