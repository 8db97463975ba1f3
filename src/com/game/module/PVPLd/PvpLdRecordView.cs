/*
 * Shows a player's record for one PVP session: summary labels filled from a record message, then a
 * scrolling log of kill, assist and death entries laid out from the top down. OpenView(msg) stores
 * the message before the base open runs, and HandleAfterOpenView reads it, so the message must be
 * set first. Log rows and separator lines come from two pools, each seeded with its template
 * object from the prefab. GetItemObj and GetSeqObj hand out the next pooled object and clone the
 * template once a pool runs out, while HideRemainObj deactivates the unused tail. Every row and
 * separator is placed at a shared running y (curY) and moves it down.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;


namespace com.game.module.PVPLd
{
    public class PvpLdRecordView : BaseView<PvpLdRecordView>
    {
        //user interface
        private UILabel labScore;
        private UILabel labKill;
        private UILabel labAssist;
        private UILabel labDead;
        private UILabel labTime;
        private UILabel labConKill;
        private UILabel labBuff;
        private Button btnClose;
        //item data
        private List<GameObject> itemList;
        /// <summary>
        /// The template separator is the first pool entry, so it is reused as the first separator
        /// rather than kept hidden as a master copy.
        /// </summary>
        private List<GameObject> sepList;
        private UIGrid itemListGrid;
        private UIScrollView itemListScrollView;
        private GameObject logItemObj;
        private GameObject sepObj;
        private GameObject noneObj;
        //pvp data
        private Proto.PvpLdRecordMsg_59_4 recordMsg;
        /// <summary>
        /// Index of the next unused pool slot; UpdateItemList resets both to 0 and each Get call
        /// advances one, so after a pass they count the objects in use.
        /// </summary>
        private int sepIndex;
        private int itemIndex;
        /// <summary>
        /// Local y for the next row, starting at 0 and going negative as rows are placed.
        /// </summary>
        private float curY;
        /// <summary>
        /// Vertical step per row; SepHeight is the step per separator. Example: a Kill log fills a
        /// row at y 0 (curY to -20), then its second row at -20 (curY to -40), then a separator at
        /// -35 (curY to -50).
        /// </summary>
        private float ContentHeight = 20f;
        private float SepHeight = 10f;
        /// <summary>
        /// Colour tag applied to title names and to the summary values.
        /// </summary>
        public string titleColorStr = "[FFBA00]";

        public override string url
        {
            get
            {
                return "UI/PVPLuanDou/PvpLdRecordView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }



        /// <summary>
        /// Values are compared as ints against PPvpLdLog.type.
        /// </summary>
        public enum LogType
        {
            Kill = 1,
            Assist = 2,
            Dead = 3
        }

        /// <summary>
        /// The message must be stored before the base OpenView, because HandleAfterOpenView reads
        /// recordMsg.
        /// </summary>
        public void OpenView(Proto.PvpLdRecordMsg_59_4 msg)
        {
            recordMsg = msg;
            OpenView();
        }


        protected override void Init()
        {
            btnClose = FindInChild<Button>("part/btn_close ");
            btnClose.onClick = CloseOnClick;
            labScore = FindInChild<UILabel>("part/score");
            labKill = FindInChild<UILabel>("part/kill");
            labAssist = FindInChild<UILabel>("part/assist");
            labDead = FindInChild<UILabel>("part/dead");
            labTime = FindInChild<UILabel>("part/time");
            labConKill = FindInChild<UILabel>("part/conkill");
            labBuff = FindInChild<UILabel>("part/buff");
            // The prefab's row and separator objects serve as both clone templates and first pool
            // entries (see InitItemList).
            logItemObj = FindChild("part/bg/scrollView/item");
            sepObj = FindChild("part/bg/scrollView/fenggexian");
            noneObj = FindChild("none");
            // Hidden here; UpdateItemList shows it only when the log list is empty.
            noneObj.SetActive(false);
            itemListScrollView = FindInChild<UIScrollView>("part/bg/scrollView");

            InitItemList();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void InitItemList()
        {
            itemList = new List<GameObject>();
            itemList.Add(logItemObj);
            sepList = new List<GameObject>();
            sepList.Add(sepObj);
        }

        /// <summary>
        /// When every pooled separator is in use, the template is cloned under the same parent at
        /// the template's local position. SetObjPosition later overrides only y.
        /// </summary>
        private GameObject GetSeqObj()
        {
            if (sepIndex >= sepList.Count)
            {
                GameObject separator = UnityEngine.Object.Instantiate(sepObj) as GameObject;
                separator.transform.parent = sepObj.transform.parent.transform;
                separator.transform.localPosition = sepObj.transform.localPosition;
                separator.transform.localRotation = Quaternion.identity;
                separator.transform.localScale = Vector3.one;
                NGUITools.SetLayer(separator, LayerMask.NameToLayer("NGUI"));
                sepList.Add(separator);
            }
            GameObject item = sepList[sepIndex++];
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// A clone starts at local zero under the template's parent. SetItemData sets only y, so a
        /// cloned row's x stays 0.
        /// </summary>
        private GameObject GetItemObj()
        {
            if (itemIndex >= itemList.Count)
            {
                GameObject logItem = UnityEngine.Object.Instantiate(logItemObj) as GameObject;
                logItem.transform.parent = logItemObj.transform.parent.transform;
                logItem.transform.localPosition = Vector3.zero;
                logItem.transform.localRotation = Quaternion.identity;
                logItem.transform.localScale = Vector3.one;
                NGUITools.SetLayer(logItem, LayerMask.NameToLayer("NGUI"));
                itemList.Add(logItem);
            }
            GameObject item = itemList[itemIndex++];
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// Deactivates every pooled object past the current indexes, so objects left over from a
        /// longer earlier list are not left visible. Afterwards both indexes equal their pool
        /// counts.
        /// </summary>
        private void HideRemainObj()
        {
            while (sepIndex < sepList.Count)
            {
                sepList[sepIndex++].SetActive(false);
            }
            while (itemIndex < itemList.Count)
            {
                itemList[itemIndex++].SetActive(false);
            }
        }

        /// <summary>
        /// Each log fills one row, and a Kill log fills two: its main row (index 0) and a row for
        /// the gained title (index 1). Example: logs [Kill, Dead] use three rows and two
        /// separators, since only the first Kill row has no separator.
        /// </summary>
        private void UpdateItemList()
        {
            List<PCustomDataType.PPvpLdLog> logs = recordMsg.log;
            // A null list returns before the reset, leaving positions, pools and noneObj as they
            // were.
            if (logs == null)
                return;
            curY = 0;
            sepIndex = 0;
            itemIndex = 0;
            noneObj.SetActive(logs.Count == 0);
            for (int i = 0; i < logs.Count; i++)
            {
                SetItemData(GetItemObj(), logs[i], 0);
                if (logs[i].type == (int)LogType.Kill)
                {
                    SetItemData(GetItemObj(), logs[i], 1);
                }
            }
            HideRemainObj();
        }

        /// <summary>
        /// index picks which of the two rows a Kill log fills; other types ignore it. The row takes
        /// the current curY, and then curY moves down past it.
        /// </summary>
        private void SetItemData(GameObject go, PCustomDataType.PPvpLdLog logData, int index)
        {
            go.SetActive(true);
            SetObjPosition(go);

            UILabel actionLabel = NGUITools.FindInChild<UILabel>(go, "action");
            UILabel scoreLabel = NGUITools.FindInChild<UILabel>(go, "score");
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel timeLabel = NGUITools.FindInChild<UILabel>(go, "time");
            // The labels are re-enabled on every fill, because a pooled row may have had them
            // hidden by an earlier Dead or second-Kill fill.
            NGUITools.SetActive(timeLabel, true);
            NGUITools.SetActive(scoreLabel, true);
            NGUITools.SetActive(nameLabel, true);

            timeLabel.text = com.game.utils.TimeUtil.GetTimeMmss((uint)logData.time);

            // A separator follows every row except the first Kill row, so a kill and its title row
            // stay together as one block.
            bool showSep = true;
            if (logData.type == (int)LogType.Dead)
            {
                NGUITools.SetActive(nameLabel, false);
                NGUITools.SetActive(scoreLabel, false);
                actionLabel.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ActionDead"), GetTitleRolename(logData.name, logData.titleId));
            }
            else if (logData.type == (int)LogType.Kill && index == 0)
            {
                showSep = false;
                actionLabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionKill");
                nameLabel.text = GetTitleRolename(logData.name, logData.titleId);
                scoreLabel.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
            }
            else if (logData.type == (int)LogType.Kill && index == 1)
            {
                NGUITools.SetActive(timeLabel, false);
                NGUITools.SetActive(scoreLabel, false);
                actionLabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionDone");
                // The second Kill row shows the title from titleId1 instead of the victim's name
                // and title.
                SysTitleVo vo = BaseDataMgr.instance.GetDataById<SysTitleVo>(logData.titleId1);
                nameLabel.text = com.game.utils.ColorUtils.GetColorText(titleColorStr,vo.name);
            }
            else if (logData.type == (int)LogType.Assist )
            {
                actionLabel.text = LanguageManager.GetWord("PvpLdRecordView_ActionAssist");
                nameLabel.text = GetTitleRolename(logData.name, logData.titleId);
                scoreLabel.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
            }
            
            // The separator goes 5 above the new curY, so it sits in the gap just above the next
            // row's position.
            curY -= ContentHeight;
            if (showSep)
            {
                GameObject sep = GetSeqObj();
                SetObjPosition(sep, 5);
                curY -= SepHeight;
            }
        }

        /// <summary>
        /// Changes only y; x and z keep their current values.
        /// </summary>
        private void SetObjPosition(GameObject obj, float delta = 0)
        {
            Vector3 pos = obj.transform.localPosition;
            pos.y = curY + delta;
            obj.transform.localPosition = pos;
        }

        /// <summary>
        /// Builds the coloured role name and appends the title name in parentheses when titleId is
        /// found in the title table. With no match, only the name is returned.
        /// </summary>
        private string GetTitleRolename(string name, uint titleId)
        {
            string roleName = com.game.utils.ColorUtils.GetColorText("[1094e9]", name);
            SysTitleVo vo = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
            if (vo != null)
            {
                roleName += "(" + com.game.utils.ColorUtils.GetColorText(titleColorStr, vo.name) + ")";
            }

            return roleName;
        }


        /// <summary>
        /// Each summary label formats a localized template with its value wrapped in titleColorStr.
        /// The log list is then rebuilt from the same message.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            labScore.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Score"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.score.ToString())));
            labKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Kill"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.kill.ToString())));
            labAssist.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Assist"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.assist.ToString())));
            labDead.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Dead"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.dead.ToString())));
            labTime.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Time"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, com.game.utils.TimeUtil.GetTimeMmss(this.recordMsg.time))));
            labConKill.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ConKill"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.seqKill.ToString())));
            labBuff.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_Buff"), (com.game.utils.ColorUtils.GetColorText(titleColorStr, this.recordMsg.buffNum.ToString())));

            UpdateItemList();
        }
    }
}
