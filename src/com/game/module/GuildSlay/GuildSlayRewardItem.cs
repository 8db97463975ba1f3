/*
 * Draws one reward tier row from the rank reward config: name, rank range text, badge and up to
 * four reward item slots. It also has a "my" marker that the reward view toggles through IsMy.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayRewardItem : SimpleView
    {
        UILabel lab_guildName;
        GameObject my;
        UILabel rank;
        UISprite back;
        SysGuildSlayRankRewardVo rankVO;
        GameObject badge;

        /// <summary>
        /// Fixed at four slots, so a config entry may list at most four goods.
        /// </summary>
        ItemContainer[] items = new ItemContainer[4];

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            my = FindChild("my");
            rank = FindInChild<UILabel>("rank");
            badge = FindChild("badge");
            back = view.GetComponent<UISprite>();
            my.SetActive(false);
            for (int i = 0; i < items.Length; i++)
            {
                // Slots are found as "items/0" to "items/3" and start hidden.
                items[i] = FindChild("items/" + i).AddComponent<ItemContainer>().initContainer();
                items[i].SetActive(false);
            }
        }

        public void SetInfo(SysGuildSlayRankRewardVo vo)
        {
            rankVO = vo;
            lab_guildName.text = vo.name;
            // Unlike the rank rows, this name is not zero-padded.
            view.name = (vo.id-1).ToString();
            back.spriteName = vo.id % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            // A rank type of 2 appends "~" plus the value and "%", while other types append the
            // plain value. For example, {2, 10} gives "~10%" and {1, 5} gives "5".
            rank.text = LanguageManager.GetWord("GuildSlayRewardItem_100") + (vo.rank[0] == 2 ? "~" + vo.rank[1] + "%" : vo.rank[1].ToString());
            // The config id doubles as the badge level, so ids 1–10 get distinct badge styles.
            Singleton<GuildSlayMode>.Instance.SetGuildBadge(badge, (byte)vo.id);

            var goods = vo.goods;
            // Each goods entry is read as [item id, count]. Slots past goods.Length keep whatever
            // state they already had.
            for (var index = 0; index < goods.Length; index++)
            {
                var container = items[index];
                container.setGoods(goods[index][0], 0, true);
                container.setItemCount((uint)goods[index][1]);
                container.updateGoodsSprite();
                container.SetActive(true);
            }
        }

        public bool IsMy { set { my.SetActive(value); } }
    }
}
