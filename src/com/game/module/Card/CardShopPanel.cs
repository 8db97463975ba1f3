/*
 * Runs the card trial shop: view1 offers a start button while the round state is 0, and view2
 * otherwise shows a grid of twelve card slots, the preview and reset buttons and the remaining
 * draw count. Show asks CardControl for card info, and between OnRegiest and OnRemove the panel
 * listens to CardMode.dataUpdated and redraws by the code it receives. Preview and reset each ask
 * for confirmation first and are refused while a preview animation runs. The task field and the
 * static CardItem.isPreview flag mark that animation; both are cleared when it ends or the panel
 * is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using System.Collections;
using com.game.Public.Confirm;

namespace Com.Game.Module.Card
{
    /// <summary>
    /// 卡牌商店
    /// </summary>
    public class CardShopPanel : SimpleView
    {
        private GameObject view1;
        private GameObject view2;

        private Button discover;
        private Button preview;
        private Button reset;

        /// <summary>
        /// Set once the twelve slots exist, so initCards clones the template only on its first
        /// call.
        /// </summary>
        private bool isInitView2 = false;
        private UILabel remainTime;

        /// <summary>
        /// Slots in position order: index 0 holds the card whose pos is 1.
        /// </summary>
        private List<CardItem> items = new List<CardItem>();

        /// <summary>
        /// Non-null only while the grouped preview coroutine runs; onReset and onPreview do nothing
        /// until it is cleared again.
        /// </summary>
        private CoroutineTask task;//预览任务

        protected override void Init()
        {
            view1 = FindChild("view1");
            view2 = FindChild("view2");

            discover = view1.FindInChild<Button>("btn_discover");
            discover.onClick = onDiscover;

            preview = view2.FindInChild<Button>("btn_browser");
            preview.onClick = onPreview;

            reset = view2.FindInChild<Button>("btn_reset");
            reset.onClick = onReset;

            remainTime = view2.FindInChild<UILabel>("remainTime");

            // Both views stay hidden until card info arrives and updateView picks one of them.
            hideViews();
        }

        /// <summary>
        /// 重置试炼
        /// </summary>
        private void onReset(GameObject go)
        {
            if (task != null || CardItem.isPreview)
                return;
            // The confirm callback is CardControl.requestReset, and the message is filled with the
            // reset cost from CardMode.
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CardShopPanel_100"), CardMode.Instance.getResetMoney()), "CARD_RESET", CardControl.Instance.requestReset, string.Empty, null, LanguageManager.GetWord("Wand.Cancel"), null);
        }

        /// <summary>
        /// 预览试炼
        /// </summary>
        private void onPreview(GameObject go)
        {
            if (task != null || CardItem.isPreview)
                return;
            // Same flow as reset, but with the preview cost and CardControl.requestPreview as the
            // confirm callback.
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CardShopPanel_200"), CardMode.Instance.getPreviewMoney()), "CARD_PREVIEW", CardControl.Instance.requestPreview, string.Empty, null, LanguageManager.GetWord("Wand.Cancel"), null);
        }

        /// <summary>
        /// 开始试炼
        /// </summary>
        private void onDiscover(GameObject go)
        {
            CardControl.Instance.requestDiscover();
        }

        private void hideViews()
        {
            view1.SetActive(false);
            view2.SetActive(false);
        }

        public override void Show()
        {
            base.Show();
            // The reply comes back through DataUpdate with code 2, which calls updateView.
            CardControl.Instance.requestCardInfo();
        }

        private void updateView()
        {
            hideViews();
            Proto.CardInfoMsg_110_1 cardInfo = CardMode.Instance.cardInfo;
            // Round state 0 means no round is running, so only the start view is shown; any other
            // state shows the card grid.
            if (cardInfo.roundState == 0)
            {
                view1.SetActive(true);
            }
            else
            {
                view2.SetActive(true);
                updateBtnState();
                updateCards(cardInfo.list);
                updateDrawTime();
            }
        }

        private void initCards()
        {
            if (!isInitView2)
            {
                // The scene's cardItem1 is the template; the other eleven slots are cloned under
                // the same parent and it keeps its own position.
                GameObject item = view2.FindChild("cardItem1");
                GameObject par = item.transform.parent.gameObject;
                CardItem card = item.AddMissingComponent<CardItem>();
                card.Init();
                items.Add(card);
                for (int i = 1; i < 12; i++)
                {
                    GameObject go = NGUITools.AddChild(par, item);
                    go.name = "cardItem" + (i + 1);

                    // Slots sit on an 83-unit grid of four columns: for i = 5, x = (5 % 4) * 83 -
                    // 124 = -41 and y = -(5 / 4) * 83 + 62 = -21, the second row's second column.
                    float x = (i % 4) * 83 - 124;
                    float y = -(i / 4) * 83 + 62;
                    go.transform.localPosition = new Vector3(x, y, 0);
                    go.transform.localScale = item.transform.localScale;

                    card = go.AddMissingComponent<CardItem>();
                    card.Init();
                    items.Add(card);
                }

                isInitView2 = true;
            }
        }

        private void updateCards(List<PCustomDataType.PCard> cards)
        {
            initCards();
            CardItem item;
            foreach (PCustomDataType.PCard info in cards)
            {
                // pos is 1-based and must lie between 1 and 12 to address one of the slots.
                item = items[info.pos - 1];
                item.setData(info);
            }
        }

        private void previewAndUpdate(List<PCustomDataType.PCard> cards)
        {
            initCards();
            // Blocks draws, preview and reset while the cards are face up; it is cleared after 0.5
            // seconds, later than each card's 0.3-second restore.
            CardItem.isPreview = true;
            CardItem item;
            foreach (PCustomDataType.PCard info in cards)
            {
                item = items[info.pos - 1];
                item.previewAndUpdate(info);
            }

            vp_Timer.In(0.5f, delegate()
            {
                CardItem.isPreview = false;
            });
        }

        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 2://成功获取
                    updateView();
                    break;
                case 3://抽取一张
                    // A draw that changes more than one card is shown with the brief face-up
                    // preview; a single card is updated directly.
                    if (CardMode.Instance.updateList.Count > 1)
                    {
                        previewAndUpdate(CardMode.Instance.updateList);
                    }
                    else
                    {
                        updateCards(CardMode.Instance.updateList);
                    }
                    updateBtnState();
                    updateDrawTime();
                    break;
                // Codes 4 and 10 both run the grouped preview of the whole grid.
                case 4:
                    showPreView();
                    break;
                case 10://重置or预览，获取最新数据
                    showPreView();
                    break;
            }
        }

        /// <summary>
        /// 刷新预览和重置按钮状态
        /// </summary>
        private void updateBtnState()
        {
            Proto.CardInfoMsg_110_1 data = CardMode.Instance.cardInfo;
            if (data != null)
            {
                // Preview is only enabled while the round state is 1; the reset button is not
                // touched here.
                preview.isEnabled = (data.roundState == 1);
            }
        }

        /// <summary>
        /// 高级预览
        /// </summary>
        private void showPreView()
        {
            // Orders the slots randomly but keeps cards with the same id next to each other, then
            // turns them face up three at a time.
            List<CardItem> source = new List<CardItem>();
            List<CardItem> target = new List<CardItem>();
            source.AddRange(items);
            System.Random rd = new System.Random();
            while (source.Count > 0)
            {
                //随机选出一个卡牌
                int pickIndex = rd.Next(source.Count);
                CardItem item = source[pickIndex];
                source.RemoveAt(pickIndex);

                //根据id找出同id的所有卡牌
                CardItem same = target.Find(o =>
                    {
                        return o.data.id == item.data.id;
                    });
                // A repeat id is inserted before the first card with that id, so equal ids stay
                // together; picks A1, B1, A2 give [A1], then [A1, B1], then [A2, A1, B1].
                if (same != null)
                {
                    int index = target.IndexOf(same);//找到同id卡牌最开始的位置
                    target.Insert(index, item);//插入对应的卡牌，使相同的id的卡牌连续
                }
                else
                {
                    target.Add(item);
                }
            }

            // Cuts the order into groups of up to three from the front; twelve slots make four
            // groups of three, and a remainder forms a smaller last group.
            List<List<CardItem>> batches = new List<List<CardItem>>();
            while (target.Count > 0)
            {
                List<CardItem> r = new List<CardItem>();
                for (int i = 0; i < 3; i++)
                {
                    if (target.Count > 0)
                    {
                        r.Add(target[0]);
                        target.RemoveAt(0);
                    }
                    else
                    {
                        break;
                    }
                }
                batches.Add(r);
            }

            CardItem.isPreview = true;
            // Keeping the handle lets stopTask end the animation early when the panel is removed.
            task = CoroutineManager.StartCoroutine(PreView(batches), true);
        }

        /// <summary>
        /// Turns one group face up, waits half a second, then moves to the next; clearing task and
        /// isPreview at the end lets preview and reset work again.
        /// </summary>
        private IEnumerator PreView(List<List<CardItem>> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                List<CardItem> items = list[i];
                foreach (CardItem item in items)
                {
                    item.preView();
                }
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
            task = null;
            CardItem.isPreview = false;
        }

        private void updateDrawTime()
        {
            // Shows the remaining draw count from the latest card info.
            remainTime.text = string.Empty + CardMode.Instance.cardInfo.drawTimes;
        }

        protected override void OnRegiest()
        {
            CardMode.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            CardMode.Instance.dataUpdated -= DataUpdate;
            // Stopping the task also clears isPreview, so the static flag is not left set for the
            // next opening.
            stopTask();
        }

        private void stopTask()
        {
            if (task != null)
            {
                com.game.module.test.CoroutineManager.StopCoroutine(task);
                task = null;
            }
            CardItem.isPreview = false;
        }
    }
}
