/*
 * Binds one row of the guild join-request list to a PGuildApplyMember. Init finds the row's labels
 * and three buttons, and SetMemberInfo fills level, VIP sprite, name and job and stores the
 * applicant. Reject and accept both call GuildMode.Verify with the applicant id after a permission
 * check and differ only in the boolean. Chat requests the applicant's role info.
 */
using UnityEngine;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using com.game.Public.UICommon;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
	public class GuildApplyItem
	{
        public GameObject guildMemberGameObejct;
		/// <summary>
		/// Applicant set by SetMemberInfo; each click handler reads its id, so handlers need
		/// SetMemberInfo to have run first.
		/// </summary>
		private PGuildApplyMember memberInfo;

		private UILabel labLevel;
		private UILabel labName;
		private UILabel labJob;
		private Button btnCancel;
        private UISprite vipLevel;
		private Button btnAccept;
        private Button btnChat;
        private int index;
        private UISprite bgSprite;

		public GuildApplyItem()
		{

		}

		public void Init (GameObject itemObj)
		{
            guildMemberGameObejct = itemObj;
            initView();
		}

		private void initView()
		{
            btnCancel = guildMemberGameObejct.FindInChild<Button>("btn_reject");
            btnAccept = guildMemberGameObejct.FindInChild<Button>("btn_accept");
            btnChat = guildMemberGameObejct.FindInChild<Button>("btn_chat");

		    labLevel = guildMemberGameObejct.FindInChild<UILabel>("level");

            vipLevel = guildMemberGameObejct.FindInChild<UISprite>("vip");
            labName = guildMemberGameObejct.FindInChild<UILabel>("fmlname");

            labJob = guildMemberGameObejct.FindInChild<UILabel>("job");
            bgSprite = guildMemberGameObejct.FindInChild<UISprite>("bg");

            btnCancel.onClick = CancelOnClick;
            btnAccept.onClick = AcceptOnClick;
            btnChat.onClick = ChatOnClick;
		}

		public void SetMemberInfo (PGuildApplyMember info, int i)
		{
            index = i;
            memberInfo = info;
            // Level text is built by RoleRebornMode from the raw lvl rather than shown directly.
            labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(memberInfo.lvl);
            vipLevel.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
            labName.text = memberInfo.name;
            labJob.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)memberInfo.job);
            guildMemberGameObejct.SetActive(true);
            // Name pads the index to four digits, e.g. index 7 gives "item_0007", so text order of
            // names follows the index.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');

            // Even and odd indices alternate between two background sprites.
            bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
		}


        private void CancelOnClick(GameObject go)
        {
            // Without permission nothing is sent and a message is shown instead; with it, the
            // waiting view opens before the request goes out.
            if(Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.Verify(memberInfo.id, false);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void AcceptOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                 Singleton<Waiting.WaitingView>.Instance.OpenView();
                // Same call as CancelOnClick, but passing true instead of false.
                Singleton<GuildMode>.Instance.Verify(memberInfo.id, true);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_200"), MessageManager.ShowType.NORMAL);
            }
        }

        private void ChatOnClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(memberInfo.id);
        }
	}
}
