/*
 * Shows a lottery result as a ring of icons that are revealed one by one. Init sizes the ring (8
 * icons, or 10 for the two ten-draw types), sets the price and buttons, and attaches a finish
 * handler to each icon's position tween. InitItem, and DelayInitItem one second later, fill the
 * icons, show only the last one and play the tweens. Each finished tween reveals its reward
 * through CheckItem, whose callback shows the next lower icon, so the chain runs from the highest
 * index down to 0. canClose keeps both buttons inert until the chain ends.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using PCustomDataType;
using com.game.module.GetTrumpEffectView;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.game.vo;
using com.game.consts;
using com.game.module.main;
using com.game.sound;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.effect;

namespace Com.Game.Module.LuckDraw
{
    public class HunXiaRewardView : BaseView<HunXiaRewardView>
    {
        /// <summary>
        /// Init raises this to 10 for GoldTen and DiamTen before building the tweens.
        /// </summary>
        private int rewardNum = 8;
        private GameObject items;

        private TweenRotation pic2tr;
        /// <summary>
        /// False from InitItem until the chain reaches icon 1 or icon 0; both buttons check it.
        /// </summary>
        private bool canClose;
        private List<PCustomDataType.PGift> reward;

        /// <summary>
        /// Set when any revealed reward is a trump; btn_ok reads it and then clears it.
        /// </summary>
        private bool isRewardHaveTrump = false;
        private delegate void CallBack();

        public override string url
        {
            get { return "UI/LuckDraw/HunXiaRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        protected override void Init()
        {
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");

            GameObject icon = FindChild("icon");
            UISprite jb = FindInChild<UISprite>("price/jb");

            jb.spriteName = "icon_ls_1";

            if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = Singleton<LuckDrawMode>.Instance.GlodNeedsForTheth.ToString();
            }
            else if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                FindInChild<UILabel>("price").text = Singleton<LuckDrawMode>.Instance.DiamondNeedsForTenth.ToString();
            }
            else
            {
                // Other draw types show the first diamond price of price entry 3700.
                SysPriceVo sysPriceVo = BaseDataMgr.instance.GetSysPriceVos(3700);
                FindInChild<UILabel>("price").text = sysPriceVo.diam[0].ToString();
            }

            for (int i = 0; i < rewardNum; i++)
            {
                // The loop's step i places icon rewardNum-1-i at angle 2π·i/rewardNum, so the
                // highest index sits at the top and lower indices follow clockwise. With 8 icons:
                // icon 7 at (0, 165), icon 6 at about (117, 117), icon 0 at about (-117, 117).
                int iconIndex = rewardNum - i - 1;
                TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(FindChild("icon/" + iconIndex));
                tp.transform.localScale = new Vector3(0.7f, 0.7f);
                float ang = Mathf.PI * 2 * i / rewardNum;
                tp.to.x = 165 * Mathf.Sin(ang);
                tp.to.y = 165 * Mathf.Cos(ang);
                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
                // Only icon 0 gets its handler here. playing covers and clears icons 1 and up
                // only, so this handler stays for every draw.
                if (iconIndex == 0)
                {
                    tp.AddOnFinished(new EventDelegate(() =>
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, (effectObj) =>
                        {
                            // If the tween's object no longer exists when the effect callback
                            // runs, the effect is cleared instead of placed.
                            if (tp == null)
                            {
                                EffectControler ctr = effectObj.GetComponent<EffectControler>();
                                if (ctr != null)
                                {
                                    ctr.Clear(true);
                                }
                            }
                            else
                            {
                                effectObj.transform.position = tp.transform.position;
                                NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
                            }
                        });

                        CheckItem(0, () =>
                        {
                            if (Singleton<MoneyView>.Instance.gameObject.activeInHierarchy == false)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                            // Revealing reward 0 ends the chain; pic2's rotation tween goes back
                            // to a 1 second duration.
                            canClose = true;
                            pic2tr.duration = 1;
                        });
                    }));
                }
            }

            FindInChild<Button>("btn_ok").onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    if (isRewardHaveTrump)
                    {
                        DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                    }
                    isRewardHaveTrump = false;
                    CloseView();
                    Singleton<LuckDrawView>.Instance.OpenView();
                }
                ;
            };


            FindInChild<Button>("btn_again").onClick = delegate(GameObject obj)
            {
                if (canClose)
                {
                    // Ten-draw types repeat the same draw, and other types buy again through
                    // BuyHunXia. A new result that reaches OpenView while this view is open goes
                    // straight to InitItem.
                    if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen || Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
                    {
                        Singleton<LuckDrawMode>.Instance.LuckDraw(Singleton<LuckDrawMode>.Instance.LuckDrawType);
                    }
                    else
                    {
                        Singleton<LuckDrawMode>.Instance.BuyHunXia();
                    }
                }
                ;
            };

            playing();

            if (reward != null)
            {
                InitItem(reward);
            }
        }

        private void CheckItem(int index, System.Action callback)
        {
            uint id = reward[index].id;


            // Type 2 or a nonzero trumpId counts as a trump, and trumpId takes priority over id.
            if (reward[index].type == 2 || reward[index].trumpId > 0)
            {
                PTrump ptrump = null;
                if (reward[index].trumpId > 0)
                {
                    ptrump = TrumpLogic.CreatePTrump(reward[index].trumpId, 1, reward[index].star, 0);
                }
                else
                {
                    ptrump = TrumpLogic.CreatePTrump(reward[index].id, 1, reward[index].star, 0);
                }
                showCard(ptrump, callback, reward[index]);
            }
            else
            {
                // Special items go through a reveal view that runs callback when done. Other items
                // play a sound and continue at once, but only when a callback was given.
                if (Singleton<LuckDrawMode>.Instance.isShowSpecial(id))
                {
                    Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(id, reward[index].num, callback);
                }
                else
                {
                    if (callback != null)
                    {
                        SoundMgr.Instance.PlayUIAudio("3005");
                        callback();
                    }
                }
            }
        }

        private bool isShowSpecial(uint id)
        {
            bool isShow = false;

            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(id);
            if (vo != null && vo.goods_price >= 22)
            {
                isShow = true;
            }

            return isShow;
        }

        private void showCard(PTrump ptrump, System.Action callBack, PGift gift)
        {
            isRewardHaveTrump = true;
            Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(ptrump, callBack);
        }

        /// <summary>
        /// 初始化奖励物品
        /// </summary>
        /// <param name="reward">奖励数据</param>
        private void InitItem(List<PGift> reward)
        {
            //增加特效
            EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, (effectObj) =>
            {
                effectObj.transform.position = Vector3.zero;
                NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
            });
            // Locks the buttons and hides the icons until DelayInitItem fills them; meanwhile
            // pic2's rotation tween runs at 0.5 seconds.
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
            vp_Timer.In(1, DelayInitItem);

        }

        private void DelayInitItem()
        {
            // Skips the work if the view closed during the one-second delay.
            if (IsOpened)
            {
                items.SetActive(true);
                for (int i = 0; i < reward.Count; i++)
                {
                    GameObject go = FindChild("icon/" + i);
                    // Only the last icon starts visible; the reveal callbacks set up in playing
                    // show the others one at a time.
                    go.SetActive(i == reward.Count - 1);
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();

                    uint gid = reward[i].id;
                    uint count = reward[i].num;
                    bool isTrump = GoodsConst.IsTrump(gid);

                    // Trumps show no count and use trump tips registered with TipsManager instead
                    // of the container's own tips.
                    ic.setTipsActive(!isTrump);
                    ic.setGoods(gid);
                    ic.setItemCount((uint)(isTrump ? 0 : (int)count), false, false);
                    ic.updateGoodsSprite();

                    if (isTrump)
                    {
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(gid, ic);
                    }
                    //动画
                    TweenPosition tp = go.GetComponent<TweenPosition>();
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }

                // Replaces the reveal handlers on every draw. This relies on the reward count
                // matching rewardNum, because icon i reveals reward[i].
                playing();
            }
        }

        public void OpenView(List<PGift> reward)
        {
            this.reward = reward;
            // Because reward is set first, Init loads it when the view opens; if the view is
            // already open, the rewards go to InitItem directly.
            if (IsOpened)
            {
                InitItem(reward);
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("DelayInitItem");
        }

        public override void OnReConnect()
        {
            CloseView();
        }

        private void playing()
        {
            // Handles icons rewardNum-1 down to 1: when icon i lands, reward i is revealed and its
            // callback shows icon i-1. With 8 icons, icon 7 reveals reward 7 and shows icon 6, and
            // so on down to icon 1, which shows icon 0.
            for (int i = rewardNum - 1; i > 0; i--)
            {
                TweenPosition tp = FindInChild<TweenPosition>("icon/" + i);
                int numPos = i - 1;
                // Clearing first keeps repeated calls from stacking handlers.
                tp.onFinished.Clear();
                tp.AddOnFinished(new EventDelegate(() =>
                {
                    if (this.gameObject != null)
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, (effectObj) =>
                        {
                            effectObj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
                        });

                        CheckItem(numPos + 1, () =>
                        {
                            FindChild("icon/" + numPos).SetActive(true);
                            if (Singleton<MoneyView>.Instance.gameObject.activeInHierarchy == false)
                            {
                                Singleton<MoneyView>.Instance.OpenView();
                            }
                        });
                    }
                    // canClose is set as soon as icon 1 lands, before its reveal callback runs;
                    // icon 0's handler from Init sets it again after the last reveal.
                    if (numPos == 0)
                    {
                        canClose = true;
                    }
                }));
            }
        }
    }
}
