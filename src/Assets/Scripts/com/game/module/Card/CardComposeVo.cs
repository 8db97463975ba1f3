/*
 * Maps every item id in one card group to the slot it fills, then uses that map to rebuild the
 * group's slot list and to score the group for ordering. The constructor fills dic and vo, and
 * every other method reads them.
 */
using Assets.Scripts.com.game.module.Tips;
using com.game.manager;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Card
{
    public class CardComposeVo
    {
        public uint id;
        public global::com.game.data.SysCardPartVo vo;
        public Dictionary<uint, int> dic;//品目ID，排序
        /// <summary>
        /// Each slot's chain starts at vo.part[i] and follows the item's other field, parsed as the
        /// next id, until it reads 0. Every id met is mapped to slot i, so an upgraded card still
        /// resolves to its slot.
        /// </summary>
        public CardComposeVo(uint groupId)
        {
            this.id = groupId;
            dic = new Dictionary<uint, int>();
            vo = BaseDataMgr.instance.GetDataById<global::com.game.data.SysCardPartVo>(id);
            int len = vo.part.Length;
            global::com.game.data.SysItemVo itemVo = null;
            for (int i = 0; i < len; i++)
            {
                uint itemId = vo.part[i];
                while (itemId != 0)
                {
                    itemVo = BaseDataMgr.instance.GetDataById<global::com.game.data.SysItemVo>(itemId);//插卡的
                    dic[itemId] = i;
                    itemId = uint.Parse(itemVo.other);
                }
            }

        }

        public bool isThisGroup(uint id)
        {
            return dic.ContainsKey(id);
        }

        public int getGroupIndex(uint id)
        {
            if (isThisGroup(id))
            {
                return dic[id];
            }
            return -1;
        }

        //获取合成效果
        public List<uint> getComposeList(List<uint> list)
        {
            // Starts from the base ids and swaps in any owned id of the same slot. With part [A,
            // B] and A2 in A's chain, list [A2] gives [A2, B]. A later id in list overwrites an
            // earlier one for the same slot.
            List<uint> ids = vo.part.ToList();
            foreach (uint id in list)
            {
                if (dic.ContainsKey(id))
                {
                    int index = dic[id];
                    ids[index] = id;
                }
            }
            return ids;
        }

        public int getSortValue()
        {
            int v = 0;
            int v1 = 0;
            int v2 = 0;

            PCustomDataType.PCardGroup p = Singleton<Com.Game.Module.Card.CardMode>.Instance.getGroup(this.id);
            int ownedCount = 0;
            List<int> indexList = new List<int>();
            if (p != null)
            {
                foreach (uint id in p.list)
                {
                    if (dic.ContainsKey(id))
                    {
                        int groupIndex = dic[id];
                        indexList.Add(groupIndex);
                        ownedCount++;
                    }
                }
            }
            bool actived = ownedCount >= this.vo.part.Length;


            v = Singleton<Com.Game.Module.Card.CardMode>.Instance.getWearValue(this.id, indexList);

            if (actived)
            {
                v1 = 1;
            }
            else
            {
                if (ownedCount > 0)
                {
                    v2 = 1;
                }
            }
            // Wear value outranks full ownership, full ownership outranks partial ownership, and a
            // lower id wins ties. A fully owned group 3 with wear value 1 scores 100000000 +
            // 10000000 - 3 = 109999997.
            int sortValue = v * 100000000 + v1 * 10000000 + v2 * 1000000 - (int)this.id;
            return sortValue;
        }
    }
}
