/*
 * Runs a one-shot reward roulette. Init clones a slot template into 18 slots, and opening fills
 * them from DiggerModle.listDiggerResult and starts a light that steps from slot to slot in
 * Update. The light speeds up first. 1.3 s after it starts, checkCurPos measures how far it is
 * from DiggerModle.pos and picks either a direct stop or one extra lap, and setSpeed then eases
 * the steps down until the light rests on that slot. The view closes itself 0.8 s later, closing
 * sends Request67_4 to the model, and Destroy puts every run field back so the next opening starts
 * fresh.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game;
using com.game.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.module.map;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.net;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerView : BaseView<DiggerView>
    {
        private List<ItemContainer> goodsList = new List<ItemContainer>();
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        private bool isPlaying = false;
        private Button btn_OK;
        /// <summary>
        /// Seconds between light steps; Update clamps it to 0.01–0.3 s after every step.
        /// </summary>
        private float speed = 0.12f;//速度
        /// <summary>
        /// Interval that setSpeed returns while L is 5–13; it is carried over between calls.
        /// </summary>
        private float tempSpeed = 0.2f;//速度
        private List<PCustomDataType.PDiggerTreasure> listReward;
        /// <summary>
        /// Seconds since the last step, compared against speed.
        /// </summary>
        private float timer = 0;
        /// <summary>
        /// Time.time when the light started (0 means not yet recorded), used for the 1.3 s decision
        /// point.
        /// </summary>
        private float timeSum = 0;
        /// <summary>
        /// Slot to light on the next step, wrapping from 17 back to 0.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Final approach: the light stops the next time index reaches the target.
        /// </summary>
        private bool isStop = false;
        /// <summary>
        /// Extra-lap mode: on reaching the target it switches to isStop, so the stop comes one full
        /// lap later.
        /// </summary>
        private bool isStop2 = false;
        /// <summary>
        /// Set once the 1.3 s decision is made, so checkCurPos runs only once per run.
        /// </summary>
        private bool isAuto = false;
        /// <summary>
        /// Steps left before the stop, counted down by setSpeed; its value selects the easing band.
        /// </summary>
        private int L = 0;

        public override string url
        {
            get
            {
                return "UI/Wabao/DiggerView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                this.CloseView();
            };

            grid = this.FindInChild<UIGrid>("content/grid");
            scrollView = this.FindInChild<UIScrollView>("content");

            item = FindChild("content/grid/item1");
            item.name = "0000";
            ItemContainer ItemContainer = NGUITools.AddMissingComponent<ItemContainer>(item);
            ItemContainer.initContainer();
            item.SetActive(false);
            // Builds 18 slots; checkCurPos also assumes a ring of 18, and updateItemIcon reads one
            // reward per slot. The hidden template is not part of goodsList.
            for (int i = 0; i < 18; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, item);
                go.transform.localScale = new Vector3(0.85f, 0.85f, 1);
                go.name = string.Format("{0:D4}", goodsList.Count);
                ItemContainer = NGUITools.AddMissingComponent<ItemContainer>(go);
                ItemContainer = go.GetComponent<ItemContainer>();
                goodsList.Add(ItemContainer);
                go.SetActive(true);
            }
            grid.Reposition();
            scrollView.ResetPosition();

            btn_OK = this.FindInChild<Button>("btn_get");
            btn_OK.onClick = btnOkclick;
        }

        /// <summary>
        /// Setting isPlaying starts the light in Update. No timing fields are reset here: Destroy
        /// resets them as the view closes (isDestroy is true).
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            isPlaying = true;
            updateItemIcon();
        }

        /// <summary>The window's object goes (isDestroy), and with it the slots and the light's run.</summary>
        public override void Destroy()
        {
            base.Destroy();
            goodsList.Clear();
            speed = 0.12f;
            tempSpeed = 0.2f;
            timer = 0;
            timeSum = 0;
            index = 0;
            isStop = false;
            isStop2 = false;
            isAuto = false;
            L = 0;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 1 means the result list changed: the slots are refilled, but the light's run is
            // left as it is.
            if (code == 1)
            {
                updateItemIcon();
            }
        }

        public override void Update()
        {
            if (isPlaying)
            {
                //STEP1 --判断是否需要结束--
                if (timeSum == 0)
                    timeSum = Time.time;
                // Decision point, 1.3 s into the run and made once. A target more than 10 steps
                // ahead gets a direct stop; anything nearer, or the current slot, gets an extra
                // lap.
                if (Time.time - timeSum > 1.3f && !isAuto)
                {
                    if (checkCurPos())
                        isStop = true;
                    else
                        isStop2 = true;

                    isAuto = true;
                }

                //STEP2 --跑灯操作--
                if (timer > speed)
                {
                    // Overshoot is dropped rather than carried, so each step waits at least speed
                    // seconds of frame time.
                    timer = 0;
                    if (isStop)
                    {
                        speed = setSpeed(speed);
                        // index is the slot about to be lit, so when it equals pos the rest of
                        // this block still lights pos before the run ends.
                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            isPlaying = false;
                            // Any CloseView timer already queued is cancelled first, so only one
                            // timed close remains.
                            vp_Timer.CancelAll("CloseView");
                            vp_Timer.In(0.8f, this.CloseView);
                        }
                    }
                    else if (isStop2)
                    {
                        speed = setSpeed(speed);
                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            // After this switch pos is lit once more, and the isStop branch then
                            // needs another full 18 steps to meet it, which is the extra lap L
                            // counted.
                            isStop = true;
                        }
                    }
                    else
                    {
                        // Before the decision the light only accelerates: from 0.12 s it goes to
                        // 0.095, 0.07, 0.045 and 0.02, then clamps at 0.01.
                        speed -= 0.025f;
                    }

                    if (speed <= 0.01f)
                    {
                        speed = 0.01f;
                    }
                    if (speed >= 0.3f)
                    {
                        speed = 0.3f;
                    }

                    // Turns off the previous slot, wrapping so that lighting slot 0 clears slot
                    // 17.
                    if (index == 0)
                    {
                        NGUITools.SetActive(goodsList[goodsList.Count - 1].highLight, false);
                    }
                    else
                    {
                        NGUITools.SetActive(goodsList[index - 1].highLight, false);
                    }
                    NGUITools.SetActive(goodsList[index].highLight, true);
                    index++;
                    if (index == goodsList.Count)
                    {
                        index = 0;
                    }
                }
                // Added after the step check, so the first frame of a run never steps.
                timer += Time.deltaTime;
            }
        }

        private void btnOkclick(GameObject go)
        {
            btn_OK.isEnabled = false;
            this.CloseView();
        }

        /// <summary>
        /// 判断当前位置
        /// </summary>
        private bool checkCurPos()
        {
            // Forward distance from index to pos around the 18-slot ring. For example, index 3 and
            // pos 16 give 13, which is more than 10, so the light stops directly. Index 15 and pos
            // 4 give 18 - 15 + 4 = 7, so L becomes 25 and the caller adds a lap.
            int a = Singleton<DiggerModle>.Instance.pos;
            if (a > index)
            {
                L = a - index;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L = L + 18;
                    return false;
                }
            }
            else if (a < index)
            {
                L = 18 - index + a;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L = L + 18;
                    return false;
                }
            }
            else
            {
                // If the light is already at the target, this returns false with L untouched (0
                // after Destroy). setSpeed then returns 0.2 for every step, so the extra lap runs
                // at 0.2 s per step.
                return false;
            }
        }

        private float setSpeed(float curSpeed)
        {
            // L never drops below 1 here, so the 1 and 0 cases only differ when L started at 0.
            if (L > 1)
            {
                L--;
            }

            // Far from the target the light stays at full speed.
            if (L >= 14)
            {
                return 0.01f;
            }
            else if (L > 4)
            {
                // Middle band (L 5–13): each step slows by 0.01 s while at 0.02 s or less, by 0.02
                // s up to 0.15 s, then holds at 0.15 s. For example: 0.01 → 0.02 → 0.03 → 0.05 →
                // 0.07.
                if (curSpeed <= 0.02f)
                {
                    tempSpeed = curSpeed + 0.01f;
                }
                else if (curSpeed <= 0.15f)
                {
                    tempSpeed = curSpeed + 0.02f;
                }
                else
                {
                    tempSpeed = 0.15f;
                }
            }
            else
            {
                // The last steps use fixed slow intervals: 0.18 s for L 4–2, and 0.2 s for L 1 or
                // 0.
                switch (L)
                {
                    case 4:
                        return 0.18f;
                    case 3:
                        return 0.18f;
                    case 2:
                        return 0.18f;
                    case 1:
                        return 0.2f;
                    case 0:
                        return 0.2f;
                }
            }

            return tempSpeed;
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        private void updateItemIcon()
        {
            //刷新列表
            listReward = Singleton<DiggerModle>.Instance.listDiggerResult;
            // Reads listReward[i] for every slot, so the model's list needs at least 18 entries.
            for (int i = 0; i < goodsList.Count; i++)
            {
                ItemContainer container = goodsList[i];
                Singleton<ItemManager>.Instance.InitItem(container, listReward[i].id,
                    GoodsConst.IsEquip(listReward[i].id) ? ItemType.Equip : ItemType.BaseGoods);

                // Types 2 and 3 keep whatever GoodsId InitItem left; types 4–6 show fixed goods
                // ids; any other type shows the reward's own id.
                switch (listReward[i].type)
                {
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        container.GoodsId = 900147;
                        break;
                    case 5:
                        container.GoodsId = 900151;
                        break;
                    case 6:
                        container.GoodsId = 900149;
                        break;
                    default:
                        container.GoodsId = listReward[i].id;
                        break;
                }

                // The branch is chosen by the reward id, while the table lookup uses GoodsId,
                // which the switch may have replaced.
                if (GoodsConst.IsEquip(listReward[i].id))
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(container.GoodsId);
                    NGUITools.FindInChild<UILabel>(container.gameObject, "name").text = string.Format("[8f602f]{0}[-]", vo.name);
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(container.GoodsId);
                    if (vo != null)
                    {
                        NGUITools.FindInChild<UILabel>(container.gameObject, "name").text = string.Format("[8f602f]{0}[-]", vo.name);
                    }
                }
                container.setTipsActive(true);
                container.setGoods(container.GoodsId, 0);
                container.updateGoodsSprite();
                // The count always comes from the reward, even when the shown id was replaced.
                container.setItemCount(listReward[i].num);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The close button, the OK button and the timed close after the stop all call
            // CloseView, so this request goes out whether or not the light finished.
            Singleton<DiggerModle>.Instance.Request67_4();
        }
    }
}
