/*
 * Fills one row of the roulette reward log: a name label, and a reward label built from a prefix
 * word, the count, a second word and the goods name. Both setInfo overloads put an inline NGUI
 * colour tag in front of the text, with a different tag when the entry's name equals the local
 * player's name. One overload takes a RouletteRewardLogVO and looks up the goods name itself; the
 * other takes a server log entry and gets the name from GoodsConst.
 */
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogItem : SimpleView
    {
        private RouletteRewardLogVO vo;
        private UILabel lab_name;
        private UILabel lab_reward;

        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("name");
            lab_reward = FindInChild<UILabel>("reward");
            // A white base colour leaves the inline colour tags added in setInfo to decide the
            // shown colour.
            lab_name.color = Color.white;
            lab_reward.color = Color.white;
        }

        public void setInfo(RouletteRewardLogVO vo)
        {
            this.vo = vo;
            string nameColor = "[8f602f]";
            if(this.vo.playerName == MeVo.instance.Name)
            {
                nameColor = "[4e321e]";
            }
            lab_name.text = nameColor + this.vo.playerName;
            // Fallback name, used when the goods id is not equipment and no item entry exists for
            // it.
            string goodsName = LanguageManager.GetWord("RouletteRewardLogItem_300");
            if (com.game.consts.GoodsConst.IsEquip(vo.goodsID))
            {
                com.game.data.SysEquipVo equipVo = com.game.manager.BaseDataMgr.instance.getEquipVo(vo.goodsID);
                goodsName = equipVo.name;
            } else
            {
                com.game.data.SysItemVo itemVo = com.game.manager.BaseDataMgr.instance.getGoodsVo(vo.goodsID);
                if (itemVo != null) {
                    goodsName = itemVo.name;
                }
            }
            lab_reward.text = nameColor + LanguageManager.GetWord("RouletteRewardLogItem_100")
                + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + goodsName;
        }

        internal void setInfo(PCustomDataType.PLuckyRouletteLog vo)
        {
            string nameColor = "[8f602f]";
            if (vo.name == MeVo.instance.Name)
            {
                nameColor = "[4e321e]";
            }
            lab_name.text = nameColor + vo.name;
            string goodsName;
            string color;
            // The reward text combines the name from GetNameColor with nameColor, the same way as
            // the other overload.
            GoodsConst.GetNameColor(vo.goodsId, out goodsName, out color);
            lab_reward.text = nameColor + LanguageManager.GetWord("RouletteRewardLogItem_100")
                + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + goodsName;
        }
    }
}
