/*
 * Shows a pop-up of actions for one guild member, and picks which actions to offer by comparing
 * that member's position with the local player's own. ShowWindow stores the member and then opens
 * the view, so the member field is set before HandleAfterOpenView runs UpdateInfo. UpdateInfo
 * shows or hides the rank-dependent buttons and sizes the background to fit them. Each action
 * handler closes the pop-up and then passes the member id to the chat, friend, role-info or guild
 * singleton. Guild actions go through GuildMode.ManageGuild with a numeric code and a target
 * position byte.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Friend;
using Com.Game.Module.Chat;


namespace Com.Game.Module.Guild
{
    public class GuildRuleView : BaseView<GuildRuleView>
    {
        private Button btnClose;
        private UISprite bg;
        private Button btnSiliao;//私聊
        private Button btnFriend;//好友
        private Button btnInviteTeam;//队伍
        private Button btnAssign;//移交会长
        private Button btnReduce;//降职
        private Button btnPromote;//升职，或者转正

        private Button btnConvertion; //转正
        private Button btnKick; //踢人
        private Button btnLook; // 查看
        private UIGrid grid;
        /// <summary>
        /// Member the pop-up acts on. Only ShowWindow sets it, and UpdateInfo and every click
        /// handler read it, so it must be assigned before the view opens.
        /// </summary>
        private PCustomDataType.PGuildMember member;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            bg = FindInChild<UISprite>("tanchuang1/diban");
            btnSiliao = FindInChild<Button>("grid/btn_siliao");
            btnFriend = FindInChild<Button>("grid/btn_friend");
            btnInviteTeam = FindInChild<Button>("grid/btn_invite_team");
            // The team-invite button is hidden once here and UpdateInfo never shows it again, so
            // it takes no place in the grid layout.
            btnInviteTeam.SetActive(false);
            btnAssign = FindInChild<Button>("grid/btn_assign");
            btnReduce = FindInChild<Button>("grid/btn_reduce");
            btnLook = FindInChild<Button>("grid/btn_look");
            btnPromote = FindInChild<Button>("grid/btn_promote");
            btnConvertion = FindInChild<Button>("grid/btn_conversion");
            btnKick = FindInChild<Button>("grid/btn_kick");
            grid = FindInChild<UIGrid>("grid");
            btnClose.onClick = CloseOnClick;
            btnSiliao.onClick = SiliaoOnClick;
            btnFriend.onClick = FriendOnClick;
            btnAssign.onClick = AssignOnClick;
            btnReduce.onClick = ReduceOnClick;
            btnPromote.onClick = PromoteOnClick;
            btnConvertion.onClick = ConvertionOnClick;
            btnKick.onClick = KickOnClick;
            btnLook.onClick = LookOnClick;


            // These two buttons, like btnLook, are shown for every member whatever the ranks; only
            // the buttons toggled in UpdateInfo change.
            btnSiliao.SetActive(true);
            btnFriend.SetActive(true);

        }


        private void UpdateInfo()
        {
            GuildPosition memPos = (GuildPosition)member.position;
            GuildPosition mePos = (GuildPosition)MeVo.instance.guildPosition;
            // The base height covers the always-visible buttons, and each optional button shown
            // below adds 55. For example, a President viewing a VicePresident shows assign and
            // reduce, giving 215 + 55 + 55 = 325, while a NormalMember viewing anyone keeps 215.
            int bgheight = 215;
            if (mePos == GuildPosition.President && memPos == GuildPosition.VicePresident) //移交会长
            {
                btnAssign.SetActive(true);
                bgheight += 55;
            }
            else
            {
                btnAssign.SetActive(false);
            }
            // A President may reduce a VicePresident or an EliteMember; a VicePresident may reduce
            // only an EliteMember.
            if ((mePos == GuildPosition.President && (memPos == GuildPosition.VicePresident || memPos == GuildPosition.EliteMember))
                || (mePos == GuildPosition.VicePresident && memPos == GuildPosition.EliteMember)
                )//降职
            {
                btnReduce.SetActive(true);
                bgheight += 55;
            }
            else
            {
                btnReduce.SetActive(false);
            }
            // A President may promote a NormalMember or an EliteMember; a VicePresident may
            // promote only a NormalMember. Trainees get btnConvertion instead.
            if ((mePos == GuildPosition.President && (memPos == GuildPosition.NormalMember || memPos == GuildPosition.EliteMember))
                || (mePos == GuildPosition.VicePresident && memPos == GuildPosition.NormalMember)
                ) //升职
            {
                btnPromote.SetActive(true);
                bgheight += 55;
            }
            else
            {
                btnPromote.SetActive(false);
            }
            // Kick needs the viewer to be President or VicePresident, and it applies only to
            // NormalMember or Trainee targets.
            if (mePos == GuildPosition.President || mePos == GuildPosition.VicePresident)
            {
                if (memPos == GuildPosition.NormalMember || memPos == GuildPosition.Trainee)   //踢出军团
                {
                    btnKick.SetActive(true);
                    bgheight += 55;
                }
                else
                {
                    btnKick.SetActive(false);
                }

            }
            else
            {
                btnKick.SetActive(false);
            }
            if (mePos == GuildPosition.President || mePos == GuildPosition.VicePresident)
            {
                // Trainees get the conversion button instead of promote. For example, a President
                // viewing a Trainee shows kick and conversion, giving a height of 325.
                if (memPos == GuildPosition.Trainee)     //转正
                {
                    btnConvertion.SetActive(true);
                    bgheight += 55;
                }
                else
                {
                    btnConvertion.SetActive(false);
                }

            }
            else
            {
                btnConvertion.SetActive(false);
            }
            // The grid is repositioned after all visibility changes so the visible buttons close
            // up, and then the background takes the total height computed above.
            grid.Reposition();
            bg.height = bgheight;
        }
        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }


        //-------------------------------------------------------------------------------
        protected override void HandleAfterOpenView()
        {
            // Runs after every open, so the buttons are recomputed from the member given to the
            // latest ShowWindow call and from the player's current guild position.
            UpdateInfo();
        }

        /// <summary>
        /// 点击私聊按钮
        /// </summary>
        /// <param name="go"></param>
        private void SiliaoOnClick(GameObject go)
        {
            CloseView();
            Singleton<ChatMode>.Instance.requestChatRoleInfo(member.id);
        }


        private void FriendOnClick(GameObject go)
        {
            if (Singleton<FriendMode>.Instance.findFriend(member.id) != null)
            {
                // If the member is already a friend, only a message is shown and the pop-up stays
                // open; no request is sent.
                MessageManager.Show(LanguageManager.GetWord("GuildRuleView_300"), MessageManager.ShowType.NORMAL); //提示：对方已经是您的好友了
                return;
            }
            CloseView();
            Singleton<FriendControl>.Instance.SendFriendAskInfo(member.id);
        }

        private void InviteOnClick(GameObject go)
        {
        }

        private void ReduceOnClick(GameObject go)
        {
            CloseView();
            // Sends the member's current position value plus one as the new position, so position
            // 3 becomes 4, then narrows it to byte.
            int position = member.position + 1;
            Singleton<GuildMode>.Instance.ManageGuild(2, member.id, (byte)position);
        }

        private void PromoteOnClick(GameObject go)
        {
            CloseView();
            // Mirrors ReduceOnClick with minus one, so position 3 becomes 2. UpdateInfo shows this
            // button only for NormalMember or EliteMember targets.
            int position = member.position - 1;
            Singleton<GuildMode>.Instance.ManageGuild(1, member.id, (byte)position);
        }

        private void ConvertionOnClick(GameObject go)
        {
            CloseView();
            // Uses the same code 1 as promote, but with a fixed target position of 4 rather than
            // one derived from the member's position.
            Singleton<GuildMode>.Instance.ManageGuild(1, member.id, 4);
        }

        private void LookOnClick(GameObject go)
        {
            CloseView();
            // Closes this pop-up before opening the other player's info view for the same member
            // id.
            Singleton<Role.OtherInfoView>.Instance.OpenView(member.id);
        }

        private void KickOnClick(GameObject go)
        {
            CloseView();
            // Sends code 3 with a position of 0; here the position argument is not derived from
            // the member.
            Singleton<GuildMode>.Instance.ManageGuild(3, member.id, 0);
        }

        /// <summary>
        /// 移交会长
        /// </summary>
        /// <param name="go"></param>
        private void AssignOnClick(GameObject go)
        {
            CloseView();
            // Sends code 0 with the fixed position 1. UpdateInfo shows this button only when a
            // President views a VicePresident.
            Singleton<GuildMode>.Instance.ManageGuild(0, member.id, 1);
        }

        private void Dismiss()
        {
            Singleton<GuildMode>.Instance.ManageGuild(2, member.id, 0);

        }

        /// <summary>
        /// Entry point for callers. The member must be stored before OpenView because
        /// HandleAfterOpenView reads it at once.
        /// </summary>
        public void ShowWindow(PCustomDataType.PGuildMember member)
        {
            this.member = member;
            this.OpenView();
        }


    }
}
