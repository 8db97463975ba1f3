/*
 * Shows queued notices as a scrolling banner on the top UI layer. When the notice model reports an
 * update, UpdateNotice fetches a notice, raises the background if it is down, then slides the
 * label into place. Three seconds later the label is parked below and the next notice is fetched;
 * if none is left, a one-second wait comes before the background is lowered and hidden. isPlaying
 * stops a new update from starting mid-animation, and isBGMoveUp records that the background is
 * already raised so later notices skip that step.
 */
using com.game.module.Chat;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    public class NoticeController : BaseView<NoticeController>
    {
        /// <summary>
        /// Set while the background tween, the label slide or the three-second hold is running.
        /// UpdateNotice returns early while it is true, and it is cleared once the label is reset
        /// or the background has finished lowering.
        /// </summary>
        bool isPlaying = false;
        /// <summary>
        /// Set by ShowLblNoticeMove, which runs only once the background is up. Only the lowering
        /// tween's finished callback resets it.
        /// </summary>
        bool isBGMoveUp = false;

        GameObject background;
        UILabel labNotice;

        /// <summary>
        /// How far the background rises when shown, and how far below zero the label is parked
        /// between notices.
        /// </summary>
        private const float NoticeHeight = 18;
        CoroutineTask MoneNoticeLabelTask;
        CoroutineTask MoveNoticeViewDownTask;
        TweenPosition tp;


        public override bool waiting
        {
            get { return false; }
        }
        public override string url
        {
            get { return "UI/Main/NoticeView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        protected override void Init()
        {
            background = FindChild("anchor/content");
            labNotice = FindInChild<UILabel>("anchor/content/label");
        }
        public override void RegisterUpdateHandler()
        {
            NoticeMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            NoticeMode.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Other update codes from the notice model are ignored.
            if (code == NoticeMode.Instance.UPDATE_NOTICE)
            {
                UpdateNotice();
            }
        }

        void UpdateNotice()
        {
            // A notice skipped here is picked up later, because the end of the hold, the delayed
            // hide check and the lowering callback all call back into UpdateNotice.
            if (isPlaying || labNotice == null)
            {
                return;
            }
            var vo = NoticeMode.Instance.GetNotice();
            if (vo == null)
            {
                isPlaying = false;
                return;
            }
            labNotice.text = vo.content;
            // Cancels a pending hide check, so a notice arriving in the one-second wait after the
            // queue emptied reuses the raised background.
            StopTask();

            if (!isBGMoveUp)
            {
                ShowNoticeView(true);
            }
            else
            {
                ShowLblNoticeMove();
            }
        }

        void StopTask()
        {
            if (MoveNoticeViewDownTask != null)
            {
                CoroutineManager.StopCoroutine(MoveNoticeViewDownTask);
                MoveNoticeViewDownTask = null;
            }
            if (MoneNoticeLabelTask != null)
            {
                CoroutineManager.StopCoroutine(MoneNoticeLabelTask);
                MoneNoticeLabelTask = null;
            }
        }


        /// <summary>
        /// 显示走马灯
        /// </summary>
        void ShowLblNoticeMove()
        {
            isPlaying = true;
            isBGMoveUp = true;
            var duration = 1f;
            // In these maps the slide gets faster as rumors queue up, by 0.2 s per entry, with a
            // floor of 0.2 s. With three entries, 1 - 0.6 gives 0.4 s; with six, -0.2 is raised to
            // 0.2 s.
            if (MapParser.Instance.IsLuanDou ||
                MapParser.Instance.IsPKLuanDou ||
                MapParser.Instance.IsKingWarFinals ||
                MapParser.Instance.IsGuildPreBattleMap
                )
            {
                duration = 1f;
                duration -= NoticeMode.Instance.rumorList.Count*0.2f;
                if (duration < 0.2f)
                {
                    duration = 0.2f;
                }
            }
            // toPos holds the start point, the label's current position (-NoticeHeight after a
            // previous notice). fromPos holds the end point, the same x and z with y at 0.
            var toPos = labNotice.transform.localPosition;
            var fromPos = toPos;
            fromPos.y = 0;

            // The old tweener is replaced rather than reused because AddOnFinished appends. A
            // reused tweener would gain one more finished callback per notice.
            var moveNoticeWordTween = labNotice.GetComponent<TweenPosition>();
            if (moveNoticeWordTween != null)
            {
                GameObject.Destroy(moveNoticeWordTween);
            }
            moveNoticeWordTween = labNotice.gameObject.AddComponent<TweenPosition>();
            moveNoticeWordTween.style = UITweener.Style.Once;
            moveNoticeWordTween.method = UITweener.Method.Linear;
            moveNoticeWordTween.from = toPos;
            moveNoticeWordTween.to = fromPos;
            moveNoticeWordTween.duration = duration;
            moveNoticeWordTween.AddOnFinished(new EventDelegate(MoveLbNoticeFinished));
        }

        private void MoveLbNoticeFinished()
        {
            // The handle is kept so StopTask can cancel the hold if UpdateNotice runs again.
            MoneNoticeLabelTask = CoroutineManager.StartCoroutine(MoveNoticeLabel());
        }

        /// <summary>
        /// 移动lbl用的协处理
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator MoveNoticeLabel()
        {
            //等三秒
            yield return new WaitForSeconds(3);
            //lbl设置到最下面
            var trart = labNotice.transform.localPosition;
            trart.y = -NoticeHeight;
            labNotice.transform.localPosition = trart;
            // Cleared before the checks below so that the UpdateNotice call further down is not
            // rejected.
            isPlaying = false;

            //判断是否为空
            if (NoticeMode.Instance.AllSize == 0)
            {
                // Hiding waits one second so a notice arriving in that window keeps the background
                // up; StopTask in UpdateNotice cancels this coroutine.
                MoveNoticeViewDownTask = CoroutineManager.StartCoroutine(MoveNoticeViewDown());
            }
            else
            {
                UpdateNotice();
            }
        }



        /// <summary>
        /// 显示走马灯秀UI
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator MoveNoticeViewDown()
        {
            yield return new WaitForSeconds(1);
            //判断数量是否为空，不为空锁定走马灯移动，如果为空关闭界面
            if (NoticeMode.Instance.AllSize == 0)
            {
                ShowNoticeView(false);
            }
            else
            {
                // The background is still raised and isBGMoveUp still true, so the notice goes
                // straight to the label slide.
                UpdateNotice();
            }
        }

        void ShowNoticeView(bool IsShow)
        {
            // Built once and then reused. From is the background's position at creation and to is
            // NoticeHeight higher, so PlayForward raises it and PlayReverse lowers it over 0.5 s.
            tp = background.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = background.gameObject.AddComponent<TweenPosition>();
                tp.from = background.transform.localPosition;
                tp.to = tp.from;
                tp.to.y += NoticeHeight;
                tp.style = UITweener.Style.Once;
                tp.method = UITweener.Method.Linear;
                tp.duration = 0.5f;
            }
            // Held true through raising, which hands off to ShowLblNoticeMove, and through
            // lowering, whose callback clears it.
            isPlaying = true;

            if (IsShow)
            {
                background.SetActive(true);
                // SetOnFinished replaces the delegate list on every call, so callbacks from
                // earlier show/hide calls do not stay attached to the same tween.
                tp.SetOnFinished(new EventDelegate(ShowLblNoticeMove));
                tp.PlayForward();
            }
            else
            {
                //这次面板动画要是播放完成要重现显示走马灯
                tp.SetOnFinished(new EventDelegate(() =>
                {
                    isPlaying = false;
                    isBGMoveUp = false;
                    background.SetActive(false);
                    // Picks up any notice queued while lowering, which UpdateNotice had turned
                    // away because isPlaying was set.
                    UpdateNotice();
                }));
                tp.PlayReverse();
            }
        }
    }

    /// <summary>
    /// Plain pair of a notice category and its text.
    /// </summary>
    public class NoticeItemVO
    {
        public NoticeType type;
        public string content;
        public NoticeItemVO(NoticeType type, string content)
        {
            this.type = type;
            this.content = content;
        }
    }
}
