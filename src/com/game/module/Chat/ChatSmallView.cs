/*
 * Shows a small chat overlay with the three most recent messages on the main view or the battle
 * view. OpenView(parent, type, button) stores the parent before the base open, and
 * HandleAfterOpenView then reparents the view and puts its panel above the host. On each ChatMode
 * update, ShowChatContent keeps a rolling list of up to three messages and schedules delayShowMsg
 * once per burst. delayShowMsg shows the overlay, restarts a 20-second hide timer and restarts the
 * ShowMsgs coroutine, which lays out the rows and sizes the background. Clicking the background
 * closes all views and opens the full chat UI.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.main;
using com.game.module.battle;
using System.Collections.Generic;

namespace Com.Game.Module.Chat
{

    internal class ChatSmallView : BaseView<ChatSmallView>
    {

        private float nextPosX = -145;
        private float startPosY = 54;
        private const float chatViewAphla = 0.7f;
        private const float chatViewAphla2 = 0f;
        private float nextPosY;
        public List<GameObject> msgList = new List<GameObject>();
        /// <summary>
        /// Upper limit for the background height set in ShowMsgs.
        /// </summary>
        private int MAX_HEIGHT = 104;
        public ChatSmallViewType openType;
        public List<ChatVo> RecMsgList = new List<ChatVo>();
        private Transform parent;
        private Button btn_liaotian;
        public UIPanel MsgPannel;
        private UIScrollView chat_scroll_view;
        private UISprite background;
        private BoxCollider clickCollider;
        private CoroutineTask showMsgTask;
        private float starPosYDef = 54f;
        public override bool waiting
        {
            get { return false; }
        }

        public override string url
        {
            get
            {
                return "UI/Chat/ChatSmallView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            MsgPannel = FindInChild<UIPanel>("TXT");
            chat_scroll_view = MsgPannel.GetComponent<UIScrollView>();
            chat_scroll_view.enabled = false;
            background = FindInChild<UISprite>("background2");
            clickCollider = this.FindInChild<BoxCollider>("background2");
            this.FindInChild<Button>("background2").onClick = ChatOnClick;
            GameObject msg = FindInChild<Transform>("TXT/zy").gameObject;
            msg.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = ChatView.Instance.ContentOnClick;
            msgList.Add(msg);
            // The template plus two copies gives three rows, matching the three-message cap in
            // ShowChatContent; ShowMsgs takes one row per message.
            for (var i = 0; i < 2; i++)
            {
                GameObject newObj = NGUITools.AddChild(msg.transform.parent.gameObject, msg);
                newObj.transform.localPosition = msg.transform.localPosition;
                newObj.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = ChatView.Instance.ContentOnClick;
                msgList.Add(newObj);
            }
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Starts hidden; only an incoming message makes it visible.
            this.gameObject.SetActive(false);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(true);
            }
			
			this.gameObject.transform.parent = parent;
			// Applied after reparenting, so the offset is relative to the new parent.
			this.gameObject.transform.localPosition = new Vector3(126,0);

            // One depth above the host panel so the messages draw over it.
            if (openType == ChatSmallViewType.mainView)
            {
                MsgPannel.depth = MainView.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else
                MsgPannel.depth = BattleView.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
        }

        protected override void HandleBeforeCloseView()
        {
            if (btn_liaotian != null)
            {
                btn_liaotian.SetActive(true);
            }
            // Pending timers for these callbacks are cancelled, and the layout coroutine is
            // stopped, so nothing runs against a closed view.
            vp_Timer.CancelAll("ChangeAlphaMainChat");
            vp_Timer.CancelAll("HideMianChat");
            vp_Timer.CancelAll("delayShowMsg");
            if (showMsgTask != null)
            {
                showMsgTask.Stop();
                showMsgTask = null;
            }
        }
        public void OpenView(Transform _parent, ChatSmallViewType _openType = ChatSmallViewType.mainView, Button btn_liaotian = null)
        {
            parent = _parent;
            this.btn_liaotian = btn_liaotian;
            openType = _openType;
            OpenView();
        }
        public override void RegisterUpdateHandler()
        {
            ChatMode.Instance.dataUpdated += ShowChatContent;
        }

        public override void CancelUpdateHandler()
        {
            ChatMode.Instance.dataUpdated -= ShowChatContent;
        }
        private void ShowChatContent(object sender, int code)
        {
            if (code == ChatMode.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                var tempVo = ChatMode.Instance.smallChatVo;
                // In guild war mode only guild messages are kept.
                if (openType == ChatSmallViewType.guildWar && tempVo.chatType != (byte)ChatType.Guild)
                    return;
                if (RecMsgList.Count < 3)
                {
                    RecMsgList.Add(tempVo);
                }
                else
                {
                    // Drops the oldest message: holding A, B, C, a new D leaves B, C, D.
                    RecMsgList.Remove(RecMsgList[0]);
                    RecMsgList.Add(tempVo);
                }
                // Several updates within 0.01 seconds share one redraw.
                if (!vp_Timer.Contains("delayShowMsg"))
                {
                    vp_Timer.In(0.01f, delayShowMsg);
                }
            }
        }
        private void delayShowMsg()
        {
            ShowMainChat();
            if (showMsgTask != null)
            {
                showMsgTask.Stop();
                showMsgTask = null;
            }
            showMsgTask = CoroutineManager.StartCoroutine(ShowMsgs());
        }

        private void ShowMainChat()
        {
            gameObject.SetActive(true);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(false);
            }
            vp_Timer.CancelAll("HideMianChat");
            // Each new message restarts the 20-second countdown to hiding.
            vp_Timer.In(20f, HideMianChat);
        }
        private void ShowMainChatEnd()
        {
        }

        private void ChangeAlphaMainChat()
        {
        }
        private void HideMianChat()
        {
            gameObject.SetActive(false);
            if (btn_liaotian)
            {
                btn_liaotian.SetActive(true);
            }
        }
        private void HideMainChatEnd()
        {
        }

        /// <summary>
        /// Rows are placed downward from startPosY, each one its label height plus 2 below the
        /// previous one, yielding a frame after each row.
        /// </summary>
        private System.Collections.IEnumerator ShowMsgs()
        {
            nextPosY = startPosY;
            int msgIndex = 0;
            var nCount = 0;
            float magTotalHeight = 0;
            chat_scroll_view.DisableSpring();
            foreach (var recChat in RecMsgList)
            {
                nCount++;
                GameObject msg = msgList[msgIndex++];
                msg.gameObject.SetActive(true);
                msg.transform.localPosition = new Vector3(nextPosX, nextPosY, 0);
                msg.transform.localRotation = new Quaternion(0, 0, 0, 0);
                msg.transform.localScale = new Vector3(1, 1, 1);
                ChatMode.Instance.setChatItem(msg, recChat);

                // Includes colliders on inactive children, so no part of a row takes clicks in
                // this overlay.
                var boxs = msg.GetComponentsInChildren<BoxCollider>(true);
                foreach (var box in boxs)
                {
                    box.enabled = false;
                }

                UILabel content = msg.transform.Find("content").GetComponent<UILabel>();
                magTotalHeight = magTotalHeight + content.height + 2 ;

                nextPosY = nextPosY - content.height - 2;

                yield return 0;
            }



            // Example: label heights 20 and 30 move nextPosY from 54 to 32 and then to 0, giving
            // 54 - 0 - 5 = 49, below the 104 cap.
            int tempHeight = (int)(startPosY - nextPosY) - 5;
            background.height = tempHeight > MAX_HEIGHT ? MAX_HEIGHT : tempHeight;
            
            
            // Rows beyond the current message count are hidden, for example when only one message
            // has arrived.
            for (int i = 0; i < msgList.Count; i++)
            {
                GameObject msg = msgList[i];
                msg.gameObject.SetActive(i < RecMsgList.Count);
            }
		}
        /// <summary>
        /// Records a newbie step before opening the full chat UI.
        /// </summary>
        private void ChatOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            com.net.debug.StatisLog.SendNewbieStep(10260);
            ChatControl.Instance.OpenChatUI(false);
        }
    }
}
