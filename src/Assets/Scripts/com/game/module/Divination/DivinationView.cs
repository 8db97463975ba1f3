/*
 * Runs a twelve-card divination panel. Opening the view hides it behind a waiting screen and asks
 * DivinationControl for the current state. DivinationMode then reports back through
 * DataUpdatedWithParam: code 1 refreshes the whole panel, code 3 lays out all cards again, and
 * code 2 flips one card. The card GameObjects in `cards` are named "1" to "12", and those names
 * are parsed back into the 1-based positions that the server requests and replies use. The Start
 * button plays a local deal-and-shuffle animation on coroutines. HandleBeforeCloseView stops every
 * coroutine the view started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.net;
using com.net.interfaces;
using com.game.module.main;
using com.game.module.test;
using com.game.consts;
using UnityEngine;
using com.game.vo;
using com.game.sound;
using com.game.manager;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationView : BaseView<DivinationView>
    {
        private UILabel lbl_bonous_pool;
        private UILabel lbl_log;
        private UILabel lbl_winner;
        private UILabel lbl_diam;
        private UILabel lbl_bottomDesc;
        private UILabel lbl_diamNum;
        private Button btn_start;
        private Button btn_flash;
        private Button btn_reset;

        private GameObject cardsObj;
        private GameObject _cardItem;
        private GameObject diamIcon;
        private GameObject cloneParent;
        private UIScrollView scrollView;

        /// <summary>
        /// Card count used for building, animating and checking the board; hadDrawCount equal to
        /// this value means every card has been drawn.
        /// </summary>
        private const int cardsItemCount = 12;
        /// <summary>
        /// Each card's local position, recorded when Start is pressed so the shuffle coroutine can
        /// move each card back to it after the deal.
        /// </summary>
        private List<Vector3> list_cardItemPos = new List<Vector3>();
        private List<GameObject> cards = new List<GameObject>();

        /// <summary>
        /// Set by the Start button so that updateDiam hides Start and Flash even while hadDrawCount
        /// is still 0.
        /// </summary>
        private bool isPlayStartAnima = false;
        private CoroutineTask playTask;
        private CoroutineTask task1;
        private CoroutineTask task2;
        private CoroutineTask effectTask;

        /// <summary>
        /// Makes only the first code-1 update close the waiting view and lay out the cards; later
        /// code-1 updates refresh only the side panels.
        /// </summary>
        private bool isFirstUpdate = true;
        /// <summary>
        /// Character budget of one log line; an entry whose text reaches it is counted as two rows
        /// by getLogRowCount.
        /// </summary>
        private int rowMaxValue = 15;

        public override string url
        {
            get
            {
                return "UI/Divination/DivinationView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 170;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Init clears the flags and lists first, then finds the widgets and builds the twelve
        /// cards, so that reopening the view starts from empty state.
        /// </summary>
        protected override void Init()
        {
            isFirstUpdate = true;
            isPlayStartAnima = false;
            cards.Clear();
            list_cardItemPos.Clear();
            FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };
            
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o) {
                RulesView.instance.ShowWindow(170, null);
            };

            lbl_bonous_pool = FindInChild<UILabel>("left/num");
            lbl_log = FindInChild<UILabel>("left/desc");
            lbl_winner = FindInChild<UILabel>("left/maxRewardBg/desc");

            lbl_diam = FindInChild<UILabel>("right/icon/num");
            lbl_bottomDesc = FindInChild<UILabel>("right/desc");
            lbl_bottomDesc.text = LanguageManager.GetWord("DivinationView_100");

            FindInChild<UILabel>("left/lblRewardName").text = LanguageManager.GetWord("DivinationView_300");

            lbl_diamNum = FindInChild<UILabel>("right/icon/num");

            btn_start = FindInChild<Button>("right/btn_start");
            btn_flash = FindInChild<Button>("right/btn_flash");
            btn_reset = FindInChild<Button>("right/btn_reset");

            diamIcon = FindChild("right/icon");
            cardsObj = FindChild("scrollview/cards");
            _cardItem = FindChild("scrollview/cards/1");
            scrollView = FindInChild<UIScrollView>("scrollview");

            Button btn;
            GameObject go1;
            GameObject tempCardItem;

            btn_start.onClick = onClickBtnStart;
            btn_flash.onClick = onClickBtnFlash;
            btn_reset.onClick = onClickBtnReset;

            cloneParent = FindChild("cloneParent");
            //背面牌
            for (int idx = 1; idx <= cardsItemCount; idx++)
            {
                // Card "1" already exists in the prefab and is reused as card 1; every other card
                // is cloned from it.
                if (idx == 1)
                {
                    tempCardItem = _cardItem;
                }
                else
                {
                    tempCardItem = NGUITools.AddChild(cardsObj, _cardItem);
                    // The name must be the card's 1-based position, because CardsOnClick,
                    // closeOneCard and playCardOpenOrCloseAnim parse it back into a number.
                    tempCardItem.name = idx.ToString();
                }
                cards.Add(tempCardItem);

                go1 = NGUITools.FindChild(tempCardItem, "Beimian");
                btn = go1.GetComponent<Button>();
                // Only the back face ("Beimian") is clickable, so a card can be requested only
                // while its back is showing.
                btn.onClick = CardsOnClick;
            }

            scrollView.ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            //打开界面马上发送请求
            Singleton<DivinationControl>.Instance.request_79_1();
            // The panel stays hidden until the first code-1 update in DataUpdatedWithParam shows
            // it again and closes the waiting view.
            this.gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DivinationMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Dispatches DivinationMode notifications by code: 1 is a full refresh, 3 re-lays all
        /// cards, and 2 flips the single card described by param.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            //整体刷新
            if (code == 1)
            {
                if (isFirstUpdate == true)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                    this.gameObject.SetActive(true);

                    //不是开始动画，就根据各种记录来直接显示
                    showAllCardItem();

                    isFirstUpdate = false;
                }
                updateLeftInfo();
                updateDiam();
            }
            //整体方类显示
            else if (code == 3)
            {
                showAllCardItem();
            }
            //单张翻牌
            else if (code == 2)
            {
                // For code 2, param must be a PDivineItem whose pos is 1 to 12.
                PCustomDataType.PDivineItem item = param as PCustomDataType.PDivineItem;
                openOneCard(item.pos, item.goodsId, item.num);
            }
        }

        /// <summary>
        /// Chooses the bottom-right widgets. With nothing drawn and no start animation, it shows
        /// Start and Flash. With all 12 cards drawn, it shows only Reset. Otherwise it shows the
        /// next draw's diamond price and the description.
        /// </summary>
        private void updateDiam()
        {
            //刷新钻石数
            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0 || isPlayStartAnima == true)
            {
                btn_start.SetActive(false);
                btn_flash.SetActive(false);
                if (Singleton<DivinationMode>.Instance.hadDrawCount == cardsItemCount)
                {
                    diamIcon.SetActive(false);
                    btn_reset.SetActive(true);
                    NGUITools.SetActive(lbl_bottomDesc, false);
                }
                else
                {
                    diamIcon.SetActive(true);
                    btn_reset.SetActive(false);
                    lbl_diamNum.text = getDiamString();
                    NGUITools.SetActive(lbl_bottomDesc, true);
                }
            }
            else
            {
                btn_start.SetActive(true);
                btn_flash.SetActive(true);
                diamIcon.SetActive(false);
                NGUITools.SetActive(lbl_bottomDesc, false);
                btn_reset.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the price shown for the next draw. With hadDrawCount 0 or 1 it shows the
        /// DivinationView_400 text. From 2 upward it reads price table 4709 at index hadDrawCount;
        /// for example, with 3 draws done it shows diam[3].
        /// </summary>
        private string getDiamString()
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709u);
            int count = Singleton<DivinationMode>.Instance.hadDrawCount;
            string result = string.Empty;
            if (count <= 1)
            {
                result = LanguageManager.GetWord("DivinationView_400");
            }
            else
            {
                result = priceVo.diam[count].ToString();
            }

            return result;
        }

        /// <summary>
        /// Refreshes the bonus pool, the last-winner line and the draw log. The pool animates only
        /// when the new value is larger than the number currently shown in the label.
        /// </summary>
        private void updateLeftInfo()
        {
            // The label text itself serves as the previous pool value, so it must always hold a
            // plain unsigned number.
            uint old_value = uint.Parse(lbl_bonous_pool.text);
            uint addValue = Singleton<DivinationMode>.Instance.bonous_pool - old_value;
            if (Singleton<DivinationMode>.Instance.bonous_pool > old_value)
            {
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(old_value, addValue), true);
            }

            if (Singleton<DivinationMode>.Instance.list_lastWinner.Count > 0)
            {
                // Only the first entry of list_lastWinner is shown.
                lbl_winner.text = Singleton<DivinationMode>.Instance.list_lastWinner[0].roleName + LanguageManager.GetWord("DivinationView_600")
                    + LanguageManager.GetWord("DivinationView_700") + Singleton<DivinationMode>.Instance.list_lastWinner[0].num.ToString() + LanguageManager.GetWord("DivinationView_800");
            }
            else
            {
                lbl_winner.text = LanguageManager.GetWord("DivinationView_900");
            }

            setDivinationLog();
        }

        /// <summary>
        /// Counts the pool label up over 30 frames in equal integer steps, then writes the exact
        /// final value on the last frame. For example, going from 100 by 905 uses steps of 905/30 =
        /// 30, which reaches 1000 after 30 frames before the last frame sets the label to 1005.
        /// </summary>
        private IEnumerator bonous_poolEffect(uint lastValue, uint addSumValue)
        {
            uint bonousEffectCount = 30;
            uint add = addSumValue / bonousEffectCount;

            for (int i = 1; i <= bonousEffectCount; i++)
            {
                lastValue += add;
                yield return null;

                lbl_bonous_pool.text = lastValue.ToString();

                if (i == bonousEffectCount)
                {
                    lbl_bonous_pool.text = Singleton<DivinationMode>.Instance.bonous_pool.ToString();
                }
            }
        }

        /// <summary>
        /// Estimates how many log entries fit in about 10 rows. Each entry counts as one row, or
        /// two when the lengths of the role name, the goods name and the count plus one reach
        /// rowMaxValue (15). For example, 5 + 6 + 2 + 1 = 14 stays one row.
        /// </summary>
        private int getLogRowCount(List<PCustomDataType.PDivineLog> list_log)
        {
            int count = 0;
            for (int i = 0; i < list_log.Count; i++)
            {
                string goodName;
                string goodColor;
                GoodsConst.GetNameColor(list_log[i].goodsId, out goodName, out goodColor);

                if (list_log[i].roleName.Length + goodName.Length + list_log[i].num.ToString().Length + 1 >= rowMaxValue)
                {
                    count++;
                }

                count++;

                if (count > 10)
                {
                    // Once the row count passes 10, returns i, so only the entries before index i
                    // are kept.
                    return i;
                }
            }

            return count;
        }

        /// <summary>
        /// Builds the multi-line log text. It trims the list held by DivinationMode in place to the
        /// count from getLogRowCount, then reverses that same list in place before formatting.
        /// </summary>
        private void setDivinationLog()
        {
            string logText = string.Empty;
            string addText = string.Empty;

            List<PCustomDataType.PDivineLog> list_log = Singleton<DivinationMode>.Instance.list_log;
            int rowCount = getLogRowCount(list_log);
            if (list_log.Count > rowCount)
            {
                list_log.RemoveRange(rowCount, list_log.Count - rowCount);
            }
            list_log.Reverse();

            //换行
            for (int i = 0; i < list_log.Count; i++)
            {
                string goodName;
                string goodColor;
                GoodsConst.GetNameColor(list_log[i].goodsId, out goodName, out goodColor);

                if (i > 0)
                {
                    addText = "\n";
                }

                // Every entry is built from the colored role name, a fixed word, and the goods
                // name in its own color with " X" and the count, closed by "[-]".
                logText += addText + ColorConst.Color1Text(list_log[i].roleName) + ColorConst.Color2Text(LanguageManager.GetWord("DivinationView_1000")) + goodColor + goodName + " X" + list_log[i].num + "[-]";
            }

            lbl_log.text = logText;
        }

        /// <summary>
        /// Sets every card face from the mode data. Once something has been drawn, it uses
        /// list_items with their real positions. Before any draw, it uses the preview list from
        /// GetShowlistItems, laid out in order.
        /// </summary>
        private void showAllCardItem()
        {
            List<PCustomDataType.PDivineItem> list_item = null;

            //如果已经翻过牌了
            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0)
            {
                //起始显示所有动画
                list_item = Singleton<DivinationMode>.Instance.list_items;
            }
            else
            {
                //如果随机类型数组没有东西的话，那么也没有办法设置信息
                list_item = Singleton<DivinationMode>.Instance.GetShowlistItems();
            }

            //如果打开的道具列表没有任何东西，则返回
            if (list_item == null)
            {
                return;
            }

            uint goodsId;
            uint goodsNum;

            if (Singleton<DivinationMode>.Instance.hadDrawCount > 0)
            {
                // Entries with pos 0 are unopened cards. They take the next position from
                // list_closePos in turn, so list_closePos needs one entry for each pos-0 item.
                byte closePosIndex = 0;
                for (int i = 0; i < list_item.Count; i++)
                {
                    if (list_item[i].pos > 0)
                    {
                        goodsId = list_item[i].goodsId;
                        goodsNum = list_item[i].num;

                        // pos is 1-based, hence the -1 when indexing cards.
                        setCardItem(cards[list_item[i].pos - 1], goodsId, goodsNum);
                    }
                    else
                    {
                        setCardItem(cards[Singleton<DivinationMode>.Instance.list_closePos[closePosIndex] - 1], 0, 0);
                        closePosIndex++;
                    }
                }
            }
            else
            {
                // Before any draw, item i goes on card i, so the preview list can hold at most 12
                // items.
                for (int i = 0; i < list_item.Count; i++)
                {
                    goodsId = list_item[i].goodsId;
                    goodsNum = list_item[i].num;

                    setCardItem(cards[i], goodsId, goodsNum);
                }
            }
        }

        /// <summary>
        /// Shows either the item face or the back of a card. goodsId 0 shows the back. Any other id
        /// fills the item container and name and hides the back. The back's scale is reset to 1 and
        /// the item's scale to 0.8, which are the end values of the flip tweens.
        /// </summary>
        private void setCardItem(GameObject cardObj, uint goodsId, uint count)
        {
            GameObject topCard = NGUITools.FindChild(cardObj, "Beimian");
            topCard.transform.localScale = Vector3.one;

            GameObject cardItem = NGUITools.FindChild(cardObj, "item");

            if (cardItem != null && goodsId != 0)
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(cardItem).initContainer();
                itemContainer.setGoods(goodsId, 0, true);
                // For goods id 900160 the count passed to the container is forced to 0.
                if (goodsId == 900160u)
                {
                    count = 0;
                }
                 
                itemContainer.setItemCount(count, true, false);
                itemContainer.updateGoodsSprite();
                UILabel itemName = NGUITools.FindInChild<UILabel>(cardItem, "itemName");

                string name;
                Color color;
                GoodsConst.GetNameColor(goodsId, out name, out color);
                itemName.text = name;
                itemName.color = color;

                topCard.SetActive(false);
                cardItem.SetActive(true);
            }
            else
            {
                topCard.SetActive(true);
                cardItem.SetActive(false);
            }

            cardItem.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }

        private void CardsOnClick(GameObject go)
        {
            Transform par = go.transform.parent;
            // The clicked object is the card's "Beimian" child, so the parent's name gives the
            // card's 1-based position.
            byte index = byte.Parse(par.name);

            // Positions already in list_openPos are ignored. The card is flipped only when the
            // server's code-2 reply arrives.
            if (Singleton<DivinationMode>.Instance.list_openPos.Contains(index) == false)
            {
                Singleton<DivinationControl>.Instance.request_79_2(index);
            }
        }

        /// <summary>
        /// Handles a code-2 reply: fills the card at 1-based pos, plays the flip-open animation and
        /// plays UI sound "3014".
        /// </summary>
        private void openOneCard(byte pos, uint goodsId, uint count)
        {
            GameObject cardObj = cards[pos - 1];
            setCardItem(cardObj, goodsId, count);
            playCardOpenOrCloseAnim(cardObj, true);
            SoundMgr.Instance.PlayUIAudio("3014", 0, false);
        }

        /// <summary>
        /// Turns a card back to its back face with the close animation. Its index comes from the
        /// card's name.
        /// </summary>
        private void closeOneCard(GameObject cardItem)
        {
            int index = (int.Parse((cardItem.name))) - 1;
            setCardItem(cards[index].gameObject, 0, 0);
            playCardOpenOrCloseAnim(cards[index], false);
        }

        /// <summary>
        /// Flips a card with two TweenScale components. Scaling a face to (0,1,1) squeezes it flat
        /// horizontally, and the second tween starts in the first one's finished callback.
        /// </summary>
        private void playCardOpenOrCloseAnim(GameObject cardObj, bool isOpen)
        {
            int index = int.Parse(cardObj.name);
            GameObject topCard = NGUITools.FindChild(cardObj, "Beimian");
            topCard.SetActive(true);
            GameObject cardItem = NGUITools.FindChild(cardObj, "item");
            cardItem.SetActive(true);

            TweenScale ts1 = topCard.GetComponent<TweenScale>();
            TweenScale ts2 = cardItem.GetComponent<TweenScale>();

            Vector3 fromV3 = new Vector3(0.0f, 1.0f, 1.0f);
            Vector3 toV3 = new Vector3(0.8f, 0.8f, 1.0f);

            ts1.ResetToBeginning();
            ts2.ResetToBeginning();

            if (isOpen == true)
            {
                // Opening: the back goes from full size to flat, then the item grows from flat to
                // 0.8 and its icon flies to the bag.
                topCard.transform.localScale = ts1.from = Vector3.one;
                ts1.to = fromV3;
                cardItem.transform.localScale = ts2.from = fromV3;
                ts2.to = toV3;

                // The last argument registers the callback as one-shot, so later flips on the same
                // tween do not run it again.
                EventDelegate.Add(ts1.onFinished, delegate()
                {
                    ts2.PlayForward();
                    topCard.SetActive(false);
                    
                    moveItemToBag(NGUITools.FindInChild<UISprite>(cardItem, "icon"), index);
                }, true);

                ts1.PlayForward();
            }
            else
            {
                // Closing reverses the order: the item shrinks flat first, then the back grows
                // from flat to full size.
                topCard.transform.localScale = ts1.from = fromV3;
                ts1.to = Vector3.one;
                cardItem.transform.localScale = ts2.from = Vector3.one;
                ts2.to = fromV3;

                EventDelegate.Add(ts2.onFinished, delegate()
                {
                    ts1.PlayForward();
                }, true);

                ts2.PlayForward();
            }
        }

        /// <summary>
        /// 触发开始按钮事件
        /// </summary>
        /// <param name="go"></param>
        private void onClickBtnStart(GameObject go)
        {
            // Positions are recorded before any movement, so the shuffle can return each card to
            // where it stood.
            for (int i = 0; i < cardsItemCount; i++)
            {
                list_cardItemPos.Add(cards[i].transform.localPosition);
            }
            isPlayStartAnima = true;
            // Disabling both buttons keeps a second press from running the animation twice;
            // updateDiam hides them at the end.
            btn_start.isEnabled = false;
            btn_flash.isEnabled = false;

            playTask = CoroutineManager.StartCoroutine(playStartAnimation(), true);
        }

        private void onClickBtnFlash(GameObject go)
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4794u);

            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("DivinationView_200"), priceVo.diam[0]),
            "DIVINATION_FLASH", () =>
            {
                Singleton<DivinationControl>.Instance.request_79_3();
            });
        }

        private void onClickBtnReset(GameObject go)
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4795u);

            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("DivinationView_1100"), priceVo.diam[0]),
            "DIVINATION_RESET", () =>
            {
                Singleton<DivinationControl>.Instance.request_79_4();
            });
        }

        /// <summary>
        /// Start sequence: turn every card face down, wait one frame, deal all cards to one spot,
        /// wait 1.8 s, then move them back to their recorded places and refresh the buttons.
        /// </summary>
        private IEnumerator playStartAnimation()
        {
            for (int i = 0; i < cardsItemCount; i++)
            {
                closeOneCard(cards[i]);
            }

            yield return null;

            //发牌
            task1 = CoroutineManager.StartCoroutine(playCardsAnimation(true), true);

            // The deal lasts about 0.78 s of waits (0.12 + 0.11 + … + 0.01) plus a 0.1 s final
            // tween, so 1.8 s lets it finish before the shuffle starts.
            yield return new WaitForSeconds(1.8f);

            //洗牌
            task2 = CoroutineManager.StartCoroutine(playCardsAnimation(false), true);

            updateDiam();
        }

        /// <summary>
        /// Moves the cards one after another over 0.1 s each. The wait before each card drops by
        /// 0.01 s, starting at 0.12 s and ending at 0.01 s for the twelfth card.
        /// </summary>
        private IEnumerator playCardsAnimation(bool isSendCard)
        {
            float delayShuffle = 0.13f;
            for (int i = 0; i < cardsItemCount; i++)
            {
                delayShuffle -= 0.01f;
                yield return new WaitForSeconds(delayShuffle);

                Vector3 pos;

                //发牌
                if (isSendCard == true)
                {
                    // Dealing moves every card to the same local point (0, -240, 0).
                    pos = new Vector3(0, -240, 0);
                }
                //洗牌
                else
                {
                    pos = list_cardItemPos[i];
                }

                TweenPosition.Begin(cards[i], 0.1f, pos);
            }
        }

        /// <summary>
        /// Stops every coroutine the view started, so none of them keeps running after the view
        /// closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            cards.Clear();
            list_cardItemPos.Clear();

            if (playTask != null) CoroutineManager.StopCoroutine(playTask);
            if (task1 != null) CoroutineManager.StopCoroutine(task1);
            if (task2 != null) CoroutineManager.StopCoroutine(task2);
            if (effectTask != null) CoroutineManager.StopCoroutine(effectTask);
        }

        #region
        /// <summary>
        /// 移动道具刀道具栏
        /// </summary>
        /// <param name="icon"></param>
        private void moveItemToBag(UISprite icon, int index)
        {
            UISprite tempIcon = GameObject.Instantiate(icon, (icon.transform.localPosition), (icon.transform.localRotation)) as UISprite;
            tempIcon.transform.parent = cloneParent.transform;
            tempIcon.transform.localScale = Vector3.one;

            // The world position is set after reparenting, so that tp1.from reads the copy's local
            // position inside cloneParent.
            tempIcon.transform.position = icon.transform.position;

            TweenPosition tp1 = tempIcon.gameObject.AddComponent<TweenPosition>();
            tp1.from = tempIcon.transform.localPosition;
            Vector3 targetPos = cloneParent.transform.InverseTransformPoint(
                    Singleton<MainBottomRightView>.Instance.btnBeibao.transform.position);

            tp1.to = targetPos;

            TweenScale ts = tempIcon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(0.4f, 0.4f);

            tp1.PlayForward();
            
            EventDelegate.Add(tp1.onFinished, delegate()
            {
                GameObject.Destroy(tempIcon.gameObject);
            });
        }
        #endregion
    }
}
