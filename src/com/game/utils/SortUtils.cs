/*
 * Static helpers that sort lists in place with List.Sort and small comparers. Ring attributes and
 * equipment appraisals are sorted ascending by type, property pairs ascending by key, and TrumpVo
 * items descending by fight.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.vo;
using PCustomDataType;

namespace com.game.utils
{
    public class SortUtils
    {
        public static void sortPRingAttrList(List<PRingAttr> list)
        {
            list.Sort(compareAttr);
        }

        /// <summary>
        /// List.Sort is not stable, so items with equal type can end up in any order.
        /// </summary>
        static int compareAttr(PRingAttr a,PRingAttr b)
        {
            if (a.type > b.type) return 1;
            
            if (a.type < b.type)return -1;

            return 0;
        }

        public static void sortProperty(List<KeyValuePair<PropertyConst, long>> list)
        {
            list.Sort(compareProperty);
        }

        static int compareProperty(KeyValuePair<PropertyConst, long> a, KeyValuePair<PropertyConst, long> b)
        {
            if (a.Key > b.Key) return 1;

            if (a.Key < b.Key) return -1;

            return 0;
        }

        public static void sortTrumpByFight(List<TrumpVo> list)
        {
            list.Sort(compareFight);
        }

        /// <summary>
        /// 战力比较
        /// </summary>
        static int compareFight(TrumpVo a, TrumpVo b)
        {
            // The signs are the reverse of the other comparers, so higher fight comes first. For
            // example, fights 300 and 500 sort as 500, 300.
            if (a.fight > b.fight) return -1;

            if (a.fight < b.fight) return 1;

            return 0;
        }

        /// <summary>
        /// This overload takes string keys but orders by each value's type, not by the key.
        /// </summary>
        public static void sortProperty(List<KeyValuePair<string, PEquipAppraise>> list)
        {
            list.Sort(compareProperty);
        }

        static int compareProperty(KeyValuePair<string, PEquipAppraise> a, KeyValuePair<string, PEquipAppraise> b)
        {
            if (a.Value.type > b.Value.type) return 1;

            if (a.Value.type < b.Value.type) return -1;

            return 0;
        }
    }
}
