/*
 * Runs the quiz screen during the fight. It counts down to the quiz start, shows each question
 * from QuizMode with a per-question timer, and when that timer reaches zero decides the player's
 * answer by distance to two map markers and sends it through QuizControl. ShowItems spawns the
 * markers from map elements 20000 and 20001 and makes the answer labels follow them. QuizMode's
 * dataUpdated codes drive redraws. AnswerIndex keeps each question from being answered twice.
 */
using System;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;

namespace com.game.module.Quiz
{
    /// <summary>
    /// The quiz's part of the fight screen on its map (40003, which the quiz's activity entry
    /// enters): the question, its answers' markers and the way out.
    /// </summary>
    class QuizFightView : BaseView<QuizFightView>, BattleViewNode
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        /// <summary>
        /// Spawned markers for options A and B; each stays null until its asset load finishes, and
        /// CheckAnswer does nothing while either is null.
        /// </summary>
        private GameObject item20000;
        private GameObject item20001;

        private GameObject label;
        private UILabel labNum;
        private UILabel labDesc;
        private UILabel labA1;
        private UILabel labA2;
        private UILabel labAnswer1;
        private UILabel labAnswer2;
        private UILabel labTime;
        private UILabel labCountdown;
        private UISprite sa1;
        private UISprite sa2;

        private SysQuizVo quizVo;
        private UISprite isOk;
        /// <summary>
        /// Index of the last question answered; CheckAnswer sends only when QuizData.index exceeds
        /// it.
        /// </summary>
        private int AnswerIndex = 0;
        /// <summary>
        /// Set true by ShowInfo once a question is shown; the follow callback uses it to show the
        /// answer labels.
        /// </summary>
        private bool showAnswer = false;
        /// <summary>
        /// World distance from a marker within which the player counts as standing on it.
        /// </summary>
        private const float Answer_R = 3.5f;

        public override string url
        {
            get
            {
                return "UI/Quiz/QuizFightView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Whole seconds left on the current question. ShowInfo sets it and Update lowers it once a
        /// second; nextTime and nextTime1 hold the next tick time for the question timer and for
        /// the start countdown.
        /// </summary>
        int remainTime = 0;
        float nextTime = 0;
        float nextTime1 = 0;
        float nextTime2 = 0;
        int countDown = 0;

        protected override void Init()
        {
            isOk = FindInChild<UISprite>("IsOk");
            NGUITools.SetActive(isOk, false);

            labA1 = FindInChild<UILabel>("question/label/a1");
            labA2 = FindInChild<UILabel>("question/label/a2");

            labAnswer1 = FindInChild<UILabel>("answer1");
            labAnswer2 = FindInChild<UILabel>("answer2");

            labNum = FindInChild<UILabel>("quit/num");
            // Cleared until the first question sets the remaining count.
            labNum.text = null;

            NGUITools.SetLayer(labAnswer1.gameObject, LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(labAnswer2.gameObject, LayerMask.NameToLayer("NGUI"));

            sa1 = NGUITools.FindInChild<UISprite>(labA1.gameObject, "YN");
            sa2 = NGUITools.FindInChild<UISprite>(labA2.gameObject, "YN");

            sa1.gameObject.SetActive(false);
            sa2.gameObject.SetActive(false);

            NGUITools.SetActive(labAnswer1, false);
            NGUITools.SetActive(labAnswer2, false);

            showAnswer = false;
            label = FindChild("question/label");
            label.SetActive(false);
            labDesc = FindInChild<UILabel>("question/label/desc");
            labTime = FindInChild<UILabel>("question/label/time");
            labCountdown = FindInChild<UILabel>("question/Countdown");
            NGUITools.SetActive(labCountdown, false);

            // Quitting the copy happens only from the confirm delegate; the other choice does
            // nothing.
            FindInChild<Button>("quit/btn_quit").onClick = (GameObject obj) =>
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("QuizFightView_100"), "SELECT_ONE", delegate
                        {
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                        }, LanguageManager.GetWord("QuizFightView_200"), null, LanguageManager.GetWord("QuizFightView_300"));
                };



            ShowItems();
        }

        /// <summary>
        /// AnswerIndex is reset so the first question can be answered again after a reopen. The
        /// start countdown is truncated to whole seconds, and a start time already past gives a
        /// value of 0 or less, which shows nothing.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            AnswerIndex = 0;
            ShowInfo();
            ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated += UpateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated -= UpateHandler;
        }

        /// <summary>
        /// Code 1 shows a new question, code 3 restarts the start countdown and code 5 hides the
        /// question panel. Code 4 shows the result, and only after a question has been loaded.
        /// </summary>
        private void UpateHandler(object sender, int code)
        {
            if (code == 1)
            {
                ShowInfo();
            }
            else if (code == 3)
            {
                ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));
            }
            else if (code == 5)
            {
                label.SetActive(false);
            }
            else if (code == 4 && quizVo != null)
            {
                // bingo 1 marks option A as correct, so the mark appears beside whichever answer
                // is correct.
                if (quizVo.bingo == 1)
                {
                    sa1.gameObject.SetActive(true);
                    sa2.gameObject.SetActive(false);
                }
                else
                {
                    sa2.gameObject.SetActive(true);
                    sa1.gameObject.SetActive(false);
                }
                // Result and gold are copied to locals so the delayed tween callback shows this
                // result.
                bool result = Singleton<QuizMode>.Instance.Result;
                uint gold = Singleton<QuizMode>.Instance.Gold;
                isOk.spriteName = Singleton<QuizMode>.Instance.Result ? "yes2" : "no2";
                // The mark starts at scale 10, shrinks to 2 over 0.3s, then fades out over 0.5s
                // while the message shows.
                isOk.transform.localScale = Vector3.one * 10;
                isOk.alpha = 1;
                var scale = TweenScale.Begin(isOk.gameObject, 0.3f, Vector3.one * 2);
                // The finish list is cleared because TweenScale.Begin reuses the tween on the
                // object; old callbacks would otherwise run again.
                scale.onFinished.Clear();
                scale.AddOnFinished(new EventDelegate(() =>
                    {
                        TweenAlpha.Begin(isOk.gameObject, 0.5f, 0);
                        MessageManager.Show(LanguageManager.GetWord("QuizFightView_800") + (result ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("QuizFightView_900")) : string.Format("[ff0000]{0}[-]", LanguageManager.GetWord("QuizFightView_1000"))) + LanguageManager.GetWord("QuizFightView_1100") + Singleton<RoleMode>.Instance.GetExpAdd(gold));
                    }));
                NGUITools.SetActive(isOk, true);
            }
        }

        /// <summary>
        /// The timer is the whole seconds until ShowTime minus 5. Example: ShowTime 20.7s away
        /// gives 20 - 5 = 15. The question is shown only when more than 1 second remains; otherwise
        /// the panel is left unchanged.
        /// </summary>
        private void ShowInfo()
        {
            QuizQuizInfoMsg_46_1 quiz = Singleton<QuizMode>.Instance.QuizData;
            remainTime = (int)(Singleton<QuizMode>.Instance.ShowTime - Time.time) - 5;
            if (quiz != null && remainTime > 1)
            {
                // Shows 30 minus the question index, so index 4 shows 26.
                labNum.text = LanguageManager.GetWord("QuizFightView_1300") + string.Format("[279800]{0}[-]", (30 - quiz.index));
                quizVo = BaseDataMgr.instance.GetDataById<SysQuizVo>(quiz.id);
                labA1.text = "A.  " + quizVo.answer_1;
                labA2.text = "B.  " + quizVo.answer_2;
                labDesc.text = quiz.index + "." + quizVo.question;
                NGUITools.SetActive(labAnswer1, true);
                NGUITools.SetActive(labAnswer2, true);
                label.SetActive(true);
                NGUITools.SetActive(labCountdown, false);
                sa1.gameObject.SetActive(false);
                sa2.gameObject.SetActive(false);
                isOk.gameObject.SetActive(false);
                showAnswer = true;
            }
        }

        public override void Update()
        {
            // Ticks at most once per second while the question panel is visible.
            if (label.activeSelf && Time.time > nextTime && remainTime > 0)
            {
                nextTime = Time.time + 1;
                if (remainTime > 0)
                {
                    labTime.text = remainTime + LanguageManager.GetWord("QuizFightView_1400");
                }
                else
                {
                    labTime.text = remainTime + LanguageManager.GetWord("QuizFightView_1500");
                }
                remainTime--;
                // The 5 seconds taken off in ShowInfo mean ShowTime is still in the future here,
                // which CheckAnswer requires.
                if (remainTime <= 0)
                {
                    labTime.text = LanguageManager.GetWord("QuizFightView_1600");
                    CheckAnswer();
                }
            }

            // Example: countDown 3 shows 3, 2 and 1 on successive ticks, then hides the label on
            // the tick where it reaches 0.
            if (labCountdown.gameObject.activeSelf && Time.time > nextTime1)
            {
                nextTime1 = Time.time + 1;
                if (countDown > 0)
                {
                    labCountdown.text = countDown + LanguageManager.GetWord("QuizFightView_1700");
                }
                else
                {
                    NGUITools.SetActive(labCountdown, false);
                }
                countDown--;
            }
        }

        private void CheckAnswer()
        {
            // Waits until both markers are loaded and the player's object exists.
            if (item20000 == null || item20001 == null || AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
            {
                return;
            }

            // Sends only after the timer ends, for a started quiz, before ShowTime passes, and for
            // a question not yet answered.
            if (remainTime <= 0 && quizVo != null
                && Singleton<QuizMode>.Instance.IsStart
                && Singleton<QuizMode>.Instance.ShowTime > Time.time
                 && Singleton<QuizMode>.Instance.QuizData.index > AnswerIndex)
            {
                // The correct option's number is sent only when the player is within Answer_R of
                // that option's marker; otherwise the other number is sent. Example: bingo 1 and
                // 2.0 from item20000 sends 1, while 5.0 away sends 2.
                byte result = 1;
                if (quizVo.bingo == 1)
                {
                    result = 2;
                    if ((item20000.transform.position - AppMap.Instance.me.GoBase.transform.position).magnitude <= Answer_R)
                    {
                        result = 1;
                    }
                }
                else
                {
                    result = 1;
                    if ((item20001.transform.position - AppMap.Instance.me.GoBase.transform.position).magnitude <= Answer_R)
                    {
                        result = 2;
                    }
                }
                Singleton<QuizControl>.Instance.QuizAnswer(result);
                // Recording the index stops later ticks from sending again for this question.
                AnswerIndex = Singleton<QuizMode>.Instance.QuizData.index;
                NGUITools.SetActive(isOk, false);
            }
        }

        /// <summary>
        /// Any value is stored, but the countdown shows, and the question panel hides, only when it
        /// is positive.
        /// </summary>
        private void ShowCountDown(int countDown)
        {
            this.countDown = countDown;
            if (countDown > 0)
            {
                label.SetActive(false);
                labCountdown.text = countDown.ToString();
                NGUITools.SetActive(labCountdown, true);
            }

        }

        /// <summary>
        /// Looks only at map elements of itemType 1 and loads each marker at most once. The
        /// callback checks for null again in case two elements share an id and both loads finish.
        /// mapElemntVo is declared inside the loop, so each callback keeps its own element.
        /// </summary>
        private void ShowItems()
        {
            for (int i = 0; i < MapParser.Instance.mapDataVo.elements.Length; i++)
            {
                var mapElemntVo = MapParser.Instance.mapDataVo.elements[i];
                if (mapElemntVo.itemType == 1)
                {
                    if (item20000 == null && mapElemntVo.id == 20000)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20036"), (obj) =>
                        {
                            if (item20000 == null && obj != null)
                            {
                                obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                                // The marker goes at the element's x and z at ground height. The
                                // anchor 1.6 above it is what the answer label follows.
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);
                                obj.name = "MapItem";
                                this.item20000 = obj;
                                GameObject labelAnchor = NGUITools.AddChild(obj);
                                labelAnchor.transform.localPosition = new Vector3(0, 1.6f);

                                UIFollowTarget target = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer1.gameObject);
                                target.target = labelAnchor.transform;
                                target.handler = UIFollowTargetCallBack;
                            }
                        });
                    }
                    else if (item20001 == null && mapElemntVo.id == 20001)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20037"), (obj) =>
                        {
                            if (item20001 == null && obj != null)
                            {
                                obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);
                                obj.name = "MapItem";
                                this.item20001 = obj;

                                GameObject labelAnchor = NGUITools.AddChild(obj);
                                labelAnchor.transform.localPosition = new Vector3(0, 1.6f);

                                UIFollowTarget target = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer2.gameObject);
                                target.target = labelAnchor.transform;
                                target.handler = UIFollowTargetCallBack;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each follow update and sets both labels' visibility from showAnswer, so they
        /// appear only once a question has been shown.
        /// </summary>
        private void UIFollowTargetCallBack(UIFollowTarget target)
        {
            NGUITools.SetActive(labAnswer1, showAnswer);
            NGUITools.SetActive(labAnswer2, showAnswer);
        }

        /// <summary>
        /// Clearing QuizData keeps a reopen from showing the old question. The markers were
        /// instantiated without a parent in the view, so they are destroyed here explicitly.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<QuizMode>.Instance.QuizData = null;
            UnityEngine.Object.Destroy(item20000);
            UnityEngine.Object.Destroy(item20001);
        }

        /// <summary>
        /// Opens on map 40003 and closes on any other map, returning whether the view was opened.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.MapId == 40003)
            {
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }
    }
}
