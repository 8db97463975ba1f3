/*
 * Binds a compact guild member row (level, name, office, job and VIP only) to a PGuildMember
 * record. Init caches the widgets under the row's "xinxi" child and wires two click handlers, and
 * SetMemberInfo, called after Init, fills them. Clicking the row opens GuildRuleView for members
 * other than the local player. The silk-road button appears only on other members whose
 * silkRoadsForHelp is 1; when SilkRoadMode allows it, the button asks SilkRoadControl for that
 * member's info.
 */
using UnityEngine;
using com.game.consts;

using com.game.vo;
using Proto;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.module.SystemData;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.module.SilkRoad;

namespace Com.Game.Module.Guild
{
    public class GuildMemberSimgleItem
    {
        public GameObject guildMemberGameObejct;

        private PGuildMember memberInfo;

        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UILabel labJob;
        private UISprite sprVip;
        private int index;
        private UISprite bgSprite;

        /// <summary>
        /// Shown or hidden on every fill, so it never keeps the previous member's state.
        /// </summary>
        private GameObject goSilkRoad;
        private UIWidgetContainer goTotal;

        public GuildMemberSimgleItem()
        {

        }

        public void Init(GameObject itemObj)
        {
            this.guildMemberGameObejct = itemObj;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/job");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/vip");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/bg");
            goSilkRoad = NGUITools.FindChild(guildMemberGameObejct, "xinxi/silkRoad");
            // The delegate reads memberInfo when clicked, not when wired, so it always targets the
            // member the row shows at that moment.
            goSilkRoad.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject o)
            {
                if (Singleton<SilkRoadMode>.Instance.CanHelpAndTips())
                {
                    Singleton<SilkRoadControl>.Instance.GetInfo(memberInfo.id, 1); //1.代表开启查看
                }
            };
            // The "xinxi" child's container takes the row click, not the root object.
            goTotal = NGUITools.FindInChild<UIWidgetContainer>(guildMemberGameObejct, "xinxi");
            goTotal.onClick = DetalOnClick;
        }

        private void DetalOnClick(GameObject go)
        {
            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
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
            guildMemberGameObejct.SetActive(true);
            // Uses the same naming as the full member row; for example, index 3 gives "item_0003".
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            // There are only two cases here: the local player's row (Color1, third background, no
            // silk-road button) and everyone else (Color2, background alternating by index
            // parity). Online state is not shown.
            if (memberInfo.id == MeVo.instance.Id)
            {
                //自己
                goSilkRoad.SetActive(false);
                bgSprite.spriteName = "liebiaodi3";
                labLevel.color = ColorConst.Color1_color;
                labName.color = ColorConst.Color1_color;
                labOffice.color = ColorConst.Color1_color;
                labJob.color = ColorConst.Color1_color;
            }
            else
            {
                // Only a flag of exactly 1 shows the button; 0 or any other value hides it.
                if (memberInfo.silkRoadsForHelp == 1)
                {
                    goSilkRoad.SetActive(true);
                }
                else
                {
                    goSilkRoad.SetActive(false);
                }
                bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
                labLevel.color = ColorConst.Color2_color;
                labName.color = ColorConst.Color2_color;
                labOffice.color = ColorConst.Color2_color;
                labJob.color = ColorConst.Color2_color;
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
