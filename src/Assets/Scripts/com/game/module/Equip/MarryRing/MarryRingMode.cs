/*
 * Holds the client-side state of the wedding ring and its smelting. This covers the ring goods
 * list, the current smelting slot and attributes, the strengthen count, and the accumulated
 * auto-strengthen results. MarryRingControl feeds server replies into the update methods. Each
 * update stores data and raises DataUpdate with one of the codes declared at the top, so views
 * redraw. The getters build coloured text for display from that stored state and from the ring
 * equipped on the player.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
// ReSharper disable once CheckNamespace
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingMode : BaseMode<MarryRingMode>
    {
        public const int FUNC_MARRY_RING = 229;
        /// <summary>
        /// Notification codes passed to DataUpdate. Listeners tell updates apart by these values.
        /// </summary>
        public const int STRENGTH_NUM_UPDATE = 1002;
        public const int PROPERTY_UPDATE = 1003;
        public const int UPDATE_INFO = 1;
        public const byte UPDATE_STRENGTH_LIST = 2;
        public const byte UPDATE_STRENGTH = 3;
        public const byte UPDATE_AUTO_STRENGTH = 4;

        /// <summary>
        /// Ring goods seen in repos 10. Kept sorted by goodsId, highest first, after each insert.
        /// </summary>
        private List<PCustomDataType.PGoods> _marryRingList = new List<PCustomDataType.PGoods>();

        /// <summary>
        /// Position from the last attribute refresh, 1-based. getDrawPropDesc treats 0 as "none".
        /// </summary>
        private byte pos; //洗练的部位
        private List<PCustomDataType.PEquipAppraise> attrList;
        private uint strengthNum; //剩余的强化次数

        public MarryRingMode()
        {
        }

        public List<PCustomDataType.PGoods> MarryRingList
        {
            get { return _marryRingList; }
        }

        public List<PCustomDataType.PEquipAppraise> StrengthList { get; private set; }

        /// <summary>
        /// Adds each received goods object unless the list already holds it by its equality check.
        /// If it does, the matching entry is written back in place. The whole list is then
        /// re-sorted and listeners get UPDATE_INFO.
        /// </summary>
        public void UpdateMarryRingList(Proto.GoodsInfoMsg_5_1 msg)
        {
            if (msg.repos == 10)
            {
                foreach (PCustomDataType.PGoods pgood in msg.goodsInfo)
                {
                    if (!_marryRingList.Contains(pgood))
                    {
                        _marryRingList.Add(pgood);
                    }
                    else
                    {
                        for (int i = 0; i < _marryRingList.Count; i++)
                        {
                            if (pgood == _marryRingList[i])
                            {
                                _marryRingList[i] = pgood;
                            }
                        }
                    }
                }

                _marryRingList.Sort(new System.Comparison<PCustomDataType.PGoods>(sortList));

                DataUpdate(UPDATE_INFO);
            }
        }

        public void UpdateMarryRingList(Proto.GoodsDeleteMsg_5_2 msg)
        {
            if (msg.repos == 10)
            {
                // Walks backwards so RemoveAt does not shift entries still to be checked. Every
                // entry with a matching id is removed, duplicates included.
                foreach (uint delId in msg.id)
                {
                    for (int i = MarryRingList.Count - 1; i > -1; i--)
                    {
                        if (MarryRingList[i].id == delId)
                        {
                            MarryRingList.RemoveAt(i);
                        }
                    }
                }
                DataUpdate(UPDATE_INFO);
            }
        }

        /// <summary>
        /// Descending order by goodsId. For goodsId 300 against 200 it returns -1, so 300 sorts
        /// first.
        /// </summary>
        private int sortList(PCustomDataType.PGoods a, PCustomDataType.PGoods b)
        {
            if (a.goodsId > b.goodsId)
            {
                return -1;
            }
            else if (a.goodsId < b.goodsId)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        //强化次数更新
        public void updateStrengthNum(uint value)
        {
            strengthNum = value;
            DataUpdate(STRENGTH_NUM_UPDATE);
        }

        //属性更新
        public void updateAttr(Proto.SmeltRingStrenRefreshAttrMsg_14_42 data)
        {
            pos = data.pos;
            attrList = data.list;
            DataUpdate(PROPERTY_UPDATE);
        }

        //得到强化属性描述

        public string getPropDesc(int index)
        {
            PCustomDataType.PEquipAppraise attr = attrList[index];
            return getPropDesc(attr);
        }

        //得到强化属性描述
        public string getPropDesc(PCustomDataType.PEquipAppraise attr)
        {
            string name = VoUtils.GetRoleAttr((int)attr.type);
            string value = attr.val + "";
            if (attr.isPerc)
            {
                value = VoUtils.GetAttrPercent(attr.val);
            }
            string desc = name + "\n+" + value;
            desc = ColorUtils.GetEquipColor((byte)attr.color, desc);
            return desc;
        }

        /// <summary>
        /// Converts the 1-based pos into a list index. pos 3 reads attrList[2]; pos 0 gives index
        /// -1 and an empty string. The formatting is the same as in getPropDesc.
        /// </summary>
        public string getDrawPropDesc()
        {
            int index = pos - 1;
            if (index < 0)
            {
                return string.Empty;
            }
            PCustomDataType.PEquipAppraise attr = attrList[index];
            string name = VoUtils.GetRoleAttr((int)attr.type);
            string value = attr.val + "";
            if (attr.isPerc)
            {
                value = VoUtils.GetAttrPercent(attr.val);
            }
            string desc = name + "\n+" + value;
            desc = ColorUtils.GetEquipColor((byte)attr.color, desc);
            return desc;
        }

        public byte getPos()
        {
            return pos;
        }

        /// <summary>
        /// Reads the ring in the MARRY_RING slot of the player's current equip set. Each non-zero
        /// percent or fixed value becomes its own line, and lines alternate between the left and
        /// right column. Example: attr A with both values and attr B with only a fixed value give
        /// left = A percent + B fixed, right = A fixed. With no equip, both columns stay empty.
        /// </summary>
        public string[] getRingAttrs()
        {
            string[] results = new string[2];
            string leftValue = string.Empty;
            string rightValue = string.Empty;
            PCustomDataType.PGoods goods = Singleton<RoleMode>.Instance.getEquipByPos((uint)PlayerEquipPartTypeEnum.MARRY_RING, MeVo.instance.EquipSet);
            PCustomDataType.PEquip equip = goods.equip[0];
            if (equip != null)
            {
                List<PCustomDataType.PRingAttr> ringAttrs = equip.ringAttr;
                // Sorting first gives the column layout a stable order between calls.
                SortUtils.sortPRingAttrList(ringAttrs);

                bool isLeft = true;
                foreach (PCustomDataType.PRingAttr attr in ringAttrs)
                {
                    string name = VoUtils.GetRoleAttr(attr.type) + ":";
                    string value = null;
                    string desc = null;
                    if (attr.percVal != 0)
                    {
                        value = VoUtils.GetAttrPercent(attr.percVal);
                        desc = ColorUtils.SetTextColor(name, value) + "\n";

                        if (isLeft)
                        {
                            leftValue += desc;
                        }
                        else
                        {
                            rightValue += desc;
                        }

                        isLeft = !isLeft;
                    }

                    if (attr.fixedVal != 0)
                    {
                        value = attr.fixedVal + "";
                        desc = ColorUtils.SetTextColor(name, value) + "\n";
                        if (isLeft)
                        {
                            leftValue += desc;
                        }
                        else
                        {
                            rightValue += desc;
                        }
                        isLeft = !isLeft;
                    }
                }
            }

            results[0] = leftValue;
            results[1] = rightValue;

            return results;
        }

        /// <summary>
        /// Shows the percent value when it is non-zero, otherwise the fixed value. It never shows
        /// both.
        /// </summary>
        private string getRingAttrString(PCustomDataType.PRingAttr attr)
        {
            string name = VoUtils.GetRoleAttr(attr.type) + ":";
            string value = attr.fixedVal + "";
            if (attr.percVal != 0)
            {
                value = VoUtils.GetAttrPercent(attr.percVal);
            }
            return ColorUtils.SetTextColor(name, value);
        }

        /// <summary>
        /// Player level minus the stored count, clamped at zero. Level 60 with count 45 gives 15;
        /// count 70 gives 0.
        /// </summary>
        public int getRemainTime()
        {
            int count = MeVo.instance.Level - (int)strengthNum;
            return count >= 0 ? count : 0;
        }

        /// <summary>
        /// The first batch becomes StrengthList itself; later batches are appended. UpdateStrength
        /// clears the list and UpdateStrengthList replaces it.
        /// </summary>
        public void UpdateAutoStrengthList(List<PCustomDataType.PEquipAppraise> list)
        {
            if (StrengthList == null)
            {
                StrengthList = list;
            }
            else
            {
                StrengthList.AddRange(list);
            }
            DataUpdate(UPDATE_AUTO_STRENGTH);
        }

        internal void UpdateStrengthList(List<PCustomDataType.PEquipAppraise> list)
        {
            StrengthList = list;
            DataUpdate(UPDATE_STRENGTH_LIST);
        }

        internal void UpdateStrength()
        {
            if (StrengthList != null)
            {
                StrengthList.Clear();
            }
            DataUpdate(UPDATE_STRENGTH);
        }
    }
}
