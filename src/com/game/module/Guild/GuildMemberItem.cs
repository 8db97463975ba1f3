/*
 * Binds one row of a guild member list to a PGuildMember record. Init caches the row's child
 * labels and sprites and wires its click handlers, and SetMemberInfo, which needs Init first,
 * fills the labels. SetMemberInfo also renames the row by its index and tints it for the local
 * player, an online member or an offline member. ShowDelTag shows a delete marker only while
 * GuildMemberView is in batch mode and the member is a trainee or normal member. Clicking that
 * marker asks for confirmation before calling GuildMode.ManageGuild, and clicking the row opens
 * GuildRuleView for anyone but the local player.
 */
using UnityEngine;
using com.game.consts;
using com.game.vo;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Message;

namespace Com.Game.Module.Guild
{
    public class GuildMemberItem
    {
        public GameObject guildMemberGameObejct;

        /// <summary>
        /// Record from the last SetMemberInfo call; ShowDelTag and both click handlers read it, so
        /// SetMemberInfo must run before any of them.
        /// </summary>
        private PGuildMember memberInfo;

        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;
        private UIWidgetContainer btnMember;
        private UILabel labOffline;
        private UILabel labJob;
        private UILabel labHisContri;
        private UILabel labContri;
        private int index;
        private UISprite bgSprite;
        private GameObject delTag;

        public GuildMemberItem()
        {

        }

        /// <summary>
        /// Must run once before SetMemberInfo, since initView fills every widget field that
        /// SetMemberInfo writes.
        /// </summary>
        public void Init(GameObject itemObj)
        {
            this.guildMemberGameObejct = itemObj;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "job");
            labOffline = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "offtime");
            labContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "contri");
            labHisContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "hiscontri");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "vip");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");
            btnMember = guildMemberGameObejct.GetComponent<UIWidgetContainer>();
            // The row must have a "del" child carrying a Button, since its component is used here
            // without a check.
            delTag = NGUITools.FindChild(guildMemberGameObejct,"del");
            delTag.GetComponent<Button>().onClick=DelOnClick;
            // The row click comes from the UIWidgetContainer on the root object itself, not from a
            // child.
            btnMember.onClick = MemberOnClick;
        }

        /// <summary>
        /// 更新该item的公会成员信息
        /// </summary>
        public void SetMemberInfo(PGuildMember info, int i)
        {
            index = i;
            memberInfo = info;
            labLevel.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv(memberInfo.lvl);
            labName.text = memberInfo.name;
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
            labJob.text = Assets.Scripts.com.game.consts.PlayerConst.getJobNameById((Assets.Scripts.com.game.consts.PlayerConst.PlayerJobConst)memberInfo.job);
            sprVip.spriteName = com.game.Public.UICommon.UIUtils.GetVipSpriteName(memberInfo.vip);
            labOffline.text = GetOfflineInfo();
            labContri.text = memberInfo.devotion.ToString();
            labHisContri.text = memberInfo.totalDevotion.ToString();
            guildMemberGameObejct.SetActive(true);
            // PadLeft widens but never cuts: index 7 gives "item_0007", index 12345 gives
            // "item_12345".
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            // An even index takes the first background and an odd one the second; the local
            // player's branch below replaces it.
            bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            // Branches are checked in order, so the local player's own row always gets Color1 and
            // the third background whatever its logout time. Otherwise a lastLogoutTime of 0 means
            // online (Color2) and any other value offline (Color3). Each branch recolours all
            // seven labels, so the row keeps no colour from the member it showed before.
            if (memberInfo.id == MeVo.instance.Id)
            {
                //自己
                bgSprite.spriteName = "liebiaodi3";
                labLevel.color = ColorConst.Color1_color;
                labName.color = ColorConst.Color1_color;
                labOffice.color = ColorConst.Color1_color;
                labJob.color = ColorConst.Color1_color;
                labContri.color = ColorConst.Color1_color;
                labOffline.color = ColorConst.Color1_color;
                labHisContri.color = ColorConst.Color1_color;
            }
            else if (memberInfo.lastLogoutTime == 0)
            {
                //在线
                bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
                labLevel.color = ColorConst.Color2_color;
                labName.color = ColorConst.Color2_color;
                labOffice.color = ColorConst.Color2_color;
                labJob.color = ColorConst.Color2_color;
                labContri.color = ColorConst.Color2_color;
                labOffline.color = ColorConst.Color2_color;
                labHisContri.color = ColorConst.Color2_color;

            }
            else
            {
                //不在线
                bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
                labLevel.color = ColorConst.Color3_color;
                labName.color = ColorConst.Color3_color;
                labOffice.color = ColorConst.Color3_color;
                labJob.color = ColorConst.Color3_color;
                labContri.color = ColorConst.Color3_color;
                labOffline.color = ColorConst.Color3_color;
                labHisContri.color = ColorConst.Color3_color;
            }
            // The marker depends on the new member's position, so it is recomputed on every fill.
            ShowDelTag();
        }

        /// <summary>
        /// Reads the batch flag from GuildMemberView at call time, so the marker only changes when
        /// this is called again; without a "del" child it does nothing.
        /// </summary>
        public void ShowDelTag()
        {
            if (delTag != null)
            {
                GuildPosition pos = (GuildPosition)memberInfo.position;
                bool isBatchMode = Singleton<GuildMemberView>.Instance.IsBatchMode;
                // Example: with batch mode on, a Trainee or NormalMember shows the marker; any
                // other position, or batch mode off, hides it.
                delTag.SetActive(isBatchMode && (pos == GuildPosition.Trainee || pos == GuildPosition.NormalMember));
            }
        }

        private void MemberOnClick(GameObject go)
        {
            // Clicking one's own row does nothing.
            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
        }

        private void DelOnClick(GameObject go)
        {
            // The member name is wrapped in a colour tag and then placed into the localized
            // confirm text through string.Format.
            string name = com.game.utils.ColorUtils.GetColorText("[1094e9]", memberInfo.name);
            string des = string.Format(LanguageManager.GetWord("GuildMemberItem_500"), name);
            // Nothing is sent unless the dialog's confirm delegate runs; it opens the waiting view
            // and then calls ManageGuild with 3 and the member's id.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(des, "DelGuildDepotItem", delegate()
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.ManageGuild(3, memberInfo.id);
            }, string.Empty);
        }

        /// <summary>
        /// Examples: a lastLogoutTime of 0 gives the online word. A dt of 90000 gives 1 day, and
        /// 400000 gives 4 days capped to 3. A dt of 7200 gives 2 hours. A dt of exactly 3600 is not
        /// above 3600, so it falls through to minutes and gives 60. A dt of 30 gives 0 minutes
        /// raised to 1, and a negative dt also ends at 1 minute.
        /// </summary>
        private string GetOfflineInfo()
        {
            if (memberInfo.lastLogoutTime == 0)
            {
                return LanguageManager.GetWord("GuildMemberItem_100");//在线
            }
            int dt = (int)(com.game.module.SystemData.ServerTime.Instance.Timestamp - memberInfo.lastLogoutTime);
            if (dt >= 3600 * 24)
            {
                int delay = dt / 24 / 3600;
                delay = UnityEngine.Mathf.Min(3, delay);
                return delay + LanguageManager.GetWord("GuildMemberItem_200");//天前
            }
            else if (dt > 3600)
            {
                return dt / 3600 + LanguageManager.GetWord("GuildMemberItem_300");//小时前
            }
            else
            {
                int minute = dt / 60;
                minute = UnityEngine.Mathf.Max(1, minute);
                return minute + LanguageManager.GetWord("GuildMemberItem_400");//分钟前
            }
        }

        public void SetMemberPosition(ulong roleId, byte pos)
        {
            if (memberInfo.id != roleId && memberInfo.id != MeVo.instance.Id)
            {
                return;
            }
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
        }
    }
}
