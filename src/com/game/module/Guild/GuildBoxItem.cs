/*
 * Binds one member row of a guild gift-box list to a PGuildMember. Init finds the labels, VIP
 * sprite and grant button. SetMemberInfo fills level, name, position, VIP and current and total
 * devotion. The button asks GuildMode to present a gift box to the stored member.
 */
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.consts;
using com.game.Public.UICommon;
using com.game.module.test;

namespace Com.Game.Module.Guild
{
	public class GuildBoxItem
	{
        public GameObject guildMemberGameObejct;
		/// <summary>
		/// Set by SetMemberInfo; PresentOnClick reads its id, so a click needs SetMemberInfo to
		/// have run.
		/// </summary>
		private PGuildMember memberInfo;

		private UILabel labLevel;
		private UILabel labName;
		private UILabel labOffice;
        
        private UISprite sprVip;
		private UILabel labHisContri;
		private UILabel labContri;
        private Button btnPresent;
        private int index;
        private UISprite bgSprite;

		public GuildBoxItem()
		{

		}

		public void Init ( GameObject obj)
		{
            guildMemberGameObejct = obj;
            initView();
		}

		private void initView()
		{
            labLevel = guildMemberGameObejct.FindInChild<UILabel>("level");

		    labName = guildMemberGameObejct.FindInChild<UILabel>("fmlname");

            labOffice = guildMemberGameObejct.FindInChild<UILabel>("office");

            labContri = guildMemberGameObejct.FindInChild<UILabel>("contri");

            labHisContri = guildMemberGameObejct.FindInChild<UILabel>("hiscontri");

            sprVip = guildMemberGameObejct.FindInChild<UISprite>("vip");

            btnPresent = guildMemberGameObejct.FindInChild<Button>("btn_grant");
            bgSprite = guildMemberGameObejct.FindInChild<UISprite>("bg");

            btnPresent.onClick = PresentOnClick;
		}

		public void SetMemberInfo (PGuildMember info, int i)
		{
            index = i;
            memberInfo = info;
            labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(memberInfo.lvl);	
            labName.text = memberInfo.name;
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
            sprVip.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
            labContri.text = memberInfo.devotion.ToString();
            labHisContri.text = memberInfo.totalDevotion.ToString();
			guildMemberGameObejct.SetActive (true);

            // Grant button is enabled only when GuildMode's president check is true, and it is
            // checked again on every SetMemberInfo call.
            btnPresent.isEnabled = Singleton<GuildMode>.Instance.CheckPresident();
            // Index is padded to four digits, e.g. index 3 gives "item_0003", and even and odd
            // indices get alternating backgrounds.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
		}

        private void PresentOnClick(GameObject go)
        {
            // The waiting view opens right after the request is sent.
            Singleton<GuildMode>.Instance.PresentGiftBox(memberInfo.id);
            Singleton<WaitingView>.Instance.OpenView();
        }
	}
}
