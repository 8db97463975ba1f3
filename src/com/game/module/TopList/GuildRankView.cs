/*
 * Shows a guild ranking page: a scrollable list of ranked rows on the right and, on the left, the
 * selected entry's role model, name, guild name and VIP icon. TopListView drives it through
 * SetRank, which stores the message and type, fills or reuses rows through SetRankInfo and
 * setSingleRankInfo, and selects row 0 when the type changes. Clicking a row calls SetSelectedPos,
 * which moves the highlight and starts an asynchronous model load that LoadRoleImage places. Name
 * clicks and the show button open another player's info view and close the top list.
 */
using com.game.Public.Confirm;
using Proto;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Chat;
using UnityEngine;
using System.Linq;
using System;
using com.game;
using com.game.Public.UICommon;
using com.game.utils;
using System.Collections.Generic;
using com.game.sound;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Com.Game.Module.TopList
{
    class GuildRankView : BaseView<GuildRankView>
    {
        /// <summary>
        /// Rows cloned from the template, in row order; row i is named with i padded to four
        /// digits, which the click handlers parse back to index RankMsg.info.
        /// </summary>
        List<GameObject> rankInfoList;
        #region vars
        //右上自己的排名信息
        GameObject self;
        GameObject selected;
        int selectedPos;

        GameObject left;
        GameObject role;
        SpinWithMouse spin;
        //右边排名列表
        GameObject rightObj;
        GameObject itemMode;
        GameObject addMore;
        UIGrid grid;
        UIScrollView scrollView;

        /// <summary>
        /// Entry the left panel currently shows; lets SetSelectedRoleInfo skip rebuilding when the
        /// same entry is selected again.
        /// </summary>
        PCustomDataType.PRank currentPRank;

        UILabel name;
        UILabel guildName;
        UISprite sprVip;
        UILabel timeLabel;

        /// <summary>
        /// Type of the last message given to SetRank, 0 after Init. In setSingleRankInfo, type 4
        /// turns the value column into a level name.
        /// </summary>
        ushort type;
        /// <summary>
        /// Set by the first non-empty message, so the scroll is reset only once and later pages
        /// keep the user's position.
        /// </summary>
        bool init;
        Button btnShow;
        /// <summary>
        /// Every click handler indexes this message's info list, so it has to match the rows
        /// currently built.
        /// </summary>
        Proto.RankInfoMsg_20_1 RankMsg;
        #endregion
        readonly int RankNum = 10;

        bool isNew;
        public GuildRankView()
        {
        }
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer;}}
        /// <summary>
        /// Finds children by path. The row template "0", the left panel and the highlight stay
        /// hidden until data arrives; clicks on the "z" child go to TopListView.AddMore.
        /// </summary>
        protected override void Init()
        {
            init = false;
            type = 0;

            rankInfoList = new List<GameObject>();
            grid = this.FindInChild<UIGrid>("right/container/oncenter");
            scrollView = this.FindInChild<UIScrollView>("right/container");
            itemMode = this.FindChild("right/container/oncenter/0");
            itemMode.SetActive(false);
            addMore = this.FindChild("right/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = this.FindChild("right/self");

            left = this.FindChild("left");
            left.SetActive(false);
            selected = this.FindChild("right/select");
            selected.SetActive(false);
            rightObj = this.FindChild("right");
            name = this.FindInChild<UILabel>("left/name");
            guildName = this.FindInChild<UILabel>("left/guildName");
            sprVip = this.FindInChild<UISprite>("left/vip");
            timeLabel = this.FindInChild<UILabel>("right/Time");

            spin = this.FindInChild<SpinWithMouse>("left/modelbg");

            btnShow = this.FindInChild<Button>("left/btn_show");
            btnShow.onClick = ShowOnClick;
        }
        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// Uses selectedPos, so SetSelectedPos must have run for the current message before this
        /// button is used.
        /// </summary>
        private void ShowOnClick(GameObject go)
        {
            PRank pr = RankMsg.info[selectedPos];
            Singleton<Role.OtherInfoView>.Instance.OpenView((pr.role[0]).userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        /// <summary>
        /// Pairs entry i with row i and clones a new row from the template only when the list is
        /// shorter. Rows are never removed here; only disableAllRankInfo hides them, on a type
        /// change. The grid is repositioned after all rows are filled.
        /// </summary>
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            List<PRank> ranks = msg.info;
            for (int i = 0, count = ranks.Count; i < count; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // int.Parse restores the index from this name: row 12 is named "0012".
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], ranks[i], i);
            }
            grid.Reposition();
            setSelfRankInfo(msg);

            // When isKaifuData is set the time label is cleared; otherwise it formats the current
            // server time.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("GuildRankView_100"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
        }

        /// <summary>
        /// msg.pos is the player's own place. A value of 0 means no place, and the text then
        /// depends on whether guildId is above 0.
        /// </summary>
        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            if (msg.pos != 0)
            {
                self.FindInChild<UILabel>("numvalue").text = msg.pos.ToString();
            }
            else
            {
                if (MeVo.instance.guildId > 0)
                {
                    self.FindInChild<UILabel>("numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
                }
                else
                {
                    self.FindInChild<UILabel>("numvalue").text = LanguageManager.GetWord("GuildRankView_200"); 
                }
            }
        }

        private void setSingleRankInfo(GameObject rankRow, PRank rank, int index)
        {
            UILabel name = rankRow.FindInChild<UILabel>("name");
            // [u]...[-] is NGUI markup that underlines the name, and ResizeCollider fits the click
            // area to the new text. onNameClick reads the index from the label's parent, so the
            // label must stay a direct child of the row.
            name.text = "[u]" + rank.role[0].name + "[-]";
            name.ResizeCollider();
            name.GetComponent<UIWidgetContainer>().onClick = onNameClick;

            UILabel guildName = rankRow.FindInChild<UILabel>("guildName");
            guildName.text = rank.guildName;

            UILabel zhanli = rankRow.FindInChild<UILabel>("zhanli");

            // For type 4, data[0] is treated as a SysLevelVo id and its level name is shown; other
            // types show it as a formatted fight value.
            if (type == 4) zhanli.text = BaseDataMgr.instance.GetDataById<SysLevelVo>((uint)rank.data[0]).lvl_name;
            else zhanli.text = StringUtils.formatFight(rank.data[0]);

            UILabel numLabel = rankRow.FindInChild<UILabel>("num");

            UISprite sp = rankRow.FindInChild<UISprite>("background");
            UISprite bg = rankRow.FindInChild<UISprite>("bg");

            // Rows 0 to 2 show a rank sprite instead of a number. The sprite is named only while
            // it is inactive and has no children. From index 3 on, the number is shown and the
            // sprite is hidden: index 5 shows "6".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    if (!sp.gameObject.activeSelf)
                    {
                        if (sp.gameObject.gameObject.transform.childCount == 0)
                        {
                            sp.spriteName = com.game.Public.UICommon.UIUtils.GetRankSpriteName(System.Convert.ToByte(index + 1));
                            NGUITools.SetActive(sp, true);
                        }
                    }
                    NGUITools.SetActive(numLabel, false);
                    break;
                default:
                    numLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(sp, false);
                    break;
            }

            rankRow.SetActive(true);
            // The player's own row gets Color1 and the liebiaodi3 background; other rows get
            // Color2 and alternate liebiaodi1 and liebiaodi2 by even and odd index.
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                name.color = ColorConst.Color1_color;
                guildName.color = ColorConst.Color1_color;
                numLabel.color = ColorConst.Color1_color;
                zhanli.color = ColorConst.Color1_color;
                bg.spriteName = "liebiaodi3";
            }
            else
            {
                name.color = ColorConst.Color2_color;
                guildName.color = ColorConst.Color2_color;
                numLabel.color = ColorConst.Color2_color;
                zhanli.color = ColorConst.Color2_color;
                bg.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

        private void onNameClick(GameObject go)
        {
            // go is the name label, so its parent is the row whose four-digit name gives the
            // index.
            int index = int.Parse(go.transform.parent.name);
            PRank pr = RankMsg.info[index];
            Singleton<Role.OtherInfoView>.Instance.OpenView((pr.role[0]).userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        /// <summary>
        /// Hides every built row but keeps it in rankInfoList, so SetRankInfo can reuse it.
        /// </summary>
        private void disableAllRankInfo()
        {
            scrollView.ResetPosition();
            foreach (GameObject go in rankInfoList)
            {
                go.SetActive(false);
            }
        }

        private void SetSelectedPos(int pos)
        {
            // Parenting the highlight to the row at its origin makes it scroll with that row.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        /// <summary>
        /// Rebuilds only when the entry differs from currentPRank. The model is created
        /// asynchronously and passed to LoadRoleImage in the callback. The name gets a prefix from
        /// RoleRebornMode for the level. The VIP sprite shows only outside TW_CHECK mode and when
        /// vip is above 0.
        /// </summary>
        private void SetSelectedRoleInfo(int pos)
        {
            PRank pr = RankMsg.info[pos];
            if (currentPRank != pr)
            {
                RoleDisplay RoleModel = new RoleDisplay();
                RoleModel.CreateRole(
                    pr.role[0].job,
                    pr.role[0].weapon,
                    pr.role[0].weaponStar,
                    pr.role[0].fashion,
                    0,
                    pr.role[0].wing,
                    0,
                    delegate(GameObject obj)
                    {
                        LoadRoleImage(RoleModel, obj);
                    },
                    1
                );
                name.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv((int)pr.role[0].lvl) + pr.role[0].name;
                guildName.text = pr.guildName + LanguageManager.GetWord("GuildRankView_300");
                sprVip.spriteName = UIUtils.GetVipSpriteName(pr.role[0].vip);
                sprVip.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && pr.role[0].vip > 0);
            }
            currentPRank = pr;
        }

        /// <summary>
        /// Destroys any earlier model first, so only one stays in the container. If the view closed
        /// while loading, the new model is disposed and not shown. Otherwise it is placed at the
        /// container origin, turned 180 degrees around Y, scaled by 0.7 and given to the spin
        /// control, and its collider is turned off.
        /// </summary>
        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            if (role != null)
            {
                GameObject.Destroy(role);
                role = null;
            }
            if (IsOpened == false) { RoleModel.Dispose(); return; }
            role = obj;
            role.transform.parent = this.FindChild("left/modelbg/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            role.transform.localScale *= 0.7f;
            spin.target = role.transform.GetChild(0);
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true);
        }

        private void OnRoleRankInfoClick(GameObject obj)
        {
            int index = int.Parse(obj.name);
            SetSelectedPos(index);
        }

        /// <summary>
        /// Called by TopListView. A type other than the stored one hides all rows and marks the
        /// list as new. A null message hides the add-more row, calls TopListView.AddMore and opens
        /// the waiting view. Otherwise the add-more row shows while page &lt; pageSum: page 1 of 3
        /// shows it, page 3 of 3 does not.
        /// </summary>
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            this.RankMsg = msg;
            this.type = type;

            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                SetRankInfo(type, RankMsg);

                //第一次进入，强制选中第一个
                if (RankMsg.info.Count > 0)
                {
                    // Row 0 is selected once per new type; later messages of the same type keep
                    // the current selection.
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    // An empty list hides both panels and the highlight and shows TopListView's
                    // empty-state object.
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            // In TW_CHECK mode the VIP sprite stays hidden, whatever the message holds.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                sprVip.SetActive(false);
            }
        }
    }
}
