/*
 * Holds the client-side brave-duel state that BraveDuelControl's handlers fill in, and tells
 * listening views about changes through DataUpdateWithParam with the UPDATE_* codes. It keeps the
 * latest info message, the rank list, the activity end time and the matched enemy name. It also
 * runs the automatic loop: a battle result while AutoFight is set arms a flag, and OnEnterCity
 * then tops up hp/mp with items and requests the next match.
 */
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.BraveDuel
{
    class BraveDuelMode : BaseMode<BraveDuelMode>
    {
        /// <summary>
        /// Null until the first info reply; OnEnterCity and UseItem read its fields without
        /// checking.
        /// </summary>
        public BraveDuelInfoMsg_111_2 braveDuelInfo;

        /// <summary>
        /// True while the real-time clock is still before endTime.
        /// </summary>
        public bool isStart { get { return endTime > Time.realtimeSinceStartup; } }

        public float endTime;

        public bool AutoFight;

        /// <summary>
        /// Set by UpdateResult when AutoFight is on, and cleared only after OnEnterCity has
        /// requested a new match.
        /// </summary>
        private bool AutoMatchNext;

        public string EnemyName{ get; private set;}

        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_TIME = 2;
        public const byte UPDATE_MATCH_OK = 3;
        public const byte UPDATE_RANK = 4;

        /// <summary>
        /// 段位信息
        /// </summary>
        public List<PBraveDuelRank> rankList = new List<PBraveDuelRank>();

        public void OnInfo(BraveDuelInfoMsg_111_2 msg)
        {
            braveDuelInfo = msg;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        public void UpdateTime(ushort time)
        {
            // Example: time 300 at realtimeSinceStartup 1000 gives endTime 1300, so isStart is
            // true until 1300.
            endTime = Time.realtimeSinceStartup + time;
            // Tells the experience module's activity button whether the event is currently
            // running.
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(276, isStart));
            DataUpdateWithParam(UPDATE_TIME, endTime);
        }

        public void UpdateMathOk(BraveDuelMatchResultMsg_111_6 msg)
        {
            // An empty opponent name is replaced by a random one and kept in EnemyName, so
            // UpdateRobot can reuse it for the spawned robot.
            if(string.IsNullOrEmpty(msg.name)){
                msg.name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0);
            }
            EnemyName = msg.name;
            DataUpdateWithParam(UPDATE_MATCH_OK, msg);
        }

        public void UpdateRank(BraveDuelRankMsg_111_3 msg)
        {
            rankList = msg.list;
            DataUpdateWithParam(UPDATE_RANK, rankList);
        }

        public void UpdateResult(BraveDuelBattleResultMsg_111_8 msg)
        {
            Singleton<BraveDuelResultView>.Instance.OpenView(msg);
            if(AutoFight){
                AutoMatchNext = true;
            }
        }

        public void OnEnterCity()
        {
            if(AutoMatchNext){
                // Waits one second. It only acts if BraveDuelView is open; otherwise AutoMatchNext
                // stays set for a later city entry.
                vp_Timer.In(1f, ()=>{
                    if(Singleton<BraveDuelView>.Instance.IsOpened){
                        // Example: info hp 500 against max Hp 1000 gives 0.5, below 0.6, so item 1
                        // is used; mp 150 of 1000 gives 0.15, below 0.2, so item 4 is used. Both
                        // go through UseItem's checks.
                        if((float)braveDuelInfo.hp/(float)MeVo.instance.Hp < 0.6f){
                            UseItem(1, true);
                        }
                        if((float)braveDuelInfo.mp/(float)MeVo.instance.Mp < 0.2f){
                            UseItem(4, true);
                        }
                        Singleton<BraveDuelControl>.Instance.ApplyMatch(true);
                        AutoMatchNext = false;
                    }
                });
            }
        }

        public void UseItem(byte id, bool check)
        {
            // With check set, the request is sent only when affordable. level is the item's value
            // in goodsList, or 0 if the item is absent, and it indexes the cost arrays.
            if(check)
            {
                SysBraveDuelItemVo itemVo = BaseDataMgr.instance.GetDataById<SysBraveDuelItemVo>(id);
                PKeyValue item = braveDuelInfo.goodsList.Find(k=>k.key == id);
                uint level = 0;
                if(item != null){
                    // Example: honor {10,20,40} with val 1 needs score of at least 20 and diamonds
                    // of at least diam[1]; val 3 reaches the array length, so nothing is sent.
                    if(item.val >= itemVo.honor.Length){
                        return;
                    }
                    level = item.val;
                }
                if(braveDuelInfo.score < itemVo.honor[level]){
                    return;
                }
                // Bound and unbound diamonds are added together for the cost check.
                if(MeVo.instance.diamond + MeVo.instance.bindingDiamond < itemVo.diam[level]){
                    return;
                }
            }
            Singleton<BraveDuelControl>.Instance.CallUse(id);
        }

        public void UpdateRobot(List<PRobot> robots)
        {
            // Only the first robot gets a fallback name: EnemyName if set, else a new random one.
            if(robots.Count > 0 && string.IsNullOrEmpty(robots[0].name)){
                robots[0].name = EnemyName == null ? Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0) : EnemyName;
            }
            // 添加敌人
            Singleton<PlayerRobotMgr>.Instance.SetRobot(robots, SetRobotAi);
        }
        /// <summary>
        /// Given to PlayerRobotMgr.SetRobot as the robot setup callback; a null display is ignored.
        /// </summary>
        private void SetRobotAi(com.u3d.bases.display.character.PlayerDisplay enemyDisplay)
        {
            if(enemyDisplay != null){
                // Turns off map sync and turns on the robot's AI. It puts the robot in the
                // opposite camp: player camp 1 gives camp 2, any other value gives camp 1.
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                enemyDisplay.GetMeVoByType<com.game.vo.PlayerVo>().fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
        }
    }
}
