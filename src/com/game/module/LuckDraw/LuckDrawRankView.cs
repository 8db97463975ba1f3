/*
 * Shows the luck-draw ranking panel: the prize wing's name, attribute and preview on the player's
 * own model, the top three rank rows, the current leader's name, the consumed amount and an
 * end-of-event countdown. Everything is filled when LuckDrawMode raises its UPDATE_RANK data
 * event, and the wing id and end time read first are then used by the model load and the
 * countdown. The countdown takes one second off time_end on each showTime call, and ChangeTime
 * reschedules itself through vp_Timer once a second for as long as TimeUpdate stays true. Destroy
 * stops that loop and disposes the preview model.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.utils;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawRankView : BaseView<LuckDrawRankView>
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private const string URL = "UI/LuckDraw/LuckDrawRankView.assetbundle";

        #region 所有界面属性

        private GameObject rank;
        private GameObject rank1;
        private GameObject rank2;
        private GameObject rank3;

        private UILabel lblRankExplain;
        private UILabel lblWingName;
        private UILabel lblProperty;
        private UILabel lblPlayerName;
        private UILabel lblTimeEnd;
        private UILabel lblConsume;

        private uint wingId;
        /// <summary>
        /// Gates the one-second countdown loop. showTime sets it to true only while less than a day
        /// remains.
        /// </summary>
        private bool TimeUpdate = false;
        /// <summary>
        /// The single handle that every ChangeTime reschedule reuses, so one Cancel in Destroy
        /// stops the pending tick.
        /// </summary>
        private vp_Timer.Handle timeHandle = new vp_Timer.Handle();
        /// <summary>
        /// Remaining seconds, copied from LuckDrawMode on each rank update and then counted down
        /// locally.
        /// </summary>
        private uint time_end;

        #endregion

        #region override

        public override string url
        {
            get { return URL; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override Boolean isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Closing re-activates the main luck-draw view before this panel closes.
            FindInChild<Button>("btn_close").onClick = (go) => { Singleton<LuckDrawView>.Instance.gameObject.SetActive(true); CloseView(); };

            lblWingName = FindInChild<UILabel>("left/wing_name");
            lblProperty = FindInChild<UILabel>("left/wing_shuxing");

            lblRankExplain = FindInChild<UILabel>("right/shuoming");
            lblPlayerName = FindInChild<UILabel>("right/player/lbl_player");
            lblTimeEnd = FindInChild<UILabel>("right/time/lbl_time");
            lblConsume = FindInChild<UILabel>("right/consume/lbl_consume");

            rank = FindChild("right/rank/rank_title");
            rank1 = FindChild("right/rank/rank1");
            rank2 = FindChild("right/rank/rank2");
            rank3 = FindChild("right/rank/rank3");

            modelSpin = FindInChild<SpinWithMouse>("left/rolewing/roleBg");
            modelContainer = FindChild("left/rolewing/modelContainer");
        }

        protected override void HandleAfterOpenView()
        {
        }
        //注册事件
        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += DataUpdated;
        }
        //取消注册
        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<LuckDrawMode>.Instance.UPDATE_RANK)
            {
                // Must run first: it sets wingId and time_end, which loadRoleMode and showTime
                // read.
                getWingAndPlayerName();
                getRankData();
                loadRoleMode();
                showTime();
                ChangeTime();
            }
        }
        #endregion

        #region 自定义方法

        private void getRankData()
        {
            // A row's visibility depends only on the list count, but the slot it fills comes from
            // each entry's pos. An entry whose pos is outside 1 to 3 is not shown.
            List<PCustomDataType.PDrawRank> rankList = Singleton<LuckDrawMode>.Instance.RankList;
            if (rankList.Count > 0)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    rank1.SetActive(rankList.Count >= 1);
                    rank2.SetActive(rankList.Count >= 2);
                    rank3.SetActive(rankList.Count >= 3);

                    switch (rankList[i].pos)
                    {
                        case 1:
                            MakeRankRow(rank1, rankList[i]);
                            break;
                        case 2:
                            MakeRankRow(rank2, rankList[i]);
                            break;
                        case 3:
                            MakeRankRow(rank3, rankList[i]);
                            break;
                    }
                }
            }
            else
            {
                rank1.SetActive(false);
                rank2.SetActive(false);
                rank3.SetActive(false);
            }
        }

        private void MakeRankRow(GameObject parent, PCustomDataType.PDrawRank prank)
        {
            // Uses a different color tag when the row's name matches the logged-in player's name,
            // highlighting the player's own entry.
            string style = prank.name == MeVo.instance.Name ? "[8f602f]" : "[4e321e]";

            NGUITools.FindInChild<UILabel>(parent, "paiming").text = style + prank.pos;
            NGUITools.FindInChild<UILabel>(parent, "name").text = style + prank.name;
            NGUITools.FindInChild<UILabel>(parent, "money").text = style + prank.diam;
        }

        private void getWingAndPlayerName()
        {
            time_end = Singleton<LuckDrawMode>.Instance.Time_End;

            // Wing_Id is a goods item id. The item's other field holds the actual wing id, and
            // uint.Parse throws if that text is not a number.
            uint id = Singleton<LuckDrawMode>.Instance.Wing_Id;
            SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(id);
            wingId = uint.Parse(sysItemVo.other);

            string playerName = Singleton<LuckDrawMode>.Instance.Player_Name;
            // An empty leader name is replaced by a localized placeholder.
            lblPlayerName.text = playerName == string.Empty ? LanguageManager.GetWord("LuckDrawRankView_100") : playerName;
            lblConsume.text = Singleton<LuckDrawMode>.Instance.Consume_Money.ToString();

            string name = sysItemVo.name;
            lblWingName.text = name;
            lblRankExplain.text = LanguageManager.GetWord("LuckDrawRankView_200") + name + LanguageManager.GetWord("LuckDrawRankView_300");
            //获取翅膀属性
            SysWingChangeVo sg = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wingId);
            if (sg != null)
            {
                // The att string is parsed into ints. The first is taken as the attribute type and
                // the second as its bonus value, shown as "name+ value".
                int[] atts = StringUtils.GetStringToInt(sg.att);
                string propert = VoUtils.GetRoleAttr(atts[0]);
                string addProperty = propert + "+ " + atts[1];
                lblProperty.text = addProperty;
            }
        }

        private void ChangeTime()
        {
            if (TimeUpdate)
            {
                showTime();
                vp_Timer.In(1f, ChangeTime, timeHandle);
            }
        }

        private void showTime()
        {
            // Decrements before checking, so each call consumes one second. Zero stays at zero, so
            // the unsigned value never wraps.
            if (time_end > 0)
            {
                time_end--;
            }
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[ff0000]00：00：00[-]";
                return;
            }
            // Example: 3725 seconds gives day 0, hour 1, minute 2, second 5, shown as red 01：02：05
            // with the loop kept running. 90061 gives day 1, hour 1, shown as days and hours, and
            // the loop stops.
            uint day = time_end / (24 * 60 * 60);
            uint hour = (time_end - day * 24 * 60 * 60) / (60 * 60);
            uint minute = (time_end - day * 24 * 60 * 60 - hour * 60 * 60) / 60;
            uint second = time_end % 60;
            if (day >= 1)
            {
                // With a day or more left, only days and hours are shown and the per-second loop
                // is not kept alive. The display updates again only on the next rank update.
                TimeUpdate = false;
                lblTimeEnd.text = "[279800]" + string.Format("{0:D2}", day) + LanguageManager.GetWord("LuckDrawRankView_400") + string.Format("{0:D2}", hour) + LanguageManager.GetWord("LuckDrawRankView_500");
            }
            else
            {
                TimeUpdate = true;
                lblTimeEnd.text = "[ff0000]" + string.Format("{0:D2}", hour) + "：" + string.Format("{0:D2}", minute) + "：" + string.Format("{0:D2}", second) + "[-]";
            }
        }

        private void loadRoleMode()
        {
            // The model is built only once per view instance, so later rank updates do not reload
            // a different wing.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job,
                     MeVo.instance.WeaponId,
                     MeVo.instance.WeaponStar,
                     MeVo.instance.fashionId,
                     MeVo.instance.FashionStar,
                     wingId == 0 ? MeVo.instance.WingId : wingId,
                     wingId == 0 ? MeVo.instance.WingStar : (byte) 0,
                     LoadRoleCallBack,
                     1);
            }
        }
        private void LoadRoleCallBack(GameObject go)
        {
            // The load can finish after the view has been destroyed. In that case the callback
            // leaves the model untouched.
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;

            SetModel();
        }
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Parents the model under the container, resets its position, turns it 160 degrees
                // about the vertical axis, and moves it to the TopUI layer to match this view's
                // top layer.
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(160, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                // 屏蔽点击人物
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public override void Destroy()
        {
            // Clearing the flag and cancelling the handle together ensures no pending tick writes
            // to a destroyed label.
            TimeUpdate = false;
            timeHandle.Cancel();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        #endregion
    }
}
