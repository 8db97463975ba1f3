/*
 * Holds the appearance and movement data for one displayed entity and turns table ids into asset
 * bundle paths as they are assigned. The MountId, MountGrade, WeaponId, fashionId, FashionStar,
 * WeaponStar and WingId setters recompute derived paths, effect ids or flags. They do this through
 * BaseDataMgr lookups or DisplayCreater, and most of them depend on whether the object is a
 * PlayerVo or on Type. Several setters read other fields, so order matters. Set Type and job
 * before WeaponId, ModelID before fashionId, and fashionId before FashionStar.
 */
using System;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.u3d.bases.display.vo
{
    public class DisplayVo
    {
        public const int Player = EntityType.EntityType_Player;
        public const int Npc = EntityType.EntityType_NPC;
        public const int Pet = EntityType.EntityType_Pet;
        public const int Mount = EntityType.EntityType_Mount;
        public const int Elf = EntityType.EntityType_Elf;
        /// <summary>
        /// Invoked by the WeaponFlowVisible setter only when the value actually changes; if null,
        /// nothing is notified.
        /// </summary>
        public Action UpdateWeaponFlow;//客户端自己制作流光的更新方法

        /// <summary>
        /// Combined with Type to form Key.
        /// </summary>
        public ulong Id;

        public string Name;


        public string ClothUrl;

        /// <summary>
        /// Feeds the fallback Mapping and ClothUrl in the fashionId setter; while it is empty, that
        /// setter stores the id but builds no paths.
        /// </summary>
        public string ModelID;

        public string Mapping;

        public float X { get; set; }

        public float Y { get; set; } 

        public float Face { get; set; }

        private byte _mountGrade;

		private uint _mountRatio;

        /// <summary>
        /// Starts true, so assigning true first does not fire UpdateWeaponFlow.
        /// </summary>
        private bool _WeaponFlowVisible = true;

        public string weaponUrl { get; private set; }

        public string weaponEffectUrl { get; private set; }

        public string wingModelUrl { get; private set; }

        public string wingMapping { get; private set; }

        private uint _mountId;
        public string mountUrl { get; private set; }
        public string mountMapping { get; private set; }

        public string mountBonePath { get; private set; }
        public string mountBonePath1 { get; private set; }

        //注意这个速度和升级增加的速度是分开的，这里暂时未被使用，考虑到人物加载时可能没算出基本速度，这里只记录下来，额外的速度计算都在AI里
        private float _mountSpeed;
        public float  MountSpeed
        {
            // With no mount id this reads 0 whatever speed was stored.
            get { return _mountId>0?_mountSpeed:0; }
            set { _mountSpeed = value; }
        }
        public float BuffMoveSpeedEndTime { get; set; }
        public float BuffMoveSpeedRate { get; set; }

		public byte mountType { get; private set; } 

        public uint mountEffect { get; private set; } 


        /// <summary>
        /// 增加判断如果是副本评价个人的角色，需要修改动作名
        /// </summary>
        public bool NeedActionReplace;

        /// <summary>
        /// Passed to DisplayCreater.getWeaponUrl and compared with 3 in the fashionId setter, so
        /// assign it before WeaponId and fashionId.
        /// </summary>
        public byte job;
        public Boolean NpcUseRoleMode;

        public byte MountStar;
        public byte Refine;

        /// <summary>
        /// 攻击距离乘地图格子距离的乘系数，这个乘完的结果乘1000就是攻击距离？
        /// </summary>
        public uint ChangeAttackRadio = 1;

		public uint MountId {
			set { 
				_mountId = value;
				// Zero clears speed, url, mapping and effect and skips the table lookup.
				if (_mountId <= 0)
				{
					MountSpeed = 0;
					mountUrl = null;
					mountMapping = null;
					mountEffect = 0;
					return;
				}
                
				SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(_mountId);
				mountType = sysMount.type;
				// The model url depends only on the row, so it is set even when the grade is zero.
				mountUrl = "Model/Monster/" + sysMount.model + "/Model/BIP.assetbundle";
                mountBonePath =sysMount.bone_path;
                mountBonePath1 = sysMount.bone_path1;
				// Per-grade arrays are indexed by grade minus one; e.g. MountGrade 3 reads index
				// 2, and a speed entry of 15000 gives MountSpeed 1.5.
				if (_mountGrade > 0)
				{
					int grade = _mountGrade - 1;
					if (sysMount.isDouble)//或者职业是战士过滤
					{
						// Rows flagged isDouble always read index 0, whatever the grade.
						grade = 0;
					}
                    MountSpeed = sysMount.speed[grade] / 10000f;
					mountMapping = "Model/Monster/" + sysMount.model + "/FBX/Materials/" + sysMount.mount_res[grade] + ".assetbundle";
					_mountRatio = (uint)(sysMount.model_ratio[grade]);
					// An empty effect array means no mount effect at any grade.
					if (sysMount.effect.Length > 0)
					{
						mountEffect = sysMount.effect[grade];
					}else
					{
						mountEffect = 0;
					}
				}else
				{
					// Grade zero keeps the model url but drops mapping, speed and effect and
					// resets the ratio to 1.
					mountEffect = 0;
					MountSpeed = 0;
					mountMapping = null;
					_mountRatio = 1;
				}
			} 

			get { return _mountId; }
		}

		/// <summary>
		/// 坐骑等级 零级取消坐骑
		/// </summary>
		/// <value>The mount grade.</value>
		public byte MountGrade {
			set
			{
				_mountGrade = value;
				if (_mountId <= 0)
				{
					mountUrl = null;
					mountMapping = null;
					return;
				}
				// Re-running the MountId setter makes the grade-dependent fields follow the new
				// grade, so setting MountId and MountGrade in either order ends with paths for the
				// current pair.
				MountId = _mountId;
			}
			
			get {return _mountGrade;}
		}
        /// <summary>
        /// 拥有者等级换算坐骑等级的比例
        /// </summary>
        /// <value>The mount ratio.</value>
		public uint MountRatio {
			// Direct assignments are replaced whenever MountId or MountGrade recomputes a nonzero
			// mount.
			set{_mountRatio = value;}
			get{return _mountRatio;}
		}

        /// <summary>
        /// 法宝飘带的显示状态 true 一直显示 false一直不显示
        /// </summary>
        public bool WeaponFlowVisible
        {

            set
            {
                // Returning on an unchanged value keeps repeated WeaponStar assignments from
                // refiring UpdateWeaponFlow.
                if (value == _WeaponFlowVisible)
                    return;

                _WeaponFlowVisible = value;

                if (UpdateWeaponFlow != null)
                {
                    UpdateWeaponFlow();
                }
            }

            get { return _WeaponFlowVisible; }
        }

        /// <summary>
        /// Filled by the WeaponId setter from the first skill on the weapon's SysClosetVo row.
        /// </summary>
        public int WeaponSpcID { get; private set; }

        public int[] WeaponSpcArg { get; private set; }

        private uint _weaponId;

        /// <summary>
        /// 设置武器
        /// </summary>
        public uint WeaponId
        {
            get { return _weaponId; }
            set
            {

                // Reset before the lookup, so a weapon without a usable skill does not keep the
                // previous weapon's values.
                WeaponSpcID = 0;
                WeaponSpcArg = null;

                _weaponId = value;

                // Players, the listed model display types and robot monsters get job-aware urls
                // from DisplayCreater; anything else gets a path built from the id, e.g. 1001
                // gives Model/Weapon/1001.assetbundle.
                if (this is PlayerVo || Type == DisplayType.PlayerModle || Type == DisplayType.ShowModel || Type == DisplayType.BabyModle || (this is MonsterVo && (this as MonsterVo).isRobot))
                {
                    this.weaponUrl = DisplayCreater.getWeaponUrl(_weaponId, job);
                    this.weaponEffectUrl = DisplayCreater.getWeaponEffectUrl(_weaponId);
                }
                else
                {
                    this.weaponUrl = "Model/Weapon/" + _weaponId.ToString() + ".assetbundle";
                }


                SysClosetVo closetVo = BaseDataMgr.instance.GetDataById<SysClosetVo>(_weaponId);
                // A missing row or a skill string shorter than three characters leaves WeaponSpcID
                // at 0 and WeaponSpcArg null.
                if (closetVo == null || closetVo.skill.Length < 3)
                {
                    return;
                }
                // Only the first integer parsed from the skill string is used as the skill id.
                SysSkillBaseVo skillVO = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)(StringUtils.GetStringToInt(closetVo.skill))[0]);
                if (skillVO != null)
                {
                    WeaponSpcID = skillVO.spcID;
                    WeaponSpcArg = skillVO.spcArg;
                }
            }
        }

        /// <summary>
        /// 设置时装
        /// </summary>
        public uint fashionId
        {
            get{return _fashionId;}
            set
            {
                _fashionId = value;
                // Reset on every assignment and set again only for a valid fashion when job is 3.
                NeedActionReplace = false;
                if (string.IsNullOrEmpty(ModelID))//装备optmode=true时，这里会发现角色数据还不完全
                    return;
                SysWardrobeVo fashionVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(_fashionId);
                // An unknown nonzero id is logged and then handled like id 0, falling back to the
                // ModelID paths.
                if (_fashionId > 0 && fashionVo == null)
                {
                    Debug.LogError("无效的fashionId：" + fashionId);
                }

                if (_fashionId > 0 && fashionVo != null)
                {
                    Mapping = "Model/Role/" + fashionVo.resource_id + "/FBX/Materials/" + fashionVo.print + ".assetbundle";
                    ClothUrl = "Model/Role/" + fashionVo.resource_id + "/Model/" + fashionVo.resource_id + ".assetbundle";
                    if (job == 3)
                    {
                        NeedActionReplace = true;
                    }
                }
                else
                {
                    // E.g. ModelID 100 gives Model/Role/100/FBX/Materials/10001.assetbundle.
                    Mapping = "Model/Role/" + ModelID + "/FBX/Materials/" + ModelID.ToString() + "01.assetbundle";
                    ClothUrl = "Model/Role/" + ModelID + "/Model/" + ModelID + ".assetbundle";
                }
            }
        }

        private uint _fashionId;

        /// <summary>
        /// Derived in the FashionStar setter from fashionId and the star count.
        /// </summary>
        public string FashionStrenEffectId { get; private set; }

        private byte _fashionStar;
        public byte FashionStar
        {
            set
            {
                _fashionStar = value;
                // Reads the current fashionId, so assign the fashion before its star; a later
                // fashionId change does not refresh this id.
                if (this is PlayerVo || Type == DisplayType.PlayerModle || Type == DisplayType.ShowModel || Type == DisplayType.BabyModle)
                {
                    FashionStrenEffectId = DisplayCreater.getFashionStrenEffectId(fashionId, _fashionStar);//根据fashionId和星数取特效id
                }
            }
            get { return _fashionStar; }
        }

        public string WeaponStrenEffectId { get; private set; }

        private byte _weaponStar;
        /// <summary>
        /// 武器等级控制流光特效
        /// </summary>
        public byte WeaponStar
        {
            get { return _weaponStar; }

            set
            {
                _weaponStar = value;
                // Only player-like displays drive the flow: stars 0 to 11 hide it and 12 or more
                // show it, reaching UpdateWeaponFlow through WeaponFlowVisible.
                if (this is PlayerVo || Type == DisplayType.PlayerModle || Type == DisplayType.ShowModel || Type == DisplayType.BabyModle)
                {
                    if (_weaponStar < 12)
                    {
                        WeaponFlowVisible = false;
                    }
                    else
                    {
                        WeaponFlowVisible = true;
                    }
                }
            }
        }

        private byte _wingStar;
        /// <summary>
        /// Stored only; unlike WingId it triggers no url update.
        /// </summary>
        public byte WingStar
        {
            set
            {
                _wingStar = value;
            }
            get { return _wingStar; }
        }

        private uint _wingId;//翅膀
        public uint WingId
        {
            get { return _wingId; }
            set
            {
                _wingId = value;
                // Only player-like displays get wing model and mapping urls from DisplayCreater.
                if (this is PlayerVo || Type == DisplayType.PlayerModle || Type == DisplayType.ShowModel || Type == DisplayType.BabyModle)
                {
                    this.wingModelUrl = DisplayCreater.getWingModelUrl(_wingId);
                    this.wingMapping = DisplayCreater.getWingMappingUrl(_wingId);
                }
            }
        }
        /// <summary>
        /// Checked against DisplayType values by the weapon, fashion-star, weapon-star and wing
        /// setters, and used in Key, so assign it before those.
        /// </summary>
        public int Type;
        public bool ChangedBody;
        public int ChangedTriggerType;
        public int ChangedTargetType;
        public uint ChangeId;
        public uint OrgFashionId;
        public uint OrgWeaponId;
        public uint OrgWingId;
        public uint OrgMountId;
        public byte OrgMountGrade;
        public virtual string Key
        {
            get
            {
                // E.g. Type 1 and Id 42 give "1_42"; subclasses may override it.
                return Type + "_" + Id;
            }
        }

        public  Action<BaseDisplay>  ModelLoadCallBack;
    }
}
