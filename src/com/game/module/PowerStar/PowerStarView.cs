/*
 * Drives the star-hit screen: four star slots the player can strike, a three-step recommended
 * order, a free-times and star-map counter, a refresh price, and a bag grid of owned power items.
 * Opening the view asks PowerControl for the bag and PowerStarControl for the star info. Replies
 * come back as PowerStarMode and PowerMode events, and DataUpdated uses the sender and code to
 * redraw only the affected parts. Items reported as newly added are passed to the shared new-items
 * alert. Handlers are attached and detached through RegisterUpdateHandler and CancelUpdateHandler.
 */
using Assets.Scripts.com.game.module.Power;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.data;
using com.game.utils;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace com.game.module.PowerStar
{

    public class PowerStarView : BaseView<PowerStarView>
    {
        public override string url
        {
            get { return "UI/PowerStar/PowerStar.assetbundle"; }
        }

        public override int panelID
        {
            get
            {
                return 0;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        private UILabel lab_freeNum;
        private UILabel lab_starMapNum;
        private Button btn_addStarMap;
        private Button btn_refresh;
        private UISprite xh_icon;
        private UILabel xh_val;

        public Button specialReward;

        private Vector2 ramdonRect = new Vector2(400, -120);
        private List<GameObject> worldIconList = new List<GameObject>();
        private List<PowerStarWorldItem> posList = new List<PowerStarWorldItem>();
        private bool isFirst = true;


        private UIGrid bag;
        private GameObject bagItemTemp;
        private List<ItemContainer> bagItemList = new List<ItemContainer>();
        protected override void Init()
        {
            // Holding the rule button shows the rules for this panel's id.
            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            lab_freeNum = FindInChild<UILabel>("leftTop/lab_freeNum");
            lab_starMapNum = FindInChild<UILabel>("leftTop/lab_starMapNum");
            btn_addStarMap = FindInChild<Button>("btn_addStarMap");
            btn_addStarMap.onClick = OnAddStarMapClick;
            btn_refresh = FindInChild<Button>("btn_refresh");
            btn_refresh.onClick = OnRefreshMap;
            xh_val = FindInChild<UILabel>("xh_val");
            xh_icon = FindInChild<UISprite>("xh_icon");
            specialReward = FindInChild<Button>("specialReward");
            specialReward.onPress = OnShowSpeical;
            UISprite bg = specialReward.gameObject.FindInChild<UISprite>("background");
            bg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            bg.spriteName = "610019";

            bag = FindInChild<UIGrid>("bagPanel/bag");
            bagItemTemp = FindChild("bagPanel/bag/item");
            bagItemTemp.SetActive(false);

            // The three order slots start with the placeholder sprite and the star hidden;
            // UpdateOrder fills them later.
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("worldOrder/icon" + i);
                UISprite none = go.gameObject.FindInChild<UISprite>("none");
                none.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                none.spriteName = "100000";
                UISprite star = go.FindInChild<UISprite>("star");
                star.NGUISetActive(false);
                worldIconList.Add(go);
            }

            // The four star slots are built hidden; UpdatePosList shows as many of them as the
            // info's showList holds.
            for (int i = 1; i <= 4; i++)
            {
                GameObject go = FindChild("worldPos/item" + i);
                PowerStarWorldItem item = new PowerStarWorldItem();
                item.buildView(go);
                item.Hide();
                posList.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Both requests answer through the mode events registered below, not through a return
            // value.
            Singleton<PowerControl>.Instance.request1();
            Singleton<PowerStarControl>.Instance.GetInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PowerStarMode>.Instance.dataUpdated += DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerStarMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerStarMode>.Instance)
            {
                // Code 1 is a full redraw. Code 2 redraws the slots, order and counters. Code 3
                // redraws the slots and the refresh price. Code 4 redraws only the counters.
                switch (code)
                {
                    case 1:
                        UpdateInfo();
                        break;
                    case 2:
                        PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
                        UpdatePosList(info.showList);
                        UpdateOrder(info.recoList, info.recoIndex);
                        UpdateLeftTop();
                        break;
                    case 3:
                        UpdatePosList(Singleton<PowerStarMode>.Instance.info.showList);
                        UpdateRefreshNum();
                        break;
                    case 4:
                        UpdateLeftTop();
                        break;
                }
            }
            else if (sender == Singleton<PowerMode>.Instance)
            {
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1)
                {
                    OnBagUpdate();
                }
            }
        }


        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<PowerMode>.Instance.UPDATE_ADD_ITEM)
            {
                // Each entry is a pair of goods id and count. The alert gathers all of them and is
                // then told the batch is complete.
                List<uint[]> itemlist = param as List<uint[]>;
                foreach (var item in itemlist)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(item[0], item[1]);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
        }

        private void UpdateInfo()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            UpdateLeftTop();
            UpdateRefreshNum();
            UpdatePosList(info.showList);
            UpdateOrder(info.recoList, info.recoIndex);
            // A pending callback runs once after a full redraw and is then cleared, so it does not
            // fire on later updates.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void UpdateLeftTop()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            // Free hits are shown against a fixed total of 10; the second label counts goods id
            // 100010 in the bag.
            lab_freeNum.text = LanguageManager.GetWord("PowerStarView_200") + info.remTimes + "/10";
            int starMapCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010);
            lab_starMapNum.text = LanguageManager.GetWord("PowerStarView_300") + starMapCount;
        }

        private void UpdateRefreshNum()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            int updateTimes = info.updateTimes;
            uint[] diamond = BaseDataMgr.instance.GetDataById<SysPriceVo>(4200).diam;
            // The refresh price comes from price row 4200, indexed by the number of refreshes
            // already done and held at the last entry. With 5 prices and 7 refreshes, the fifth
            // price is shown.
            updateTimes = Math.Min(updateTimes, diamond.Length - 1);
            xh_val.text = diamond[updateTimes] + "";
        }

        private void UpdatePosList(List<ushort> showList)
        {
            // Walks showList backwards and fills slot i from entry i, so showList must not hold
            // more entries than the four slots. Slots past its length are left as they were.
            int len = showList.Count;
            while (--len > -1)
            {
                PowerStarWorldItem item = posList[len];
                var vo = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(showList[len]);
                item.SetInfo(vo);
                item.Show();
                // Each shown slot keeps its x and gets a random whole-number y from -122 to -1.
                Vector3 pos = new Vector3(item.view.transform.localPosition.x, UnityEngine.Random.Range(-122, 0), 0);
                // The first fill after building places the slots at once; later fills slide them
                // there over one second.
                if (isFirst)
                {
                    item.view.transform.localPosition = pos;
                }
                else
                {
                    TweenPosition.Begin(item.view, 1, pos);
                }
            }
            isFirst = false;
        }

        private void UpdateOrder(List<ushort> recoList, byte index)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject go = worldIconList[i];
                UISprite star = go.gameObject.FindInChild<UISprite>("star");
                UISprite none = go.gameObject.FindInChild<UISprite>("none");
                UILabel name = go.gameObject.FindInChild<UILabel>("name");
                if (recoList.Count > i)
                {
                    none.NGUISetActive(false);
                    star.NGUISetActive();
                    var vo = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(recoList[i]);
                    star.spriteName = "Ball_" + vo.res;
                    name.text = vo.name;
                    // Stars before recoIndex are in colour and the rest are grey. With index 2,
                    // slots 0 and 1 are coloured and slot 2 is grey; with index 0, all three are
                    // grey.
                    star.SetSpriteGray(i > index - 1);
                }
                else
                {
                    none.NGUISetActive();
                    star.NGUISetActive(false);
                    // Empty slots show the placeholder and a numbered label, 1 to 3.
                    name.text = LanguageManager.GetWord("PowerStarView_400") + (i + 1);
                }
            }
        }

        private void OnAddStarMapClick(GameObject go)
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            if (info.remBuyTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerStarView_500"));
                return;
            }
            uint[] diamond = BaseDataMgr.instance.GetDataById<SysPriceVo>(4201).diam;
            // The price comes from row 4201 at position 4 - remBuyTimes, so 4 remaining buys use
            // the first price and 1 uses the fourth. remBuyTimes must stay within 1–4 for the
            // index to be valid.
            string tip = string.Format(LanguageManager.GetWord("PowerStarView_600"), diamond[4 - info.remBuyTimes], info.remBuyTimes);
            ConfirmMgr.Instance.ShowOkCancelAlert(tip, LanguageManager.GetWord("ConfirmView.Ok"), OnBuyStarMap, NGUIText.Alignment.Automatic);
        }

        private void OnBuyStarMap()
        {
            Singleton<PowerStarControl>.Instance.BuyStarMap();
        }

        private void OnRefreshMap(GameObject go)
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            if (info == null) return;
            // When the next star of the recommended order is among the shown slots, the player
            // must confirm before a refresh is sent; otherwise the refresh is sent at once.
            if (info.recoList.Count > info.recoIndex)
            {
                ushort showId = info.recoList[info.recoIndex];
                if (info.showList.IndexOf(showId) != -1)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarView_700"), LanguageManager.GetWord("ConfirmView.Ok"), () =>
                    {
                        Singleton<PowerStarControl>.Instance.Refresh();
                    });
                    return;
                }
            }
            Singleton<PowerStarControl>.Instance.Refresh();
        }

        private void OnBagUpdate()
        {
            List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
            // Containers beyond the bag's length are hidden first. The loop below reuses existing
            // containers by index and clones the template only for new rows.
            for (int i = bagList.Count; i < bagItemList.Count; i++)
            {
                bagItemList[i].SetActive(false);
            }
            for (int i = 0; i < bagList.Count; i++)
            {
                PCustomDataType.PPower power = bagList[i];
                ItemContainer container;
                if (bagItemList.Count > i)
                {
                    container = bagItemList[i];
                }
                else
                {
                    GameObject item = bag.gameObject.AddChild(bagItemTemp);
                    container = item.AddMissingComponent<ItemContainer>().initContainer();
                    bagItemList.Add(container);
                }
                container.SetActive();
                container.setGoods(power.powerId, 0, true);
                container.setItemCount(power.count, true, false);
                container.updateGoodsSprite();
                // One-digit indices get a leading zero, so name order matches list order for up to
                // 100 items.
                container.gameObject.name = i < 10 ? "0" + i : i.ToString();
            }
            bag.Reposition();
        }

        private void OnShowSpeical(GameObject go, bool state)
        {
            if (state)
            {
                PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
                if (info != null && info.recoList.Count > 0)
                {
                    // Pressing shows tips for the first star of the recommended order, placed near
                    // the button; releasing closes them.
                    Singleton<PowerStarTips>.Instance.openViewByOrderID(info.recoList[0], Com.Game.Module.Tips.PopupRule.InRight, go.transform.position.x, go.transform.position.y);
                }
            }
            else
            {
                Singleton<PowerStarTips>.Instance.CloseView();
            }
        }
        public override void Destroy()
        {
            // Clearing these lists and resetting isFirst lets the next Init rebuild them and place
            // the slots without a tween again.
            worldIconList.Clear();
            posList.Clear();
            bagItemList.Clear();
            isFirst = true;
        }

        public UIWidgetContainer GetGuideItem()
        {
          // Returns the first star slot's widget container.
          return posList[0].view.GetComponent<UIWidgetContainer>();
        }


    }

}
