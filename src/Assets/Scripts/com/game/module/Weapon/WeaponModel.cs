/*
 * Singleton store of the player's owned weapons (PWeapon entries) plus lookups into the static
 * config tables for weapons, forging and eating. Server message handlers find an entry by id,
 * change its fields, then call DataUpdate with UPDATE_LIST so that views subscribed to dataUpdated
 * can refresh. Forge config ids and indexes into a weapon's str array both use grade*10 + level.
 * The red-dot flag behind ShowTips is cached and only recomputed on the next read after
 * activeConditionChanged marks it dirty.
 */
using Assets.Scripts.com.game.consts;
using com.game.cmd;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.Bag;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.com.game.module.Weapon{

    using WeaponSoul =   List<UInt32>;
    using EatList = List<UInt32>;
    public class WeaponModel : BaseMode<WeaponModel>{

        /// <summary>
        /// Event codes passed to DataUpdate and DataUpdateWithParam; listeners such as WeaponRefine
        /// switch on them.
        /// </summary>
        public const int SELECT_ITEM = 0;
        public const int UPDATE_LIST = 1;
		public const int FORGE_FAIL = 2;
	    public const int UPDATE_REFINE_AUTO_STOP = 3;

		/// <summary>
		/// Stays null until addToWeaponList or updateWeaponList runs; getPWeaponById treats null as
		/// owning nothing.
		/// </summary>
		public List<PCustomDataType.PWeapon> weaponList;

		public override bool ShowTips {
			get {
				return showActiveTips;
			}
		}

		/// <summary>
		/// Starts dirty so that the first read of showActiveTips computes the value.
		/// </summary>
		private bool _activeConditionChanged = true;
		/// <summary>
		/// Returns a cached result that stays stale until activeConditionChanged is called.
		/// </summary>
		public bool showActiveTips{
			get{
				if(_activeConditionChanged){
					_showActiveTips = checkActiveCondition();
					_activeConditionChanged = false;
				}
				return _showActiveTips;
			}
		}
		
		private bool _showActiveTips;
	    public bool _InitItem=false;
		/// <summary>
		/// True as soon as any weapon of the current job is unowned and its soul count in the bag
		/// is enough; false for an empty list.
		/// </summary>
		private bool checkActiveCondition(){
			List<SysWeaponChangeVo> jobWeapons = getWeaponListByJob(MeVo.instance.job);

			foreach(var v in jobWeapons){
				var w = getPWeaponById(v.id);

				if(w == null && checkSoulIsEnough(v)){
					return true;
				}
			}

			return false;
		}
        /// <summary>
        /// Checks three fixed pairs of goods ids in order, and the first pair fully present wins
        /// with 1, 2 or 3; otherwise 0. The result is used as a SysWeaponEat id, with 0 meaning
        /// none.
        /// </summary>
        private uint CheckTitleByte(List<uint> HaveGoods)
	    {
	        uint result = 0;

            if (HaveGoods.Contains(300230) && HaveGoods.Contains(300232))
                result = 1;

            else if (HaveGoods.Contains(300231) && HaveGoods.Contains(300234))
                result = 2;

		    else if (HaveGoods.Contains(300233) && HaveGoods.Contains(300235))
			    result = 3;

            else
                result = 0;

	        return result;
	    }

        /// <summary>
        /// For the weapon with this id, each nonzero eatList entry is looked up as an item and its
        /// attr parsed into (attribute type, value), giving one line each. If CheckTitleByte finds
        /// a pair, a name line and its attribute bonuses follow. An empty eatList gives a fixed
        /// placeholder text, and an unknown id gives an empty string.
        /// </summary>
        public string AttrInfo(uint id)
        {

            string Attrstr = string.Empty;string TitleName = string.Empty; string TitleAdd = string.Empty;
            foreach (var item in Singleton<WeaponModel>.Instance.weaponList)
            {
                if (item.id == id)
                {
                    var eatList = item.eatList;
                    var TitleIndex = CheckTitleByte(eatList);
                    for (int i = 0; i < eatList.Count; i++)
                    {
                        if (eatList[i] != 0)
                        {
                            SysItemVo NeedEatItem = BaseDataMgr.instance.GetDataById<SysItemVo>(eatList[i]);
                            var nums = StringUtils.GetArrayStringToInt(NeedEatItem.attr);
                            Attrstr += string.Format("{0}：+{1}", VoUtils.GetRoleAttr(nums[0]),nums[1]) + "\n";
                        }
                    }

                    if (TitleIndex != 0)
                    {
                        var TitleInfo = BaseDataMgr.instance.GetDataById<SysWeaponEat>(TitleIndex);
                        TitleName = "契约：" + TitleInfo.name + "\n";
                        foreach (var Title in TitleInfo.attr)
                        {
                            // Config values are in hundredths of a percent; for example, 250
                            // becomes "2.5%".
                            TitleAdd += (string.Format("{0}：+{1}", VoUtils.GetRoleAttr((int)Title[0]), Title[1] * 0.01 + "%"));
                        }
                    }
                    else
                    {
                       TitleName = string.Empty; TitleAdd = string.Empty;
                    }

                    if (eatList.Count < 1)
                    {
                        Attrstr = "暂无噬武属性";
                    }
                }
            }
            return Attrstr + TitleName + TitleAdd;
        }

		/// <summary>
		/// Compares the bag count of soul_id with compound_soul; for example, needing 30 and
		/// holding 30 returns true.
		/// </summary>
		public bool checkSoulIsEnough(SysWeaponChangeVo vo){
			uint needGoodsId = vo.soul_id;
	        uint compoundSoul = vo.compound_soul;
	        int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoodsId);
            if(count >= compoundSoul){
				return true;
			} return false;
		}

	    public void activeConditionChanged()
	    {
	        _activeConditionChanged = true;
	    }

		/// <summary>
		/// One pass marks putOnId as equipped and takeOffId as unequipped. If both ids are equal,
		/// only the first branch matches and the weapon ends equipped.
		/// </summary>
		public void updateWearWeapon(uint putOnId, uint takeOffId){

			foreach(var v in weaponList){
				if(v.id == putOnId){
					v.isEquip = 1;
				}else if(v.id == takeOffId){
					v.isEquip = 0;
				}
			}

			this.DataUpdate(UPDATE_LIST);
		}

		public void updateWeapon(WeaponRefineMsg_95_5 msg){

		 	var p  = Singleton<WeaponModel>.Instance.getPWeaponById(msg.weaponId);
			p.refineLvl = msg.refineLvl;

			this.DataUpdate(UPDATE_LIST);
		}

		public void updateWeapon(WeaponTakeoffMsg_95_7 msg){
		 	var p  = getPWeaponById(msg.takeoffId);
			if(p != null){
				p.isEquip = 0;
				this.DataUpdate(UPDATE_LIST);
			}
		}

		/// <summary>
		/// The forge level and exp restart at 0 because forge progress is counted within the new
		/// grade.
		/// </summary>
		public void updateWeaponUpgrade(WeaponUpgradeMsg_95_4 msg){

			var p  = Singleton<WeaponModel>.Instance.getPWeaponById(msg.weaponId);
			if(p != null){
				p.grade = msg.grade;
				p.forgeLvl = 0;
				p.forgeExp = 0;

				this.DataUpdate(UPDATE_LIST);
			}		
		}

		public void updateWeaponForge(WeaponForgeMsg_95_3 msg){
			var p  = Singleton<WeaponModel>.Instance.getPWeaponById(msg.weaponId);
			if(p != null){
				p.forgeLvl = msg.forgeLvl;
				p.forgeExp = msg.forgeExp;

				this.DataUpdate(UPDATE_LIST);
			}
		}

		/// <summary>
		/// A one-key forge reply updates the same two fields as a single forge.
		/// </summary>
		public void updateWeaponForge(WeaponOneKeyForgeMsg_95_8 msg){
			var p  = Singleton<WeaponModel>.Instance.getPWeaponById(msg.weaponId);
			if(p != null){
				p.forgeLvl = msg.forgeLvl;
				p.forgeExp = msg.forgeExp;

				this.DataUpdate(UPDATE_LIST);
			}
		}
       
        public void updateWeaponEat(WeaponEatMsg_95_9 msg)
        {
            var p = Singleton<WeaponModel>.Instance.getPWeaponById(msg.weaponId);
            if (p != null)
            {
                // Appends without checking for duplicates, so a repeated goods id shows up twice
                // in AttrInfo.
                p.eatList.Add(msg.goodsId);
                this.DataUpdate(UPDATE_LIST);
            }
        }

	    /// <summary>
	    /// Changes no data; it only broadcasts code 3 so WeaponRefine leaves auto mode.
	    /// </summary>
	    public void updateAutoStop()
	    {
	        this.DataUpdate(UPDATE_REFINE_AUTO_STOP);
	    }

	    /// <summary>
	    /// A null list is ignored. The first list becomes weaponList itself, and later lists are
	    /// appended without merging by id.
	    /// </summary>
	    public void addToWeaponList(List<PCustomDataType.PWeapon> list){

			if(list == null){
				return;
			}
			if(weaponList == null){
				weaponList = list;
			}else if(list != null){
				weaponList.AddRange(list);
			}
			this.DataUpdate(UPDATE_LIST);
		}

		/// <summary>
		/// Replaces the whole list; passing null makes every getPWeaponById call return null.
		/// </summary>
		public void updateWeaponList(List<PCustomDataType.PWeapon> list){
			this.weaponList = list;
			this.DataUpdate(UPDATE_LIST);
		}

		public string getGradeLevelName(int grade, int level){
			// For example, grade 2 and level 3 give id 23; ids stay distinct only while level is
			// below 10.
			uint id = (uint)(grade * 10 + level);

			var vo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>(id);

			return vo.name;
		}

		public uint getForgeNeedSoul(int grade, int level){
			uint id = (uint)(grade * 10 + level);

			var vo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>(id);

            return vo.need_soul;
		}

		public uint getCurForgeNeedExp(PCustomDataType.PWeapon p){

            // Looks up the requirement for the weapon's current grade and forge level.
            int id = p.grade * 10 + p.forgeLvl;
            var vo = BaseDataMgr.instance.GetDataById<SysWeaponForgeVo>((uint)id);

            return vo.need_exp;
		}

		public uint getCurForgeExp(PCustomDataType.PWeapon p){
			return p.forgeExp;
		}

	    /// <summary>
	    /// Builds one block per str_add row. Rows with an index below grade are reached and use the
	    /// first colour tag, the rest the second; for example, grade 2 with four rows marks the
	    /// first two as reached. Returns null when str_add is empty.
	    /// </summary>
	    public string getGradePropDesc(int grade, uint id)
	    {
			var vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(id);
			var attr = vo.str_add;
			int length = attr.Length;
			string desc = null;
			for(int i = 0; i < length; i++)
			{
				if( desc != null )
					desc += "\n";
				if(grade > i){
                    desc += string.Format("[279800]{0}[-]", string.Format(LanguageManager.GetWord("WeaponDuanZao_300"), i + 1)) + "\n" + VoUtils.convertAttr(attr[i], "+", "[279800]{0}[-]", "[279800]{0}[-]"); 
                }
				else{
                    desc += string.Format("[a58567]{0}[-]", string.Format(LanguageManager.GetWord("WeaponDuanZao_300"), i + 1)) + "\n" + VoUtils.convertAttr(attr[i], "+", "[a58567]{0}[-]", "[a58567]{0}[-]");
				}
			}
			
			return desc;
	    }

		/// <summary>
		/// Takes the attribute type and base value from the first row and sums the third column
		/// over the first refineLvl rows. For example, refineLvl 2 gives attrs[0][2] + attrs[1][2];
		/// a null weapon gives 0.
		/// </summary>
		public uint[] getLianhunAttr(PCustomDataType.PWeapon p, uint[][] attrs){

			var lianhunAttr = new uint[]{ attrs[0][0], attrs[0][1], 0 };

            int refineLvl = p == null ? 0 : p.refineLvl;

			for(int i = 0, length = refineLvl; i < length; i++){
				lianhunAttr[2] += attrs[i][2];
			}

			return lianhunAttr;
		}

	    public uint getDuanZaoNextLvAdd(PCustomDataType.PWeapon p)
	    {
            return getDuanZaoNextLvAdd(p.grade, p.forgeLvl, p.id);
	    }

	    /// <summary>
	    /// Returns the single-level bonus at str[grade*10 + forgeLv], or 0 once that index is past
	    /// the end of str.
	    /// </summary>
	    public uint getDuanZaoNextLvAdd(int grade, int forgeLv, uint id)
	    {
	        int index = grade*10 + forgeLv;
	        var vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(id);
	        if(vo.str.Length > index)
	        {
	            return vo.str[index];
	        }
	        return 0;
	    }

	    /// <summary>
	    /// Sums every str entry before the current index, which is the total bonus of all passed
	    /// levels; for example, grade 1 and level 2 give index 12, so str[0] through str[11] are
	    /// added.
	    /// </summary>
	    public uint getDuanZaoProp(int grade, int forgeLv, uint weaponId)
	    {
	        var index = grade*10 + forgeLv;
	        var vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(weaponId);

            uint prop = 0;
            for (int i = 0; i < index; i++)
                prop += vo.str[i];

	        return prop;
	    }

	    public uint getDuanZaoProp(PCustomDataType.PWeapon p)
	    {
            return getDuanZaoProp(p.grade, p.forgeLvl, p.id);
	    }

		/// <summary>
		/// Keeps weapons of this job that are not display-closed, then orders them: enough souls
		/// first, then owned, then the rest, each group in config order. An owned weapon with
		/// enough souls lands in the first group because the soul check comes first.
		/// </summary>
		public List<SysWeaponChangeVo> getWeaponListByJob(byte job){

			List<SysWeaponChangeVo> res = new List<SysWeaponChangeVo>();
			List<SysWeaponChangeVo> canActive = new List<SysWeaponChangeVo>();
			List<SysWeaponChangeVo> forgeing = new List<SysWeaponChangeVo>();
			List<SysWeaponChangeVo> unknow = new List<SysWeaponChangeVo>();

			List<SysWeaponChangeVo> allWeapons = BaseDataMgr.instance.GetDataListByType<SysWeaponChangeVo>();

			foreach(SysWeaponChangeVo vo in allWeapons){
				if(vo.job == job && !GameConfig.IsDisplayClose(vo.id, DisplayCloseType.Weapon)){
					if(checkSoulIsEnough(vo)){
						canActive.Add(vo);
					}else if(getPWeaponById(vo.id) != null){
						forgeing.Add(vo);
					}else{
						unknow.Add(vo);
					}
				}
			}

			res.AddRange(canActive);
			res.AddRange(forgeing);
			res.AddRange(unknow);
			return res;
		}

	    /// <summary>
	    /// Starts from the base att. An owned weapon also adds its cumulative forge bonus, the
	    /// str_add row of each reached grade (stopping at the first unreached one) and the single
	    /// soul_att row for its refine level. The total then goes to GoodsConst.CalcFightPoint.
	    /// </summary>
	    public ulong getFightPoint(PCustomDataType.PWeapon p, uint id)
	    {
	        var dic = new Dictionary<PropertyConst, int>();
	        var vo = BaseDataMgr.instance.GetDataById<SysWeaponChangeVo>(id);
	        addProp(dic, vo.att[0], vo.att[1]);
	        if(p != null)
	        {
	            addProp(dic, vo.att[0], getDuanZaoProp(p));
	            var strAdds = vo.str_add;
	            int length = strAdds.Length;
	            for(int i = 0; i < length; i++)
	            {
	                if(p.grade > i)
	                {
	                    addProp(dic, strAdds[i][0], strAdds[i][2]);
	                }
                    else
                    {
                        break;
                    }
	            }
                // soul_att is indexed by refineLvl - 1, so this step is skipped at level 0.
                if (p.refineLvl != 0)
                {
                    addProp(dic, vo.soul_att[p.refineLvl - 1][0], vo.soul_att[p.refineLvl - 1][2]);
                }
	        }
	        return GoodsConst.CalcFightPoint(dic);
	    }

	    /// <summary>
	    /// Adds onto any value already stored for the same attribute type, so the base and the
	    /// forge bonus on the same type are summed.
	    /// </summary>
	    private void addProp(Dictionary<PropertyConst,int> dic, uint type, uint value)
	    {
	        int oldValue = 0;
	        if(dic.ContainsKey((PropertyConst)type))
	        {
	            oldValue = dic[(PropertyConst) type];
	        }
	        dic[(PropertyConst) type] = (int) (oldValue +value);
	    }

	    /// <summary>
	    /// Linear search that returns the first entry with a matching id.
	    /// </summary>
	    public PCustomDataType.PWeapon getPWeaponById(uint id){

			if(weaponList == null){
				return null;
			}

			foreach(var v in weaponList){
				if(v.id == id){
					return v;
				}
			}

			return null;
		}


    } 
}
