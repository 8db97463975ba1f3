/*
 * Plain data holders with public fields and no behaviour of their own. SkillWarnData pairs an
 * effect id with X/Z scale and a warning time. Damage carries one bullet's transform, skill and
 * action records and its hit settings.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.u3d.bases.display;

namespace com.u3d.bases.controller
{
    public class SkillWarnData
    {
        public string effectId;
        public float scaleX;
        public float scaleZ;
        public float warnTime;
    }

    //技能伤害
    public class Damage
    {
        public Transform transform;           //子弹实体
        public  SysSkillBaseVo skillVo;       //技能Vo
        public  SysSkillActionVo actionVo;    //动作Vo

        public Vector3 ownerPoint;            //子弹产生时释主的坐标

        /// <summary>
        /// Defaults to 1, so damage stays unscaled until a caller changes it.
        /// </summary>
        public float DamageCoefficient = 1;  //用来动态控制伤害
        public ActionDisplay LockEnemy;      //子弹攻击的caster
        public float bulletWidth;            //子弹的宽度          

        // 子弹的碰撞检测
        public int checkedTime;              //子弹的碰撞检测频率

        // 子弹存活的碰撞列表
        public List<ulong> enemyList;
    }
}
