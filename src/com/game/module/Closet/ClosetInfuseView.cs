/*
 * Runs the screen where the player infuses one wardrobe fashion item. It shows the item's stars,
 * its base attribute, fight point and enchant rows, and offers cost options as toggles. Requests
 * go out through ClosetControl, and ClosetMode events bring back new rates and costs to redraw. In
 * auto mode, Update sends one request at a time and waits for a result or an AUTO_STOP event
 * before sending the next. OpenView(uint) must be used to open it, because fashionId has to be set
 * before base.OpenView runs HandleAfterOpenView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using Com.Game.Module.Manager;
using Com.Game.Module.Closet;
using com.game.cmd;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.utils;

namespace com.game.module.Closet
{
    class ClosetInfuseView:BaseView<ClosetInfuseView>
    {
        private ItemContainer fashion;
        private List<UISprite> listStar;
        private UILabel labelAttr;
        private UILabel labelFightPoint;
        private UILabel labelRate;
        private UILabel labelItemName;
        private UILabel labelMoney;
        private UILabel labelDiamBind;
        private UILabel labelDiam;
        private UILabel labelItemCount;
        private UILabel labelName;
        private UISprite itemIcon;
        /// <summary>
        /// Set by OpenView(uint) or UpdateInfo(uint); it picks the wardrobe data and config to show
        /// and filters which infuse results are applied.
        /// </summary>
        private uint fashionId;
        private List<Property> listProperty;
        private PCustomDataType.PWardrobe data;
        /// <summary>
        /// Last cost list drawn; onSelect looks up the chosen toggle's type in it.
        /// </summary>
        private List<PCustomDataType.PWardrobePourCost> listCostCur;
        /// <summary>
        /// Cost type parsed from the selected toggle's name; it stays 0 until a toggle is selected,
        /// and 4 switches to the confirmed one-key path.
        /// </summary>
        private byte selectType;

        private UILabel infuseLabel;

        private Button btn_Infuse;

        private Button btn_InfuseAuto;

        private Button btn_InfuseStop;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 218; }
        }

        

        protected override void Init()
        {
            base.Init();
            fashion = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            listStar = new List<UISprite>();
            Transform stars = FindInChild<Transform>("stars");
            // Stars keep child order; index i is lit only while i is below strenLvl.
            for (int i = 0; i < stars.childCount; i++)
            {
                UISprite star = stars.GetChild(i).GetComponent<UISprite>();
                listStar.Add(star);
            }

            labelAttr = FindInChild<UILabel>("attr");
            labelFightPoint = FindInChild<UILabel>("fightPoint");
            labelRate = FindInChild<UILabel>("rate");
            labelItemName = FindInChild<UILabel>("toggles/item/name");
            labelMoney = FindInChild<UILabel>("toggles/money/value");
            labelDiamBind = FindInChild<UILabel>("toggles/diamBind/value");
            labelDiam = FindInChild<UILabel>("toggles/diam/value");
            labelItemCount = FindInChild<UILabel>("toggles/item/value");
            itemIcon = FindInChild<UISprite>("toggles/item/icon");
            labelName = FindInChild<UILabel>("name");
            btn_Infuse = FindInChild<Button>("btnInfuse");
            infuseLabel = FindInChild<UILabel>("btnInfuse/label");

            btn_InfuseAuto = FindInChild<Button>("btnInfuseAuto");
            btn_InfuseStop = FindInChild<Button>("btnInfuseStop");
            btn_InfuseStop.SetActive(false);

            btn_Infuse.onClick = onClickInfuse;
            // Auto only raises the flag and swaps buttons; the request itself is sent from Update.
            btn_InfuseAuto.onClick = (GameObject o) => 
            {
                b_IsAuto = true;
                SetAutoBtnState(true);
            };
            btn_InfuseStop.onClick = (GameObject o) => 
            {
                b_IsAuto = false;
                SetAutoBtnState(false);
            };
            
            listProperty = new List<Property>();
            // Each child of "property" becomes one row, and setFashionProperty shows only as many
            // rows as the item has enchant attributes.
            foreach (Transform item in FindInChild<Transform>("property"))
            {
                Property p = new Property() 
                {
                    Go = item.gameObject,
                    Name = item.gameObject.FindInChild<UILabel>("name"),
                    Value = item.gameObject.FindInChild<UILabel>("value"),
                    Rate = item.gameObject.FindInChild<UILabel>("rate"),
                };
                listProperty.Add(p);
            }

            this.FindInChild<UIWidgetContainer>("rule").onClick = (GameObject o) => 
            { 
                RulesView.instance.ShowWindow(panelID);
            };
        }
        /// <summary>
        /// True while auto infusing runs; cleared by the stop button, AUTO_STOP, StopAuto and
        /// CloseView.
        /// </summary>
        bool b_IsAuto;

        /// <summary>
        /// Marks an auto request still awaiting its result, so Update does not send one request per
        /// frame.
        /// </summary>
        bool b_IsSend;

        public override void Update() 
        {
            if (b_IsAuto) 
            {
                // Auto mode calls onInfuse directly, so it never goes through the confirmation
                // that onClickInfuse shows for type 4.
                if (!b_IsSend) 
                {
                    b_IsSend = true;
                    onInfuse();
                }
            }
        }

        public void SetAutoBtnState(bool CurAuto) 
        {
            btn_Infuse.SetActive(!CurAuto);
            btn_InfuseAuto.SetActive(!CurAuto);
            btn_InfuseStop.SetActive(CurAuto);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Paired with the removals in CancelUpdateHandler so the handlers are not attached
            // twice.
            ClosetMode.Instance.dataUpdated += DataUpdated;
            ClosetMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            ClosetMode.Instance.dataUpdated -= DataUpdated;
            ClosetMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param) 
        {
            if (sender == ClosetMode.Instance && code == ClosetMode.Instance.UPDATE_INFUSE)
            {
                // The payload is (fashion id, list of result rates); a result for another fashion
                // skips the property redraw, but costs and b_IsSend are still updated.
                com.game.Public.core.Tuple<uint, List<ushort>> t = param as com.game.Public.core.Tuple<uint, List<ushort>>;
                if (t.item1 == fashionId) {
                    setFashionProperty(t.item2);
                }
                setInfuseCostInfo(ClosetMode.Instance.ListInfuseCostInfo);
                
                // Clearing this lets the next frame's Update send the following auto request.
                b_IsSend = false;
            }
        }


        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == ClosetMode.Instance) 
            {
                if (code == ClosetMode.Instance.UPDATE_INFUSE_COST_INFO) 
                {
                    setInfuseCostInfo(ClosetMode.Instance.ListInfuseCostInfo);
                }
                else if (code == ClosetMode.AUTO_STOP)
                {
                    // The mode ends auto infusing here, so every flag is reset and the manual
                    // buttons come back.
                    b_IsSend = false;
                    b_IsAuto = false;
                    SetAutoBtnState(false);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.gameObject.SetActive(false);
            // Asks for fresh costs while the cached list is drawn now; a later
            // UPDATE_INFUSE_COST_INFO event redraws it.
            ClosetControl.Instance.GetCostInfo();
            data = ClosetMode.Instance.getMyWardrobe(fashionId);
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(ClosetMode.Instance.ListInfuseCostInfo);
        }


        public override void CloseView()
        {
            // Auto is stopped first so Update cannot send another request for a closed view.
            StopAuto();
            base.CloseView();
        }

        public void StopAuto() 
        {
            b_IsAuto = false;
            SetAutoBtnState(false);
        }

        public void UpdateInfo() 
        {
            setFashionInfo();
            setFashionProperty();
            setInfuseCostInfo(ClosetMode.Instance.ListInfuseCostInfo);
        }

        public void UpdateInfo(uint fashonId) 
        {
            // Switches to another fashion, and the whole panel is redrawn for it.
            fashionId = fashonId;
            UpdateInfo();
        }

        private void setInfuseCostInfo(List<PCustomDataType.PWardrobePourCost> costList)
        {
            // Stored even when null or empty; in that case the toggles keep their old text.
            listCostCur = costList;
            if (costList == null || costList.Count == 0) { return; }
            Transform toggles = FindInChild<Transform>("toggles");
            // Toggle i is paired with costList[i], so the list needs at least as many entries as
            // there are toggles.
            for (int i = 0; i < toggles.childCount; i++)
            {
                GameObject go = toggles.GetChild(i).gameObject;
                // The cost type is written into the object name so onSelect can parse it back.
                go.name = costList[i].type.ToString();
                // All toggles but the last show a plain amount; the last is an item cost showing
                // bag count over required, green when enough (3 in bag, 5 needed shows a red "3"
                // then "/5").
                if(i<toggles.childCount-1)
                {
                    go.FindInChild<UILabel>("value").text = costList[i].num.ToString();
                }
                else 
                {
                    uint goodsId = costList[i].goodsId;
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    UISprite sprite = go.FindInChild<UISprite>("icon");
                    sprite.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    sprite.spriteName = goodsId.ToString();
                    int count = GoodsMode.Instance.getGoodsCountInBag(goodsId);
                    string countText = ColorUtils.GetColorText(count >= costList[i].num ? "[279800]":"[ff0000]",count.ToString()) + ColorUtils.GetColorText("[4e321e]","/" + costList[i].num);
                    go.FindInChild<UILabel>("value").text = countText;
                }
                // Assigned rather than added, so redrawing never stacks handlers.
                go.GetComponent<UIToggle>().onStateChange = onSelect;
                
            }
        }

        private void onSelect(bool state) 
        {
            if (state) 
            {
                selectType = byte.Parse(UIToggle.current.gameObject.name);
                PCustomDataType.PWardrobePourCost cost = listCostCur.Find((o) => { return o.type == selectType; });
                // min and max are hundredths of a percent: 150 and 500 show "1.5%~5%".
                labelRate.text = cost.min * 0.01f + "%~" + cost.max * 0.01f + "%";
                changeButtonLabel();
            }
        }

        private void changeButtonLabel() 
        {
            // Type 4 gets its own label to match the one-key branch in onClickInfuse.
            if (selectType == 4)
                this.infuseLabel.text = LanguageManager.GetWord("ClosetInfuseView_200");
            else
                this.infuseLabel.text =  LanguageManager.GetWord("ClosetInfuseView_300");
        }

        private void setFashionInfo()
        {
            data = ClosetMode.Instance.getMyWardrobe(fashionId);
            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
            ItemManager.Instance.InitItem(fashion.gameObject, fashionId, ItemType.Wardrobe);
            //base attr
            int attrType = (int)vo.att[0];
            uint baseAttr = ClosetMode.Instance.GetClosetBaseAttr(fashionId);
            labelAttr.text = ColorUtils.GetColorText("[8f602f]", VoUtils.GetRoleAttr(attrType) + ":") + ColorUtils.GetColorText("[4e321e]", baseAttr.ToString());
            labelName.text = vo.name;
            //star
            for (int i = 0; i < listStar.Count; i++)
            {
                // With strenLvl 3 and five stars, the first three stay lit and the last two turn
                // gray.
                listStar[i].IsGray = i < data.strenLvl ? false : true;
            }
        }

        /// <summary>
        /// With no resultRates (on open or UpdateInfo) every rate shows a red "0"; after an infuse
        /// result each row shows its own rate.
        /// </summary>
        private void setFashionProperty(List<ushort> resultRates = null)
        {
            labelFightPoint.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("ClosetInfuseView_100")) + ColorUtils.GetColorText("[4e321e]", ClosetMode.Instance.GetFightPoint(data).ToString());
            for (int i = 0; i < listProperty.Count; i++)
            {
                Property p = listProperty[i];
                if (i < data.enchantAttr.Count)
                {
                    p.Go.SetActive(true);
                    p.Name.text = ClosetMode.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    // pourList holds ten-thousandths: 2550 gives 0.255, and with val 200 the row
                    // shows "+51" (ceiling of 51.0) and "25.50%"; rows with no pour entry use 0.
                    float rate = i < data.pourList.Count ? data.pourList[i] / 10000f : 0f;
                    p.Value.text = ColorUtils.GetColorText("[1094e9]", "+" + (int)Math.Ceiling(data.enchantAttr[i].val * rate)) + ColorUtils.GetColorText("[279800]","（" +(rate * 100).ToString("f2") + "%）");
                    // resultRates is read by row index, so it needs an entry for each shown row;
                    // 150 shows as "1.50%".
                    string rateStr = (resultRates != null) ? ColorUtils.GetColorText("[279800]",(resultRates[i] * 0.01f).ToString("f2") + "%") : ColorUtils.GetColorText("[ff0000]","0");
                    p.Rate.text = rateStr;
                }
                else
                {
                    p.Go.SetActive(false);
                }
            }
        }

        private void onClickInfuse(GameObject go) 
        {
            // One-key infusing needs confirmation, and its callback sends InfuseOneKey instead of
            // Infuse.
            if (selectType == 4) 
            {
                string content = LanguageManager.GetWord("ClosetInfuseView_400");
                string extra = "ONE_KEY_INFUSE";
                ConfirmMgr.Instance.ShowCommonAlert2(content, extra, () =>
                {
                    ClosetControl.Instance.InfuseOneKey(fashionId);
                });
            }
            else 
            {
                onInfuse();
            }
        }

        private void onInfuse()
        {
            ClosetControl.Instance.Infuse(fashionId, selectType);
        }

        public void OpenView(uint fashionId)
        {
            // The id is set before base.OpenView so HandleAfterOpenView loads the right item.
            this.fashionId = fashionId;
            base.OpenView();
        }

        /// <summary>
        /// Left empty, so the view opens only through OpenView(uint).
        /// </summary>
        public override void OpenView() { }
    }

    /// <summary>
    /// Holds the widgets of one enchant row, built in Init and filled in setFashionProperty.
    /// </summary>
    class Property
    {
        public GameObject Go;
        public UILabel Name;
        public UILabel Value;
        public UILabel Rate;
    }
}
