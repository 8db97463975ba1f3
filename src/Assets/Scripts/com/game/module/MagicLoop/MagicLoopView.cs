/*
 * Drives the magic loop screen. Opening sends a loop-info request and shows a waiting view, and
 * the later MagicLoopMode ALLData update draws the loop's points and the selected point's panel.
 * The arrows step selectLoopId to adjacent configured ids and point clicks change selectPointId;
 * both redraw through ShowCriclePoint and ShowPointInfo. Upgrading walks the cost list one entry
 * at a time in CheckGoodsEnough, collecting auto-bought goods before the upgrade request. At max
 * level the same button is rebound to an awaken request. Goods updates redraw the panel so owned
 * counts stay current.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.Mall;
using com.game.vo;
using com.game.module.effect;
using com.game.module.Achievement;
using com.game.utils;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopView : BaseView<MagicLoopView>
    {
        public override string url
        {
            get { return "UI/MagicLoop/MagicLoopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
			get
			{
				return ViewLayer.MiddleLayer;
			}
        }

        public override int panelID
        {
            // The same id is passed to the rules window opened by the help button in Init.
            get { return 264; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        private Button btnUpgrade;
        private Button btnUnlock;

        private UIWidgetContainer moreLab;

        private Button btnLeft;
        private Button btnRight;

        private UILabel txtName;

        private UIProgressBar progressBar;
        private UILabel txtProgress;

        private UISprite sprLoop;

        private UILabel txtCurProp;
        private UILabel txtNextProp;

        private UILabel txtAwakeSuccess;
        private UILabel txtAwakeattr;

        /// <summary>
        /// Four cost slots named "1" to "4". Slot i+1 shows cost entry i and pairs with
        /// AutoBuyItems[i].
        /// </summary>
        List<GameObject> costItems;

        private List<GameObject> points;

        private GameObject costObj;

        /// <summary>
        /// A 1-based point id within the current loop; points[selectPointId - 1] is its object. It
        /// is reset to 1 whenever the loop changes.
        /// </summary>
        private byte selectPointId = 1;

        /// <summary>
        /// Stays 0 until the first ALLData update, which sets it to 1. updateItem skips redraws
        /// while it is 0.
        /// </summary>
        private ushort selectLoopId;

        private GameObject infoObj;
        private GameObject unlockObj;
        private GameObject unopenObj;
        private GameObject awakenObj;

        /// <summary>
        /// Created once per open in HandleAfterOpenView and destroyed in HandleBeforeCloseView. It
        /// is shown only while every point of the current loop is maxed.
        /// </summary>
        private GameObject _bgEffect;
        private GameObject _background;
        /// <summary>
        /// A marker that ShowPointInfo moves onto the selected point's position.
        /// </summary>
        private GameObject _selectEffect;

        /// <summary>
        /// Read only when the awaken button is clicked, to decide whether a shortfall goes to
        /// auto-buy.
        /// </summary>
        private UIToggle awakeAutoBuy;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                this.CloseView();
            };

            FindInChild<Button>("left/help").onPress = (go, state) =>
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(264, null);
            };

            moreLab = FindInChild<UIWidgetContainer>("left/target");
            moreLab.onClick = MoreOnClick;
            btnLeft = FindInChild<Button>("left/btnLeft");
            btnRight = FindInChild<Button>("left/btnRight");
            btnUpgrade = FindInChild<Button>("right/info/btn_upgrade");
            btnUnlock = FindInChild<Button>("right/unlock/btn_unlock");

            btnLeft.onClick = LeftOnClick;
            btnRight.onClick = RightOnClick;
            btnUpgrade.onClick = UpgradeOnClick;
            btnUnlock.onClick = UnlockOnClick;

            infoObj = FindChild("right/info");
            infoObj.SetActive(true);
            unlockObj = FindChild("right/unlock");
            unopenObj = FindChild("right/info/unopen");

            unlockObj.SetActive(false);
            unopenObj.SetActive(false);

            awakenObj = FindChild("right/info/awaken");
            awakenObj.SetActive(false);

            txtName = FindInChild<UILabel>("right/name");
            txtProgress = FindInChild<UILabel>("right/info/progress/value");
            progressBar = FindInChild<UIProgressBar>("right/info/progress");

            sprLoop = FindInChild<UISprite>("left/circle");
            txtCurProp = FindInChild<UILabel>("right/info/prop/curProp/value");
            txtNextProp = FindInChild<UILabel>("right/info/prop/nextProp/value");

            txtAwakeSuccess = FindInChild<UILabel>("right/info/awaken/used/able");
            awakeAutoBuy = FindInChild<UIToggle>("right/info/awaken/used/autoBuy");

            txtAwakeattr = FindInChild<UILabel>("right/info/awaken/awakeInfo/value");

            costItems = new List<GameObject>();
            // Each slot's toggle starts from the flag stored on MagicLoopMode, so the choices
            // persist across openings of this view.
            for (int i = 1; i <= 4; i++)
            {
                GameObject item = FindChild("right/info/costs/" + i);
                costItems.Add(item);

                UIToggle autoBuy = NGUITools.FindInChild<UIToggle>(item, "autoBuy");
                autoBuy.value = Singleton<MagicLoopMode>.Instance.AutoBuyItems[i - 1];

                autoBuy.onStateChange = (val) =>
                {
                    // The lambda does not capture i. It recovers the slot from the toggle's parent
                    // name instead, so slot "3" writes AutoBuyItems[2].
                    int selectItemIndex = int.Parse(UIToggle.current.transform.parent.name);
                    Singleton<MagicLoopMode>.Instance.AutoBuyItems[selectItemIndex - 1] = val;
                };
            }



            costObj = FindChild("right/info/costs");

            points = new List<GameObject>();
            int index = 0;
            // Collects points named 1, 2, 3 and so on, stopping at the first missing number. A gap
            // in numbering therefore hides every later point, and points[k] always holds point id
            // k+1.
            while (true)
            {
                index ++;
                GameObject point = FindChild("left/circle/points/" + index);
                if (point == null)
                {
                    break;
                }
                points.Add(point);
            }

            _background = FindChild("left/background");
            _selectEffect = FindChild("left/circle/points/30084");
        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives later as a MagicLoopMode ALLData update, which picks the loop and
            // draws everything; until then the waiting view is shown.
            Singleton<MagicLoopControl>.Instance.requestMagicLoopInfo();
            Singleton<WaitingView>.Instance.OpenView();
            // _bgEffect is null on the first open and again after a close, so each opening creates
            // at most one background effect.
            if (_bgEffect == null)
            {
                EffectMgr.Instance.CreateUIEffect(30085 + string.Empty, Vector3.zero, null, true, go =>
                {
                    // The effect loads asynchronously. If the view was closed or destroyed in the
                    // meantime, the new instance is destroyed instead of being attached to
                    // nothing.
                    if (gameObject == null || !IsOpened)
                    {
                        UnityEngine.Object.Destroy(go);
                        return;
                    }
                    _bgEffect = go;
                    _bgEffect.transform.parent = _background.transform;
                    _bgEffect.transform.localPosition = Vector3.zero;
                    _bgEffect.transform.localScale = Vector3.one;
                    _bgEffect.transform.localRotation = Quaternion.identity;
                    _bgEffect.SetActive(Singleton<MagicLoopMode>.Instance.CheckAllPointMax(selectLoopId));
                }, false, false, false, false);
            }
        }

        private void MoreOnClick(GameObject go)
        {
            Singleton<MagicLoopRewardView>.Instance.OpenView(selectLoopId);
        }


        private void LeftOnClick(GameObject go)
        {
            // Loop ids are treated as consecutive: a previous loop exists only if config has id
            // selectLoopId - 1. For example, from loop 1 it looks up id 0 and stays put if that is
            // missing.
            if (BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId - 1)) != null)
            {
                selectLoopId = (ushort)(selectLoopId - 1);
                ShowCriclePoint();
                // The point resets to 1 before redrawing, because the new loop may not have the
                // previously selected point id.
                selectPointId = 1;
                ShowPointInfo();
            }
        }

        private void RightOnClick(GameObject go)
        {
            if (BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId + 1)) != null)
            {
                selectLoopId = (ushort)(selectLoopId + 1);
                ShowCriclePoint();
                selectPointId = 1;
                ShowPointInfo();
            }
        }


        private void UpgradeOnClick(GameObject go)
        {
            SysMagicLoopVo loopVo = BaseDataMgr.instance.GetSysMagicLoopVo(selectLoopId, selectPointId);

            PMagicPoint pointInfo = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, selectPointId);
            // The cost table has one entry per level, so a point at level n pays cost[n]. Once the
            // level reaches the table length there is nothing left to buy.
            if (pointInfo.lvl >= loopVo.cost.Length)
            {
                return;
            }
            costItemIds = loopVo.cost[pointInfo.lvl];
            autoBuyGoods = new List<uint>();
            // Starts at -1 because CheckGoodsEnough increments before checking, so its first pass
            // examines entry 0.
            checkIndex = -1;
            CheckGoodsEnough();
        }

        uint[][] costItemIds;
        List<uint> autoBuyGoods;

        int checkIndex;
        /// <summary>
        /// Checks one cost entry per call and chains onward. If the player has enough, it recurses
        /// to the next entry. If the player is short and the slot's auto-buy flag is set, it shows
        /// the auto-buy view and continues from that view's callback after recording the goods id.
        /// If the player is short with no flag, it opens the get-item guide and the chain stops.
        /// Passing the last entry calls Upgrade.
        /// </summary>
        private void CheckGoodsEnough()
        {
            checkIndex++;
            if (checkIndex >= costItemIds.Length)
            {
                Upgrade();
            }
            else
            {
                uint goodsId = costItemIds[checkIndex][0];
                uint cost = costItemIds[checkIndex][1];
                long count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                bool needAutoBuy = count < cost;



                // The auto-buy flags are indexed by cost position, the same index the slot toggles
                // write in Init.
                if (needAutoBuy && Singleton<MagicLoopMode>.Instance.AutoBuyItems[checkIndex])
                {
                    // The key includes the entry index, so each cost slot gets its own auto-buy
                    // key.
                    Singleton<MallMode>.Instance.ShowAutoBuyView(goodsId, "magic_loop_upgrade" + checkIndex, false, delegate()
                    {
                        autoBuyGoods.Add(goodsId);
                        CheckGoodsEnough();
                    }, null);
                }
                else if (needAutoBuy && !Singleton<MagicLoopMode>.Instance.AutoBuyItems[checkIndex])
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                }
                else
                {
                    CheckGoodsEnough();
                }
            }
        }

        private void Upgrade()
        {
            Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
            // Sends the goods ids collected from the auto-buy callbacks along with the upgrade.
            Singleton<MagicLoopControl>.Instance.requestMagicLoopUpgrade(selectLoopId, selectPointId, autoBuyGoods);
        }


        private void UnlockOnClick(GameObject go)
        {
            Singleton<WaitingView>.Instance.DelayOpenView(btnUnlock);
            Singleton<MagicLoopControl>.Instance.requestMagicLoopUnlock(selectLoopId);
        }


        protected override void HandleBeforeCloseView()
        {
            if (_bgEffect != null)
            {
                // Clearing the field makes the next HandleAfterOpenView create the background
                // effect again.
                UnityEngine.Object.Destroy(_bgEffect);
                _bgEffect = null;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MagicLoopMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += updateItem;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MagicLoopMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= updateItem;
        }

        /// <summary>
        /// Only the ALLData code from MagicLoopMode triggers a redraw here. The first full data
        /// defaults the loop to 1.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MagicLoopMode>.Instance)
            {
                if (code == (int)DataConst.loopTypeConst.ALLData)
                {
                    if (selectLoopId == 0)
                    {
                        selectLoopId = 1;
                    }
                    ShowCriclePoint();
                    ShowPointInfo();
                }
                else if (code == (int)DataConst.loopTypeConst.PointData)
                {
                }
            }
        }

        private void updateItem(object sender, int code)
        {
            // Waits until a loop has been chosen, since ShowPointInfo needs a valid selectLoopId.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && selectLoopId != 0)
            {
                ShowPointInfo();
            }
        }


        private void ShowCriclePoint()
        {
            if (_bgEffect != null)
            {
                _bgEffect.SetActive(Singleton<MagicLoopMode>.Instance.CheckAllPointMax(selectLoopId));
            }
            // The arrows are shown only where an adjacent id is configured, which matches the
            // checks in LeftOnClick and RightOnClick.
            SysMagicLoopListVo prevLoop = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId - 1));
            btnLeft.SetActive(prevLoop != null);

            SysMagicLoopListVo nextLoop = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)(selectLoopId + 1));
            btnRight.SetActive(nextLoop != null);

            SysMagicLoopListVo data = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>(selectLoopId);

            sprLoop.spriteName = data.patern;
            txtName.text = data.name;
            // The set of point ids open in this loop. Points outside it are hidden but still go
            // through ShowPointEffect.
            var openPointIds = Singleton<MagicLoopMode>.Instance.dicLoopPoints[selectLoopId];
            for (byte i = 1; i <= points.Count; i++)
            {
                GameObject item = points[i - 1];
                if (openPointIds.Contains(i))
                {
                    item.SetActive(true);
                    UISprite spr = item.GetComponent<UISprite>();
                    PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, i);
                    // A point with no server data gets the "mf_dian" sprite; points that have data
                    // get an empty sprite name.
                    if (point == null)
                    {
                        spr.spriteName = "mf_dian";
                    }
                    else
                    {
                        spr.spriteName = string.Empty;
                    }
                    // PointOnClick finds which point was clicked from the object's name.
                    item.GetComponent<UIWidgetContainer>().onClick = PointOnClick;
                }
                else
                {
                    item.SetActive(false);
                }
                ShowPointEffect(item, i);
            }
        }

        private void ShowPointEffect(GameObject point, byte pointId)
        {
            // Any existing effect named "r_effect" is removed first. The new one takes the same
            // name, so repeated redraws replace the effect rather than stacking it.
            GameObject eff = NGUITools.FindChild(point, "r_effect");
            PMagicPoint pointInfo = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, pointId);
            if (eff != null)
            {
                UnityEngine.Object.DestroyObject(eff);
            }

            // Only points at level 10 or above get an effect. Awakened points load a different
            // effect id from non-awakened ones.
            if (pointInfo != null && pointInfo.lvl >= 10)
            {
                bool awake = Singleton<MagicLoopMode>.Instance.isAwaken(selectLoopId, pointId);

                string url = UrlUtils.GetUIEffectUrl(awake ? "30095" : "30083");

                AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject effectPrefab)
                {
                    // The load can finish after the view has closed or the point object is gone,
                    // in which case nothing is attached.
                    if (!IsOpened || point == null)
                    {
                        return;
                    }
                    if (effectPrefab != null)
                    {
                        eff = UnityEngine.Object.Instantiate<GameObject>(effectPrefab);

                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        // The prefab's own scale is kept, because reparenting alone would not
                        // preserve the intended size.
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = point.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                        NGUITools.SetLayer(eff, LayerMask.NameToLayer("Viewport"));
                    }
                }, null, true, true, true);
            }
        }


        /// <summary>
        /// unlock[0] selects the rule and unlock[1] is its parameter. Rule 1 passes when the player
        /// level is at least unlock[1]. Rule 2 passes when achievement id unlock[1] appears in any
        /// entry's doList or doneList. Any other rule yields false.
        /// </summary>
        private bool CheckConditionOk(uint[] unlock)
        {
            bool unlocked = false;
            if (unlock[0] == 1) //开启等级
            {
                unlocked = MeVo.instance.Level >= unlock[1];
            }
            else if (unlock[0] == 2)//完成的成就
            {
                var achiveInfo = Singleton<AchievementMode>.Instance.Info;
                for (int i = 0; i < achiveInfo.list.Count; i++)
                {
                    if (achiveInfo.list[i].doList.Contains(unlock[1]) || achiveInfo.list[i].doneList.Contains(unlock[1]))
                    {
                        unlocked = true;
                        break;
                    }
                }
            }
            return unlocked;
        }

        private void ShowPointInfo()
        {
            // selectPointId must lie between 1 and points.Count, because the marker is positioned
            // by indexing points.
            _selectEffect.transform.localPosition = points[selectPointId - 1].transform.localPosition;
            PMagicLoop data = Singleton<MagicLoopMode>.Instance.GetMagicLoopInfo(selectLoopId);
            SysMagicLoopListVo loopVo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>(selectLoopId);
            // With no server data the loop is still locked, so the unlock panel is shown instead.
            // Its condition text appears, the button is enabled only when CheckConditionOk passes,
            // and the price comes from cost[0] (money type) and cost[1] (amount). The early return
            // skips the point panel.
            if (data == null)
            {
                infoObj.SetActive(false);
                unlockObj.SetActive(true);
                NGUITools.FindInChild<UILabel>(unlockObj, "none").text = Singleton<MagicLoopMode>.Instance.GetUnlockCondition(loopVo.unlock); ;
                btnUnlock.isEnabled = CheckConditionOk(loopVo.unlock);
                StoreShopConst.MoneyType moneyType = (StoreShopConst.MoneyType)(int)loopVo.cost[0];
                NGUITools.FindInChild<UISprite>(unlockObj, "jb").spriteName = StoreShopConst.getMoneyIconByMoneyType(moneyType);

                NGUITools.FindInChild<UILabel>(unlockObj, "jb/moneyValue").text = loopVo.cost[1] + string.Empty;


                string attrStr = LanguageManager.GetWord("MagicLoopView_100");
                for (int i = 0; i < loopVo.unlock_attr.Length; i++)
                {
                    // Each unlock_attr row is an attribute id and a value, appended one per line
                    // after the heading word.
                    attrStr += VoUtils.RoleAttrFormat((PropertyConst)(int)loopVo.unlock_attr[i][0], loopVo.unlock_attr[i][1], false, true, false, "：") + "\n";
                }

                NGUITools.FindInChild<UILabel>(unlockObj, "unlockattr").text = attrStr;
                return;
            }
            unlockObj.SetActive(false);
            infoObj.SetActive(true);
            PMagicPoint pointInfo = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, selectPointId);
            SysMagicLoopVo magicLoopVo = BaseDataMgr.instance.GetSysMagicLoopVo(selectLoopId, selectPointId);

            // A point with no server data is not open yet, so the upgrade button is hidden and the
            // unopened notice is shown.
            if (pointInfo == null)
            {
                btnUpgrade.SetActive(false);
                unopenObj.SetActive(true);
            }
            else
            {
                btnUpgrade.SetActive(true);
                unopenObj.SetActive(false);
            }

            // Unopened points count as level 0. Progress is measured out of 10: level 4 gives a
            // bar of 0.4 and the text "4/10".
            uint lvl = (uint)(pointInfo == null ? 0 : pointInfo.lvl);
            progressBar.value = lvl * 1f / 10f;
            txtProgress.text = lvl + "/" + 10;
            if (lvl > 0)
            {
                // attr[level - 1] is the bonus a point currently has and attr[level] is the next
                // one. For example, at level 3 the current bonus is attr[2] and the next is
                // attr[3].
                uint[] attr = magicLoopVo.attr[pointInfo.lvl - 1];

                txtCurProp.text = VoUtils.RoleAttrFormat((PropertyConst)(int)attr[0], attr[1], false, true, false, "：");
                
            }
            else
            {
                txtCurProp.text = string.Empty;
            }
            //最高等级，显示觉醒
            if (lvl == magicLoopVo.attr.Length)
            {
                // Reaching the last attribute tier (lvl equal to attr.Length) switches the panel
                // to awakening: no next bonus and no level costs, but the awaken cost and chance
                // are shown.
                txtNextProp.text = string.Empty;
                btnUpgrade.FindInChild<UILabel>("label").text = "觉醒";
                costObj.SetActive(false);
                awakenObj.SetActive(true);
                uint[] attr = magicLoopVo.awake_attr;
                txtAwakeattr.text = VoUtils.RoleAttrFormat((PropertyConst)(int)attr[0], attr[1], false, true, false, "：");
                // Integer division truncates, so a stored 2550 displays as 25%.
                txtAwakeSuccess.text = "成功率：" + magicLoopVo.awake_possibility / 100 + "%";
                if (pointInfo.isAwake)
                {
                    // An already awakened point leaves the button disabled and hides the cost
                    // area.
                    btnUpgrade.isEnabled = false;
                    NGUITools.FindChild(awakenObj, "used").SetActive(false);
                }
                else
                {
                    btnUpgrade.isEnabled = true;
                    NGUITools.FindChild(awakenObj, "used").SetActive(true);



                    // The count is captured at redraw time. A goods update reruns ShowPointInfo,
                    // which rebinds the handler with the fresh count.
                    int itemNum = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(magicLoopVo.awake_cost[0]);

                    // This replaces the button's upgrade handler. The non-max branch restores
                    // UpgradeOnClick, so the button always follows the last redraw. With enough
                    // items the awaken request goes out with auto-buy off. If the player is short
                    // and the toggle is on, it goes out with auto-buy on after the auto-buy view.
                    // Otherwise the get-item guide opens.
                    btnUpgrade.onClick = delegate(GameObject obj)
                    {
                        if (itemNum >= magicLoopVo.awake_cost[1])
                        {
                            Singleton<MagicLoopControl>.Instance.requestAwaken(selectLoopId, selectPointId, false);
                        }
                        else if (awakeAutoBuy.value)
                        {
                            Singleton<MallMode>.Instance.ShowAutoBuyView(magicLoopVo.awake_cost[0], "magic_loop_awaken", true, delegate()
                            {
                                Singleton<MagicLoopControl>.Instance.requestAwaken(selectLoopId, selectPointId, true);
                                
                            }, null);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(magicLoopVo.awake_cost[0]);
                        }
                    };

                    ShowCostItem(NGUITools.FindChild(awakenObj, "used"), magicLoopVo.awake_cost[0], magicLoopVo.awake_cost[1]);
                }


            }
            else
            {
                // Here lvl is below attr.Length, so attr[lvl] is the next tier and cost[lvl] is
                // its price.
                uint[] attr = magicLoopVo.attr[lvl];
                txtNextProp.text = VoUtils.RoleAttrFormat((PropertyConst)(int)attr[0], attr[1], false, true, false, "：");
                btnUpgrade.FindInChild<UILabel>("label").text = "充能";
                btnUpgrade.isEnabled = true;
                btnUpgrade.onClick = UpgradeOnClick;
                awakenObj.SetActive(false);
                // The cost list stays hidden for unopened points, matching the hidden upgrade
                // button.
                costObj.SetActive(pointInfo != null);
                uint[][] costs = magicLoopVo.cost[lvl];
                // Slots beyond the number of cost entries are hidden. Only four slots exist, so
                // any cost entries beyond four have no slot.
                for (int i = 0; i < costItems.Count; i++)
                {
                    if (i < costs.Length)
                    {
                        costItems[i].SetActive(true);
                        ShowCostItem(costItems[i], costs[i][0], costs[i][1]);
                    }
                    else
                    {
                        costItems[i].SetActive(false);
                    }
                }

            }
        }





        /// <summary>
        /// Fills one cost slot. The name text and colour come from GoodsConst, the icon atlas and
        /// sprite come from the item config, and the count reads "owned/needed", with owned
        /// coloured by whether it covers the need.
        /// </summary>
        private void ShowCostItem(GameObject go, uint goodsId, uint costnum)
        {

            UISprite icon = NGUITools.FindInChild<UISprite>(go, "spr_icon");

            UILabel itemName = NGUITools.FindInChild<UILabel>(go, "itemname");

            UILabel cost = NGUITools.FindInChild<UILabel>(go, "lab_cost");

            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);

            string typeName;
            Color nameColor;

            GoodsConst.GetNameColor(goodsId, out typeName, out nameColor);
            itemName.color = nameColor;
            itemName.text = typeName;
			

            icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)itemVo.icon);
            icon.spriteName = itemVo.icon + string.Empty;

            int itemNum = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            string needStr = ColorUtils.GetColorText(itemNum >= costnum ? "[279800]" : "[ff0000]", itemNum.ToString());
            needStr += ColorUtils.GetColorText("[8f602f]", "/" + costnum.ToString());

            cost.text = needStr;

        }

        private void awakenOnclick(GameObject go)
        {

        }



        public void PointOnClick(GameObject go)
        {
            // Point objects are named by their number, the same names the scan in Init relies on.
            byte index = byte.Parse(go.name);
            PMagicPoint point = Singleton<MagicLoopMode>.Instance.GetMagicPointInfo(selectLoopId, index);
            selectPointId = index;
            ShowPointInfo();
        }

    }
}
