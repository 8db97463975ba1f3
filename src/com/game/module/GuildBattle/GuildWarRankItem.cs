/*
 * Fills one row of the guild war rank list with the guild name, a single extra reward parsed from
 * goods_extra, and up to three item rewards parsed from goods. Init adds hidden ItemContainer
 * slots, and SetInfo fills and shows them.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.GuildBattle
{
    public class GuildWarRankItem : SimpleView
    {
        private UILabel lab_guildName;

        private PCustomDataType.PGuildWarRank rankVO;
        private SysGuildRankRewardVo rewardVo;

        private ItemContainer rewardObj;
        private ItemContainer[] items = new ItemContainer[3];

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = FindChild("items/" + i).AddComponent<ItemContainer>().initContainer();
                items[i].SetActive(false);
            }
            rewardObj = FindChild("reward").AddComponent<ItemContainer>().initContainer();
            rewardObj.SetActive(false);
        }

        public void SetInfo(PCustomDataType.PGuildWarRank vo, SysGuildRankRewardVo reward)
        {
            rankVO = vo;
            rewardVo = reward;

            lab_guildName.text = vo.name;

            // The parsed array holds a goods id at index 0 and a count at index 1; for example
            // [5,100] shows goods 5 with count 100.
            int[] dollars = StringUtils.GetStringToInt(reward.goods_extra);
            rewardObj.SetActive(true);
            rewardObj.setGoods((uint)dollars[0], 0u, true);
            rewardObj.setItemCount((uint)dollars[1], true, false);
            rewardObj.updateGoodsSprite();

            // The parsed array is flat id, count pairs, and pair i/2 goes to slot i/2. For
            // example, [11,2,12,5] fills slots 0 and 1, while slot 2 keeps its earlier state.
            int[] awards = StringUtils.GetArrayStringToInt(reward.goods);
            for (int i = 0; i < awards.Length; i += 2)
            {
                ItemContainer container = items[i / 2];
                container.setGoods((uint)awards[i], 0u, true);
                container.setItemCount((uint)awards[i + 1], true, false);
                container.updateGoodsSprite();
                container.SetActive(true);
            }
        }
    }
}
