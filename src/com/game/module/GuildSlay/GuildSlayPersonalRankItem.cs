/*
 * Shows one row of the personal damage ranking: name, rank number, guild position text and damage,
 * on a background that alternates by rank. One overload fills the row from a server rank entry and
 * renames the row's GameObject. The other fills only the labels, for the player's own row.
 */
using Com.Game.Module.Guild;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayPersonalRankItem : SimpleView
    {
        UILabel lab_guildName, lab_num, lab_job, lab_damage;
        UISprite back;
        PCustomDataType.PGuildSlayPersonalRank rankVO;

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            lab_num = FindInChild<UILabel>("num");
            lab_job = FindInChild<UILabel>("job");
            lab_damage = FindInChild<UILabel>("damage");
            back = view.GetComponent<UISprite>();
        }

        public void SetInfo(PCustomDataType.PGuildSlayPersonalRank vo)
        {
            rankVO = vo;
            lab_guildName.text = vo.name;
            lab_num.text = vo.rank.ToString();
            // Zero-padded to five digits so name order follows rank order; rank 12 gives "00011".
            view.name = (vo.rank - 1).ToString().PadLeft(5, '0');
            // Even ranks use "liebiaodi2" and odd ranks "liebiaodi1", giving striped rows.
            back.spriteName = vo.rank % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            lab_damage.text = vo.damage.ToString();
            lab_job.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)vo.guildPos);
        }

        /// <summary>
        /// Leaves rankVO, the GameObject name and the background untouched.
        /// </summary>
        public void SetInfo(uint rank, string name, GuildPosition guildPos, uint damage)
        {
            lab_guildName.text = name;
            lab_num.text = rank.ToString();
            lab_damage.text = damage.ToString();
            lab_job.text = Singleton<GuildMode>.Instance.GetPositionStr(guildPos);
        }
    }
}
