/*
 * Holds the player's medicine list and total fight value as the server reports them, and answers
 * level lookups from SysMedicineGrowUpVo rows. UpdateMedicineList replaces and sorts the list,
 * then raises UPDATE_MEDICINE_LIST. UpgradeMedicine swaps in changed entries, then recomputes the
 * tip flag and raises UPDATE_MEDICINE after a 0.1 second timer. CheckUpgradeMedicine simulates
 * feeding all bagged goods of one type to predict levels gained, experience used and the resulting
 * bonus. checkMedicineTips runs that simulation silently to set ShowTips.
 */
using com.game.module.test;
using com.game.vo;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using System.Collections.Generic;
using System;
using Com.Game.Module.Role;
using PCustomDataType;

namespace com.game.module.Alchemy.Medicine
{
	class MedicineMode : BaseMode<MedicineMode>
	{
		public uint totalFightValue { get; private set; }
		public readonly int UPDATE_MEDICINE_LIST = 1;
		public readonly int UPDATE_MEDICINE = 2;
		public List<PMedicine> medicineInfos = null;

		public const byte MEDICINE_INDEX_ATTRID = 0;
		public const byte MEDICINE_INDEX_ATTRVALUE = 1;

        private bool _ShowTips = false;

        public override bool ShowTips
        {
            get { return _ShowTips; }
        }

		/// <summary>
		/// The growth row for a level holds one value string per medicine type, parsed into ints.
		/// Index 0 is read as an attribute id and index 1 as the bonus value. The method returns -1
		/// when the level has no row, and 0 when the parsed array is too short for the index.
		/// </summary>
		public int GetMedicineValueByIndex(uint level, byte type, int index = MEDICINE_INDEX_ATTRVALUE)
		{
			var data = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
			if (data == null)
			{
				return -1;
			}
			string values = string.Empty;
			switch (type)
			{
				case (byte)MedicineSubType.HURT:
					values = data.hurt;
					break;
				case (byte)MedicineSubType.ATTMAX:
					values = data.att_max;
					break;
				case (byte)MedicineSubType.HP:
					values = data.hp;
					break;
                case (byte)MedicineSubType.DEFP:
                    values = data.def_p;
                    break;
                case (byte)MedicineSubType.DEFM:
					values = data.def_m;
					break;
			}
			int value = 0;
			int[] arrs = StringUtils.GetArrayStringToInt(values);
			if (arrs.Length > index)
			{
				value = arrs[index];
			}

			return value;
		}

		public int GetMedicineExp(uint level)
		{
			var data = BaseDataMgr.instance.GetDataById<SysMedicineGrowUpVo>(level);
			if (data == null)
			{
				return -1;
			}
			// This is the experience needed to finish the level. A result of -1 means there is no
			// row, which CheckUpgradeMedicine treats as the end of the table.
			return data.exp;
		}

		public void UpdateMedicineList(MedicineInfoMsg_39_1 msg) 
		{
			totalFightValue = msg.fightPoint;
			medicineInfos = msg.list;
			// Sorting ascending by type means the left rows, filled by index in MedicineView,
			// follow type order.
			medicineInfos.Sort((PMedicine right, PMedicine left) => { return right.type.CompareTo(left.type); });
            checkMedicineTips();
			DataUpdate(UPDATE_MEDICINE_LIST);
		}

        public void checkMedicineTips()
        {
            if (medicineInfos == null)
            {
                return;
            }
            // The flag is reset before the scan, so an earlier tip clears once no medicine can
            // gain a level.
            _ShowTips = false;
            foreach (var item in medicineInfos)
            {
                int exp, addLevel, addAttr;
                CheckUpgradeMedicine(item, item.type, out exp, out addLevel, out addAttr, false);
                if (addLevel >= 1)
                {
                    _ShowTips = true;
                    break;
                }
            }
        }

		public void UpgradeMedicine(uint fightPoint, List<PMedicine> medicines) 
		{
			totalFightValue = fightPoint;
			foreach (var item in medicines) 
			{
				for(int i = 0; i < medicineInfos.Count; i ++)
				{
					if (item.type == medicineInfos[i].type)
					{
						// oldMedicine keeps the replaced entry so old and new levels can be
						// compared later. With several matches, only the last replaced entry
						// remains.
						oldMedicine = medicineInfos[i];
						medicineInfos[i] = item;
					}
				}
			}
			// Cancelling before scheduling merges updates that arrive within 0.1 s into one
			// refresh.
			vp_Timer.CancelAll("DelayUpdateView");
			vp_Timer.In(0.1f, DelayUpdateView);
		}

		void DelayUpdateView()
		{
            checkMedicineTips();
			DataUpdate(UPDATE_MEDICINE);
		}

		public PMedicine GetMedicineByType(byte type)
		{
			foreach (var item in medicineInfos)
			{
				if (item.type == type)
				{
					return item;
				}
			}
			// Returns null when no entry has the type. medicineInfos must already have been set by
			// UpdateMedicineList.
			return null;
		}
		
		/// <summary>
		/// Checks the upgrade medicine.
		/// </summary>
		/// <returns>True if the medicine can be upgraded.</returns>
		/// <param name="type">Type.</param>
		public bool CheckUpgradeMedicine(PMedicine pMedicine, byte type, out int exp, out int addLevel, out int addAttr, bool showTips = true) 
		{
			exp = addLevel = addAttr = 0;
			byte maxLevel = (byte)MeVo.instance.Level;
			// A medicine cannot pass the player level. When showTips is false, as in the tip scan,
			// the message is suppressed but the result is the same.
			if (pMedicine.lvl >= MeVo.instance.Level)
			{
                if (showTips)
                    MessageManager.Show(LanguageManager.GetWord("MedicineMode_100"), MessageManager.ShowType.NORMAL);
				return false;
			}
            var medicineGoods = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, type);
            if (medicineGoods.Count == 0)
            {
                if (showTips)
                    MessageManager.Show(LanguageManager.GetWord("MedicineMode_200"), MessageManager.ShowType.NORMAL);
                return false;
            }

			ushort currentLevel = pMedicine.lvl;
			int currentExp = (int)pMedicine.exp;
            for (int i = 0; i < medicineGoods.Count; i++)
            {
                var goods = medicineGoods[i];
                var goodsVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                // Each goods stack adds its count times the per-item experience held in the goods
                // data's other field, so 3 items worth 50 give 150.
                int goodsExp = goods.count * Convert.ToInt32(goodsVo.other);
                int maxexp = GetMedicineExp(currentLevel);
                // Worked case: level 5 with 80 of 100 exp, fed a 150 stack. 20 finishes level 5,
                // leaving 130 with exp 20. If level 6 needs 100, it finishes too, leaving 30 with
                // exp 120. The 30 then carries into level 7 with exp 150, so addLevel is 2.
                while (currentExp + goodsExp >= maxexp)
                {
                    // The loop stops at the player level or at a missing row. The rest of that
                    // stack is then not counted, and the check below ends the outer loop.
                    if (currentLevel >= maxLevel || maxexp == -1)
                    {
                        break;
                    }
                    addLevel++;
                    currentLevel++;
                    goodsExp -= (maxexp - currentExp);
                    exp += (maxexp - currentExp);
                    currentExp = 0;
                    maxexp = GetMedicineExp(currentLevel);
                }
                if (currentLevel >= maxLevel || maxexp == -1)
                {
                    break;
                }
                currentExp += goodsExp;
                exp += goodsExp;
            }
            // addLevel is set from the level difference, which replaces the running count from the
            // loop.
            addLevel = currentLevel - pMedicine.lvl;
            // addAttr is the total bonus at the predicted level, not the gain over the current
            // level.
            addAttr = GetMedicineValueByIndex(currentLevel, type, MEDICINE_INDEX_ATTRVALUE);
			return true;
		}

		public PMedicine oldMedicine;
	}
}
