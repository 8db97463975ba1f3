/*
 * Builds the scene display for each kind of game entity and works out the asset paths those
 * displays use. Each Create method sets the entity Type on the value object and fills in its model
 * (ClothUrl) and material (Mapping) bundle paths from config table rows. It then builds the
 * matching display, calls SetVo and registers the display with AppMap.Instance; every vo field is
 * written before SetVo is called. SetMeVoChange, SetMeVoNoChange and SetPetChangeVo write a
 * transformed look or the player's own look into a PlayerVo, and the CheckChangeCard overloads
 * choose between them from the map type and the active buffs. DropDisplay shows ground drops and
 * owns a follow effect that it clears on Dispose.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.module.effect;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game;
using com.game.consts;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Buff;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using Com.Game.Module;
using com.u3d.bases.loader;
using Assets.Scripts.com.game.module.King;
using Com.Game.Module.Role;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.effect;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Declares no members, so it behaves exactly as MonsterDisplay.
    /// </summary>
    public class BossDisplay : MonsterDisplay
    {
    }

    /// <summary>
    /// Static factory and path helpers; the only state it holds is the drop id counter.
    /// </summary>
    class DisplayCreater
    {
        /// <summary>
        /// Callback for CreateFightSpiritObj: rolemodel stays null on the monster-model route and
        /// carries the built RoleDisplay on the role route.
        /// </summary>
        public delegate void FightAssetFinish(GameObject obj, RoleDisplay rolemodel = null);

        /// <summary>
        /// Next id handed out by CreateDrop, starting at 1000; being private and static, it only
        /// grows through CreateDrop and is shared by every drop in the process.
        /// </summary>
        private static UInt64 DropID = 1000;

	    /// <summary>
	    /// Checks the equipment table first, then the wardrobe table, and builds the model bundle
	    /// path from the row's resource_id; for example, resource_id 5 gives
	    /// Model/wing/5/Model/5.assetbundle. It returns an empty string, not null, when the id is
	    /// of neither kind or has no row.
	    /// </summary>
	    public static string getWingModelUrl(UInt32 wingId)
        {
		    if (GoodsConst.IsEquip(wingId))
            {
				SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
			    if (vo != null)
			    {
					return "Model/wing/" + vo.resource_id + "/Model/" + vo.resource_id + ".assetbundle";
			    }
		    }
			else if (GoodsConst.IsWardrobe(wingId))
		    {
				SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
				if (vo != null)
				{
					return "Model/wing/" + vo.resource_id + "/Model/" + vo.resource_id + ".assetbundle";
				}
		    }

		    return string.Empty;
	    }

	    /// <summary>
	    /// Same lookup as getWingModelUrl, but it points to the material bundle named by the row's
	    /// print field inside the resource folder; it returns an empty string on no match.
	    /// </summary>
	    public static string getWingMappingUrl(UInt32 wingId)
        {
		    if (GoodsConst.IsEquip(wingId))
		    {
			    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
			    if (vo != null)
			    {
				    return "Model/wing/" + vo.resource_id + "/FBX/Materials/" + vo.print + ".assetbundle";
			    }
		    }
			else if (GoodsConst.IsWardrobe(wingId))
		    {
				SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wingId);
				if (vo != null)
				{
					 return "Model/wing/" + vo.resource_id + "/FBX/Materials/" + vo.print + ".assetbundle";
				}
		    }
		    return string.Empty;
	    }

	    /// <summary>
	    /// Resolves the weapon model from the equipment or weapon-change table. When neither yields
	    /// a row it falls back to a default built from the job, since a byte concatenates as its
	    /// digits: job 2 gives Model/Weapon/20001.assetbundle. Unlike the wing helpers, it never
	    /// returns an empty string.
	    /// </summary>
	    public static string getWeaponUrl(UInt32 weaponId, byte job)
        {
		    if (GoodsConst.IsEquip(weaponId))
            {
			    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
			    if (vo != null)
			    {
				    return "Model/Weapon/" + vo.resource_id + ".assetbundle";
			    }
		    }
		    else if (GoodsConst.IsWeaponChange(weaponId))
		    {
			   SysWeaponChangeVo vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(weaponId);
			    if (vo != null)
			    {
				    return "Model/Weapon/" + vo.resource_id + ".assetbundle";
			    }
		    }

		    return "Model/Weapon/" + job + "0001.assetbundle";
	    }

	    // 武器特效
	    public static string getWeaponEffectUrl(uint weaponId)
        {
		    // The two tables test skin_effect differently: an equipment row needs a Length above
		    // 1, while a weapon-change row needs a positive number. Every other case returns null
		    // rather than an empty string.
		    if (GoodsConst.IsEquip(weaponId))
            {
			    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(weaponId);
			    if (vo != null && vo.skin_effect.Length > 1)
			    {
				    return "Effect/Weapon/" + vo.skin_effect + ".assetbundle";
			    }
		    }
		    else if (GoodsConst.IsWeaponChange(weaponId))
		    {
			    SysWeaponChangeVo vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(weaponId);
			    if (vo != null && vo.skin_effect > 0)
			    {
				    return "Effect/Weapon/" + vo.skin_effect + ".assetbundle";
			    }
		    }

		    return null;
	    }

	    // 时装强化特效
	    public static string getFashionStrenEffectId(UInt32 weaponId, byte star)
        {
		    string id = string.Empty;

		    return id;
	    }

	    //翅膀觉醒特效
        public static bool getWingAwakenEffectId(UInt32 wingId, byte star = 1)
        {
            return false;
        }

	    /// <summary>
	    /// On a pet-fight map the position is adjusted first. The vo is then typed ME, and the new
	    /// MeDisplay is stored in AppMap.Instance.me before SetVo, so anything reached through that
	    /// field during SetVo already sees the new display.
	    /// </summary>
	    public static void CreateMe(MeVo vo)
        {
		    if (vo == null) return;
            
            //是否组队战斗
            if (MapParser.Instance.isPetFightMap)
            {
                Assets.Scripts.com.game.module.TrumpFight.TrumpFightHelpClass.Instance.changeRolePos(vo);
                
            }
		    vo.Type = EntityConst.ME;
		    MeDisplay me;
            AppMap.Instance.me = me = new MeDisplay();
		    me.SetVo(vo);
		    AppMap.Instance.AddDisplay(me);
			// Keeps the player's root object alive across Unity scene loads; no other display
			// created here is marked this way.
			GameObject.DontDestroyOnLoad(me.GoBase);
		    me.SetEffectRun();
        }

	    // 初始化我的vo变身数据,场景切换这里也会调.
	    public static void InitMeVoChange(MeVo vo)
        {
		    // Resets the model to the job's base model before any transformation is reapplied.
		    vo.ModelID = vo.SysRoleBaseInfo.Model;
            // Only a transformation started by a skill survives this call. Any other one is
            // dropped and rebuilt below from buffs, so a trap transformation comes back only if
            // its buff is still present on an eligible map.
            if (vo.ChangedBody && vo.ChangedTriggerType == EntityConst.CHANGED_TRIGGER_TYPE_SKILL)
            {
			    // 技能类变身
			    SetMeVoChange(vo, vo.ChangeId);
            }
		    else
            {
			    // 技能是开始就有的
			    if (vo.ChangedBody)
			    {
				    vo.ChangedBody = false;
			    }

                // Buff ids held on the vo take precedence over the live buff list; they are used
                // once and then cleared, so the next call reads vo.Buffer instead.
                List<uint> pendingBuffIds = vo.BuffList;
                if (pendingBuffIds != null)
                {
                    CheckChangeCard(vo, pendingBuffIds);
                    vo.BuffList = null;
                }
                else
                {
                    // 地图变身卡检测
                    CheckChangeCard(vo);
                }
        	}
        }

        /**
	     * 设置变身数据 主角,(基于1.主角是npc角色这种假设, 2.主角只考虑变 宠物 ,npc 两种情况)
	     * 变身只换模型角色
	     */
	    public static void SetMeVoChange(PlayerVo vo, uint changeId, Action<BaseDisplay> callback = null)
        {
		    // Marks the vo transformed and resets the attack ratio to 1 before the NPC row decides
		    // the look.
		    vo.ChangedBody = true;
		    vo.ChangeId = changeId;
		    vo.ChangeAttackRadio = 1;

		    // For is_job rows, each positive id in change[0..2] is offset by the local player's
		    // job (MeVo.instance, not vo) minus one; for example, change[0] = 3001 with job 2
		    // gives fashion 3002. A zero fashion or wing falls back to the Org value, and
		    // change[3] and change[4] set the mount and its grade directly.
		    SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(vo.ChangeId);
		    if (npc != null && npc.is_job)
            {
			    uint fashionId = (uint)((npc.change[0] > 0) ? (npc.change[0] + MeVo.instance.job - 1) : npc.change[0]);
			    uint wingId = (uint)((npc.change[1] > 0) ? (npc.change[1] + MeVo.instance.job  - 1) : npc.change[1]);
			    // 变身npc职业配置为0时武器职业算法 可能有些变身效果不想改变武器所以配置为0 以外情况武器职业算法完全代替变身武器效果
			    uint weaponId = (uint)((npc.change[2] > 0) ? (npc.change[2] + MeVo.instance.job - 1) : npc.change[2]);
			    vo.fashionId = fashionId > 0 ? fashionId : vo.OrgFashionId;
			    vo.WingId = wingId > 0 ? wingId : vo.OrgWingId;
			    if (weaponId != 0)
			    {
				    vo.WeaponId = weaponId;
			    }
			    vo.MountId = (uint)(npc.change[3]);
			    vo.MountGrade = (byte)(npc.change[4]);
		    }
            else if (npc != null)
            {
			    // An id with no NPC row (a pet's, which a pet skill's change keeps over a change of
			    // map) skips this, and the figure keeps its model.
			    vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npc.model_url);
			    vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npc.print, npc.model_url);
			    vo.MountId = 0;
                vo.WingId = 0;
		    }

		    // Any other model_url, and a missing row, fall through to NPC_Model.
		    if (npc != null && npc.model_url == 2)
            {
			    // npc渲染模式是角色职业的话,可能还是要装换武器
			    vo.ChangedTargetType = EntityConst.CHANGED_TARGET_TYPE_NPC;
		    }
            else
            {
			    vo.ChangedTargetType = EntityConst.CHANGED_TARGET_TYPE_NPC_Model;
		    }

            // The callback is stored only when one is given, so a null argument keeps whatever
            // callback the vo already holds.
            if (callback != null)
            {
                vo.ModelLoadCallBack = callback;
            }
        }

	    /**
	     * 设置无变身数据,脱除变身状态,变回真实职业自己. 所有技能都是改的变身状态,在变回自己时,要还原一下玩家当前穿戴装备
	     */
	    public static void SetMeVoNoChange(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
		    // Undoes SetMeVoChange by rebuilding ClothUrl from the base model and copying every
		    // Org value back; for example, model 101 gives Model/Role/101/Model/101.assetbundle.
		    // Mapping, ChangeId and ChangedTargetType are not touched.
		    vo.ChangedBody = false;
		    vo.ChangeAttackRadio = 1;

		    vo.ModelID = vo.SysRoleBaseInfo.Model;
		    vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";

            // The fashion star is refreshed only for the local player, from the equipped fashion
            // slot, and is 0 when no fashion is worn; other players keep their current value.
            if (vo == MeVo.instance)
            {
                PCustomDataType.PEquipPos strenPos = Singleton<RoleMode>.Instance.GetEquipPos((int)EntityConst.EQUIP_FASHION);
                vo.FashionStar = 0;
                if (strenPos != null)
                {//穿戴时装
                    vo.FashionStar = (byte)strenPos.stren;
                }
            }

		    vo.fashionId = vo.OrgFashionId;
		    vo.WingId = vo.OrgWingId;
		    vo.WeaponId = vo.OrgWeaponId;
		    vo.MountId = vo.OrgMountId;
		    vo.MountGrade = vo.OrgMountGrade;
            // As in SetMeVoChange, a null callback leaves the stored one in place.
            if (callback != null)
            {
                vo.ModelLoadCallBack = callback;
            }
        }

	    // npc 设置最终转换模式
	    public static void SetPetChangeVo(PlayerVo vo, uint trumpId)
        {
            // The row is used directly, so trumpId must name an existing pet row. ChangedBody is
            // not set here; the caller does that.
            SysTrumpVo sysTrump = BaseDataMgr.instance.GetSysTrump(trumpId);
		    vo.ChangedTargetType = EntityConst.CHANGED_TARGET_TYPE_PET;
		    vo.ChangeId = trumpId;
		    vo.ClothUrl = "Model/Monster/" + sysTrump.model + "/Model/BIP.assetbundle";
		    vo.Mapping = "Model/Monster/" + sysTrump.model + "/FBX/Materials/" + sysTrump.trump_res + ".assetbundle";
	    }

	    // 脱下地上变身陷阱
	    public static bool CheckChangeCard(PlayerVo vo, Action<BaseDisplay> callback = null)
        {
		    // Collects the ids of the vo's current buffs and hands them to the list overload.
		    List<uint> buffArr = new List<uint>();
		    foreach (var v in vo.Buffer)
		    {
			    buffArr.Add(v.id);
		    }

		    return CheckChangeCard(vo, buffArr, callback);
	    }

        public static bool CheckChangeCard(PlayerVo vo, List<uint> buffList, Action<BaseDisplay> callback = null)
	    {
		    // Trap transformations apply only on SCENE_OF_SINGLE_4 and CROSS_SERVER_PVP maps.
		    // Elsewhere, or with no map loaded, an untransformed vo is reset to its own look and a
		    // transformed one is left alone; either way the method reports no model change.
		    if (MapParser.Instance.MapVo == null || (MapParser.Instance.MapVo.type != (int)MapType.SCENE_OF_SINGLE_4 && MapParser.Instance.MapVo.type != (int)MapType.CROSS_SERVER_PVP))
		    {
			    if (!vo.ChangedBody)
			    {
				    SetMeVoNoChange(vo, callback);
			    }
			    return false;
		    }

		    // Takes the first buff whose table row is a MONSTER_CHANGE_BUFF; when none matches,
		    // Find yields 0 and that id is passed on unchanged.
		    UInt32 buffId = buffList.Find((o) =>
		    {
			    SysBuffVo value = BaseDataMgr.instance.GetSysBuffVo(o);
			    if (value == null)
			    {
				    return false;
			    }
			    return value.type == (int)BuffType.MONSTER_CHANGE_BUFF;
		    });

		    return CheckChangeCard(vo, buffId, callback);
	    }

	    /// <summary>
	    /// Returns whether the shown model must be rebuilt. With a change buff, the vo takes the
	    /// pet in valueArray[0] and is marked a trap transformation. Without one, an active trap
	    /// transformation is reverted, and an untransformed vo just gets its own look reapplied; a
	    /// skill transformation without a buff is kept.
	    /// </summary>
	    public static bool CheckChangeCard(PlayerVo vo, uint buffId, Action<BaseDisplay> callback)
	    {
		    bool IsHaveBuff = true;

		    SysBuffVo petChangeBuff = BaseDataMgr.instance.GetSysBuffVo(buffId);
		    bool originChange = vo.ChangedBody;
		    bool modelChanged = false;

		    if (petChangeBuff != null)
		    {
			    // Saved before SetPetChangeVo overwrites ChangeId, so the old and the new pet can
			    // be compared.
			    uint originChangeId = vo.ChangeId;
			    SetPetChangeVo(vo, (uint)(petChangeBuff.valueArray[0]));
			    vo.ChangedBody = true;
			    vo.ChangedTriggerType = EntityConst.CHANGED_TRIGGER_TYPE_TRAP;

			    // For example, a vo already transformed into pet 7 whose buff names pet 7 again
			    // has originChange true and matching ids, so the result is false and no reload is
			    // requested.
			    modelChanged = !originChange || originChangeId != vo.ChangeId;
		    }
		    else if (petChangeBuff == null && vo.ChangedTriggerType == EntityConst.CHANGED_TRIGGER_TYPE_TRAP)
		    {
			    SetMeVoNoChange(vo, callback);
			    vo.ChangedBody = false;
			    // IsHaveBuff is always true here, so the result equals originChange: true only
			    // when the vo was transformed before the reset.
			    modelChanged = originChange == IsHaveBuff;
		    }
		    else if (petChangeBuff == null && !vo.ChangedBody)
		    {
			    SetMeVoNoChange(vo, callback);
		    }

		    return modelChanged;
	    }



	    /// <summary>
	    /// Builds another player's display. An untransformed player gets the base role model path,
	    /// while a transformed one keeps the URLs already on the vo. Players with IsFollowLove get
	    /// a FollowLovePlayer bound to the display.
	    /// </summary>
	    public static PlayerDisplay CreatePlayer(PlayerVo vo)
        {
            if (vo == null)return null;

            //是否组队战斗
            if (MapParser.Instance.isPetFightMap)
            {
                Assets.Scripts.com.game.module.TrumpFight.TrumpFightHelpClass.Instance.changeRolePos(vo);

            }

		    vo.Type = EntityConst.OTHER_ROLE;			// 自己和其他玩家是一样的数据格式,先统一设成其他玩家
		    PlayerDisplay player = new PlayerDisplay();
		    vo.ModelID = vo.SysRoleBaseInfo.Model;

            if (!vo.ChangedBody)
            {
			    vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
			    // 别名master上的gm_test表里没有fashion_id和weapon_id这2个字段
			    vo.fashionId = vo.fashionId;
		    }

		    // Runs before SetVo, so SetVo sees the adjusted X and Y.
		    checkAndChangePlayerPos(player, vo);

		    player.SetVo(vo);
		    AppMap.Instance.AddDisplay(player);

		    // 跟随玩家
		    if (vo.IsFollowLove)
		    {
			    // AddMissingComponent reuses an existing FollowLovePlayer instead of adding a
			    // second one.
			    FollowLovePlayer followPlayer = NGUITools.AddMissingComponent<FollowLovePlayer>(player.GoBase);
			    followPlayer.player = player;
		    }

		    return player;
        }


        /// <summary>
        /// Places the figure at the centre of its tile; for example, tile x 4 becomes (4 + 0.5) *
        /// TILE_PIXEL_WIDTH. HP is fixed at 100 of 100 and the role model path is built as for
        /// players, with no overlap adjustment.
        /// </summary>
        public static MonumentDisplay CreateMonumentDisplay(PCustomDataType.PMonument monument)
        {
            PlayerVo vo = MonumentDisplay.GetPlayerVoByMonumentVO(monument);
            vo.X = (monument.x + 0.5f)*MapProxy.TILE_PIXEL_WIDTH;
            vo.Y = (monument.y + 0.5f) * MapProxy.TILE_PIXEL_WIDTH;
            vo.CurHp = 100;
            vo.Hp = 100;
            vo.Type = EntityConst.MONUMENT_ROLE;

            //买碑中心的npc
            MonumentDisplay player = new MonumentDisplay();

            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            // 别名master上的gm_test表里没有fashion_id和weapon_id这2个字段
            vo.fashionId = vo.fashionId;

            player.SetVo(vo);
            AppMap.Instance.AddDisplay(player);



            return player;
        }

        public static KingDisplay CreateKingDisplay(PCustomDataType.PKingFigure king, float x, float y)
        {
            // Only one king figure is kept: an existing one is disposed and the field cleared
            // before the new one is built.
            if (AppMap.Instance._KingDisplay != null)
            {
                AppMap.Instance._KingDisplay.Dispose();
                AppMap.Instance._KingDisplay = null;
            }
            PlayerVo vo = KingDisplay.GetPlayerVoByKingVO(king);
            vo.X = x;
            vo.Y = y;
            vo.CurHp = 100;
            vo.Hp = 100;
            vo.Type = EntityConst.KING_ROLE;

            KingDisplay player = new KingDisplay();

            vo.ModelID = vo.SysRoleBaseInfo.Model;
            
            vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
            vo.fashionId = vo.fashionId;

            // Kept as the vo's ModelLoadCallBack. It casts the display it receives to KingDisplay,
            // hides the title object and the name label, and then lets KingMode check the NPC
            // body.
            vo.ModelLoadCallBack = (BaseDisplay go) =>{
                ((go as KingDisplay).Controller as BaseControler).GoTitle.SetActive(false);
                (go as KingDisplay).Controller.SetGoNameVisible(false);
                Singleton<KingMode>.Instance.CheckHideNpcBody();
            };
            player.SetVo(vo);
            AppMap.Instance.AddDisplay(player);

            return player;
        }

        public static GuildTemperanceDisplay CreateGuildTemperanceDisplay(uint level)
        {
            // Returns null without rebuilding when the current figure already has the requested
            // level; a different level disposes the old figure first.
            if (AppMap.Instance.GuildTemperance != null)
            {
                if (AppMap.Instance.GuildTemperance.GetMeVoByType<PlayerVo>().Level == level) return null;
                AppMap.Instance.GuildTemperance.Dispose();
                AppMap.Instance.GuildTemperance = null;
            }
            PlayerVo vo = GuildTemperanceDisplay.GetPlayerVo(level);
            vo.X = 20.845507f;
            vo.Y = 18.356491f;
            vo.CurHp = 100;
            vo.Hp = 100;
            vo.Type = EntityConst.GUILD_ROLE;

            //Npc
            GuildTemperanceDisplay player = new GuildTemperanceDisplay();

            player.SetVo(vo);
            AppMap.Instance.AddDisplay(player);

            return player;
        }
        /**
         *跟随玩家 
         * 
         */
	    public static FollowDisplay CreateFollow(PlayerVo vo)
        {
            // A material path already on the vo is kept; only a missing one defaults to the base
            // model's 01 material, so model 101 gives .../FBX/Materials/10101.assetbundle.
            if (vo == null) return null;
		    vo.Type = EntityConst.FOLLOW_ROLE;
		    FollowDisplay player = new FollowDisplay();
		    vo.ModelID = vo.SysRoleBaseInfo.Model;
		    vo.ClothUrl = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/Model/" + vo.SysRoleBaseInfo.Model + ".assetbundle";
		    if (vo.Mapping == null)
		    {
			    vo.Mapping = "Model/Role/" + vo.SysRoleBaseInfo.Model + "/FBX/Materials/" + vo.SysRoleBaseInfo.Model + "01.assetbundle";
		    }

		    player.SetVo(vo);
		    AppMap.Instance.AddDisplay(player);

		    return player;
        }

        /// <summary>
        /// The vo must be a TrumpVo because it is cast directly. The model id and material come
        /// from its SysTrump row, giving the same paths that SetPetChangeVo builds.
        /// </summary>
        public static PetDisplay CreatePet(DisplayVo vo)
        {
            PetDisplay player = new PetDisplay();
            vo.Type = EntityConst.PET_ROLE;
            vo.job = 20;

            vo.ModelID = ((TrumpVo)vo).SysTrump.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + ((TrumpVo)vo).SysTrump.trump_res + ".assetbundle";

            player.SetVo(vo);
            AppMap.Instance.AddDisplay(player);

            return player;
        }

        /// <summary>
        /// With AddScene false the display is built and given its vo but not registered with the
        /// map, which is left to the caller.
        /// </summary>
        public static GuardDisplay CreateGuard(GuardVo vo,bool AddScene = true)
        {
            GuardDisplay player = new GuardDisplay();
            vo.Type = EntityConst.GUARD_ROLE;
            vo.job = 30;

            vo.ModelID = vo.SysGuardVo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysGuardVo.print + ".assetbundle";

            player.SetVo(vo);
            if(AddScene)
                AppMap.Instance.AddDisplay(player);

            return player;
        }

        /// <summary>
        /// Same pattern as CreateGuard, using the convoy row for the model and material.
        /// </summary>
        public static ElfDisplay CreateElf(ElfVo vo,bool AddScene = true)
        {
            ElfDisplay player = new ElfDisplay();
            vo.Type = EntityConst.ELF_ROLE;

            vo.ModelID = vo.ConvoyVo.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.ConvoyVo.print + ".assetbundle";

            player.SetVo(vo);
            if(AddScene)
            AppMap.Instance.AddDisplay(player);

		    return player;
        }
        /// <summary>
        /// Returns null for a null vo, or for an id with no NPC row, after Type has already been
        /// set. Job NPCs take gear ids from the local player's job as in SetMeVoChange, but a zero
        /// id is stored as 0 here instead of falling back to an Org value.
        /// </summary>
        public static NpcDisplay CreateNpc(DisplayVo vo)
        {
            // 数据错误(策划配置了npc 地图上却创建不出来)
            if (vo == null)return null;

            vo.Type = EntityConst.NPC;
            NpcDisplay npc = new NpcDisplay();

            SysNpcVo npcMo = BaseDataMgr.instance.GetNpcVoById(vo.Id);
            if (npcMo == null)
            {
                return null;
            }
            vo.ModelID = npcMo.model.ToString();

            if (npcMo.is_job)
            {
                uint fashionId = (uint)((npcMo.change[0] > 0) ? (npcMo.change[0] + MeVo.instance.job - 1) : npcMo.change[0]);
                uint wingId = (uint)((npcMo.change[1] > 0) ? (npcMo.change[1] + MeVo.instance.job  - 1) : npcMo.change[1]);
                uint weaponId = (uint)((npcMo.change[2] > 0) ? (npcMo.change[2] + MeVo.instance.job - 1) : npcMo.change[2]);
                vo.fashionId = fashionId;
                vo.WingId = wingId;
                vo.WeaponId = weaponId;
                vo.MountId = (uint)(npcMo.change[3]);
                vo.MountGrade = (byte)(npcMo.change[4]);
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcMo.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcMo.print, npcMo.model_url);
            }

            vo.NpcUseRoleMode = (npcMo.model_url == 2);
            vo.Name = npcMo.name;
            npc.SetVo(vo);
            AppMap.Instance.AddDisplay(npc);

            return npc;
        }

        /// <summary>
        /// Same as CreateNpc, but the row is read by NpcId and vo.Type is left as the caller set
        /// it.
        /// </summary>
        public static ServerNpcDisplay CreateServerNpc(NpcVo vo)
        {
            if (vo == null) return null;

            ServerNpcDisplay npc = new ServerNpcDisplay();

            SysNpcVo npcMo = BaseDataMgr.instance.GetNpcVoById(vo.NpcId);
            if (npcMo == null)
            {
                return null;
            }
            vo.ModelID = npcMo.model.ToString();

            if (npcMo.is_job)
            {
                uint fashionId = (uint)((npcMo.change[0] > 0) ? (npcMo.change[0] + MeVo.instance.job - 1) : npcMo.change[0]);
                uint wingId = (uint)((npcMo.change[1] > 0) ? (npcMo.change[1] + MeVo.instance.job  - 1) : npcMo.change[1]);
                uint weaponId = (uint)((npcMo.change[2] > 0) ? (npcMo.change[2] + MeVo.instance.job  - 1) : npcMo.change[2]);
                vo.fashionId = fashionId;
                vo.WingId = wingId;
                vo.WeaponId = weaponId;
                vo.MountId = (uint)(npcMo.change[3]);
                vo.MountGrade = (byte)(npcMo.change[4]);
            }
            else
            {
                vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID, npcMo.model_url);
                vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID, npcMo.print, npcMo.model_url);
            }

            vo.NpcUseRoleMode = (npcMo.model_url == 2);
            vo.Name = npcMo.name;
            npc.SetVo(vo);
            AppMap.Instance.AddDisplay(npc);

            return npc;
        }

        /// <summary>
        /// Each trap starts with the empty teleport model. World-boss traps and the listed collect,
        /// change, door and guild-building types switch to the monster model named by res. Their
        /// material is the print bundle when print is positive, otherwise res followed by 00, so
        /// res 2001 gives 200100. All other types keep the empty model and no Mapping.
        /// </summary>
        public static TrapDisplay CreateTrap(TrapVo vo)
        {
            if (vo == null) return null;
            vo.Type = EntityConst.TRAPS_ROLE;

            TrapDisplay monster = new TrapDisplay();
            vo.ClothUrl = "Model/Teleport/Empty.assetbundle";
            if ( vo.SysTrapVo.type == (int)TrapsTypeEnum.OTHER_WORLD_BOSS ||
                 vo.SysTrapVo.type == (int)TrapsTypeEnum.WORLD_BOSS)
            {
                vo.ClothUrl = "Model/Monster/" + vo.SysTrapVo.res + "/Model/BIP.assetbundle";
                if(vo.SysTrapVo.print <= 0){
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.res +"00"+ ".assetbundle";
                }
                else{
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print +".assetbundle";
                }
            }
            else if (vo.SysTrapVo.type == (int)TrapsTypeEnum.TRAP_TYPE_MONSTER_COLLECT || 
                    vo.SysTrapVo.type == (int)TrapsTypeEnum.TRAP_TYPE_CHANGE ||		//变身陷阱
                 (
                     vo.SysTrapVo.type == (int)TrapsTypeEnum.TRAP_TYPE_DOOR||
                     vo.SysTrapVo.type == (int)TrapsTypeEnum.CROSS_SOUL_PEAK||
                     vo.SysTrapVo.type == (int)TrapsTypeEnum.EXIT_BESIDE_GUILD_BUILD||
                     vo.SysTrapVo.type == (int)TrapsTypeEnum.ADD_HP_BESIDE_GUILD_BUILD
                 )
                )
            {
                vo.ClothUrl = "Model/Monster/" + vo.SysTrapVo.res + "/Model/BIP.assetbundle";
                if (vo.SysTrapVo.print <= 0)
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.res + "00.assetbundle";
                }
                else
                {
                    vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print + ".assetbundle";
                }
            }
            monster.SetVo(vo);
            AppMap.Instance.AddDisplay(monster);

            return monster;
        }

        public static MapPointDisplay CreateMapPoint(DisplayVo vo)
        {
            if(vo == null)return null;
            vo.Type = EntityConst.MAP_POINT;

            MapPointDisplay monster = new MapPointDisplay();

            monster.SetVo(vo);
            AppMap.Instance.AddDisplay(monster);
            return monster;
        }

        /// <summary>
        /// Only a MonsterVo yields a display; any other DisplayVo returns null after its Type has
        /// already been set to MONSTER.
        /// </summary>
        public static MonsterDisplay CreateMonster(DisplayVo vo)
        {
            if (vo == null) return null;
            vo.Type = EntityConst.MONSTER;

            MonsterVo mVo = vo as MonsterVo;
            if (mVo != null)
            {
                MonsterDisplay monster = MonsterDisplay.CreateMonster(mVo);
			    AppMap.Instance.AddDisplay(monster);
			    return monster;
            }

            return null;
        }

        /// <summary>
        /// Same as CreateMonster, but built through MonsterDisplay.CreateNpcToMonster.
        /// </summary>
        public static MonsterDisplay CreateNpcToMonster(DisplayVo vo)
        {
            if (vo == null) return null;
            vo.Type = EntityConst.MONSTER;

            MonsterVo mVo = vo as MonsterVo;
            if (mVo != null)
            {
                MonsterDisplay monster = MonsterDisplay.CreateNpcToMonster(mVo);

                AppMap.Instance.AddDisplay(monster);
                return monster;
            }

            return null;
        }

	    /// <summary>
	    /// The map's z becomes the vo's Y. The load callback scales the model to 2 and gives
	    /// MapControl a start point shifted by -0.3 in x and +0.3 in z, plus the end point (x, 0,
	    /// z). autoPick defaults to false here but to true in CreateDrop.
	    /// </summary>
	    public static BaseDisplay CreateMoneyDrop(int num, float x, float z, bool autoPick = false)
        {
		    return CreateDrop(new DisplayVo
			    {
				    Type = EntityConst.MONEY_DROP,
				    // 9 前两位表示 事物的类型 900 代表货币 ，00002代表钱  amount 表示钱的数量 
				    Name = EntityConst.MONEY_DROP + EntityConst.MONEY_SPLIT_CHAR + RewardConst.MONEY + EntityConst.MONEY_SPLIT_CHAR + num,
				    X = x,
				    Y = z,
				    ModelLoadCallBack = (BaseDisplay display) =>
				    {
					    if (display.GoBase != null)
						    display.GoBase.transform.localScale = new Vector3(2, 2, 2);

					    Singleton<MapControl>.Instance.CreateDropCallBack(display, new Vector3(x - 0.3f, 0, z + 0.3f),
						    new Vector3(x, 0, z));
				    }
			    },
			    autoPick);
			    
	    }


        public static BaseDisplay CreateDrop(DisplayVo vo, bool autoPick = true)
        {
                if (vo == null) return null;

                DropDisplay dropMonster = new DropDisplay();
                dropMonster.cannotAutoPick = !autoPick;

                if (vo != null)
                {
                    // Each drop takes the current counter and advances it, so the first drop gets
                    // 1000 and the next 1001.
                    vo.Id = DropID++;
                    
                    // REWARD, DROP_BOX and MONEY_DROP each have their own goods bundle; any other
                    // Type uses the remaining bundle.
                    if (vo.Type == EntityConst.REWARD)
                    {
                        vo.ClothUrl = "Model/Goods/100004/Model/BIP.assetbundle";
                    }
                    else if (vo.Type == EntityConst.DROP_BOX)
                    {
                        vo.ClothUrl = "Model/Goods/100006/Model/BIP.assetbundle";
                    }
                    else if (vo.Type == EntityConst.MONEY_DROP)
                     {
				vo.ClothUrl = "Model/Goods/900002/Model/BIP.assetbundle";
                   }
                    else
                    {
                        vo.ClothUrl = "Model/Goods/600005/Model/BIP.assetbundle";
                    }

                  }
                // Every drop gets the same ModelID whatever its Type.
                vo.ModelID = "100001";
                dropMonster.SetVo(vo);
                AppMap.Instance.AddDisplay(dropMonster);

                return dropMonster;
        }

	    /// <summary>
	    /// Converts the spawn point to tile coordinates and scans the other players that have a
	    /// controller. A player counts as a clash only when its world x and z exactly equal vo.X
	    /// and vo.Y. On a clash the spawn moves to the tile returned by getArround, or stays put if
	    /// that returns null, and gets a random offset: tile 5 lands between 5 and 5.99 times
	    /// TILE_PIXEL_WIDTH.
	    /// </summary>
	    private static void checkAndChangePlayerPos(PlayerDisplay display, PlayerVo vo)
        {
		    int x = (int) (vo.X * MapProxy.X_CHANGE_TO_TILE);
		    int y = (int) (vo.Y * MapProxy.X_CHANGE_TO_TILE);

		    bool isSame = false;
		    IList<PlayerDisplay> players= AppMap.Instance.playerList;
		    foreach (PlayerDisplay player in players)
		    {
			    if (player != display && player.Controller != null)
			    {
				    Vector3 pos = player.Controller.transform.position;
				    if (pos.x != vo.X || pos.z != vo.Y) continue;

				    int playerX = (int) (pos.x * MapProxy.X_CHANGE_TO_TILE);
				    int playerY = (int) (pos.z * MapProxy.X_CHANGE_TO_TILE);
				    if (playerX == x && playerY == y)
				    {
					    isSame = true;
					    break;
				    }
			    }
		    }

		    if (isSame)
		    {
			    Node tmpNode = AutoRoad.intance.GetAstar().getArround(x, y);
			    if (tmpNode != null)
			    {
				    x = tmpNode.x;
				    y = tmpNode.y;
			    }

			    vo.X = (x + UnityEngine.Random.Range(0.0f, 0.99f))*MapProxy.TILE_PIXEL_WIDTH;
			    vo.Y = (y + UnityEngine.Random.Range(0.0f, 0.99f))*MapProxy.TILE_PIXEL_WIDTH;
		    }
	    }



	    /// <summary>
	    /// Route 1 loads a monster model and its material through BatchLoader and passes back only
	    /// the object. Any other route builds a RoleDisplay for one of three ids, each with its own
	    /// job and fixed role id, and passes the RoleDisplay along. For any other id no role is
	    /// created and callback is not invoked.
	    /// </summary>
	    public static void CreateFightSpiritObj(SysFightAwakeVo vo, FightAssetFinish callback)
        {
		    if (vo.route == 1)
		    {
			    string roleAssetUrl = "Model/Monster/" + vo.model + "/Model/BIP.assetbundle";
			    string mappingAssetUrl = "Model/Monster/" + vo.model + "/FBX/Materials/" + vo.res + ".assetbundle";
			    BatchLoader.LoadUnit(roleAssetUrl, mappingAssetUrl, (GameObject o) =>
				    {
					    callback(o);
				    });
		    }
		    else
		    {
			    RoleDisplay RoleModel = new RoleDisplay();
				if (vo.id == 10001)
				{
					RoleModel.CreateRole((int)JobConst.swordman, 1001, 0, 0, 0, 0, 0, (o) =>
					{
						callback(o,RoleModel);
					},1);
				}
				else if (vo.id == 10002)
				{
					RoleModel.CreateRole((int)JobConst.hunter, 1002, 0, 0, 0, 0, 0, (o) =>
					{
						callback(o,RoleModel);
					},1);
				}
				else if (vo.id == 10003)
				{
					RoleModel.CreateRole((int)JobConst.magic, 1003, 0, 0, 0, 0, 0, (o) =>
					{
						callback(o,RoleModel);
					},1);
				}
		    }
	    }
    }

    /// <summary>
    /// Drops get a plain BaseControler and a disabled collider, and keep their follow effect so
    /// that Dispose can clear it.
    /// </summary>
    public class DropDisplay : PlayerDisplay
    {
        /// <summary>
        /// Set in AddScript only when auto-pickup is allowed; null otherwise and after Dispose.
        /// </summary>
        private EffectControler _dropThingEffect;

        protected override string SortingLayer { get { return LayerConst.PLAYER; } }

        /// <summary>
        /// Returns early when a BaseControler is already present, so setup happens at most once.
        /// GoCloth must carry a BoxCollider, because it is disabled without a check.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<BaseControler>() != null) return;

            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
            ActionEventController existingActionEventController = GoCloth.GetComponent<ActionEventController>();
            // Reuses an ActionEventController already on the cloth object, so a second one is
            // never added.
            Controller.ActionEventController = existingActionEventController != null ? existingActionEventController : GoCloth.AddComponent<ActionEventController>();
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;

            // 需求：不是自动拾取的掉落物奖励UI不需要有光效
            if (!cannotAutoPick)
            {


                // The effect arrives through this callback. If GoBase is gone by then, the effect
                // is cleared at once; otherwise it is tied to the local player's skill controller,
                // so AppMap.Instance.me must exist at that point.
                EffectMgr.Instance.CreateMainFollowEffect("20031", GoBase, Vector3.zero, true, null, (GameObject effectObj) =>
                {
                    if (effectObj != null)
                    {
                        _dropThingEffect = effectObj.GetComponent<EffectControler>();
                        if (GoBase == null)
                        {
                            _dropThingEffect.Clear(true);
                            _dropThingEffect = null;
                            return;
                        }

                        _dropThingEffect.Effect.SkillController = AppMap.Instance.me.Controller.SkillController;
                    }
                });
            }

        }

        /// <summary>
        /// Clears the effect, if any, and drops the reference before the base Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (_dropThingEffect != null)
            {
                _dropThingEffect.Clear(true);
            }
            _dropThingEffect = null;
            
            base.Dispose();
        }
    }
}
