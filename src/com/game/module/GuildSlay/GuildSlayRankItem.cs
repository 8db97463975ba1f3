/*
 * Shows one row of the guild damage ranking: guild name, position, server label, damage and guild
 * badge, on a background that alternates by position.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayRankItem : SimpleView
    {
        UILabel lab_guildName, lab_num, server, hurt;
        UISprite back;
        PCustomDataType.PGuildSlayRank rankVO;
        GameObject badge;

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            lab_num = FindInChild<UILabel>("num");
            server = FindInChild<UILabel>("server");
            hurt = FindInChild<UILabel>("hurt");
            badge = FindChild("badge");
            back = view.GetComponent<UISprite>();
        }

        public void SetInfo(PCustomDataType.PGuildSlayRank vo)
        {
            rankVO = vo;
            lab_guildName.text = vo.name;
            lab_num.text = vo.pos.ToString();
            // Zero-padded so name order matches position; position 7 gives "00006".
            view.name = (vo.pos - 1).ToString().PadLeft(5, '0');
            back.spriteName = vo.pos % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            hurt.text = vo.damage.ToString();
            server.text = "S" + vo.serverId;
            // Draws the badge through the mode's shared helper, which adds the star children on
            // the first call.
            Singleton<GuildSlayMode>.Instance.SetGuildBadge(badge, vo.badge);
        }
    }
}
