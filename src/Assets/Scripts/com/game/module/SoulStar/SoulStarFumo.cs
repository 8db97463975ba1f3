/*
 * Shows refining details for one soul-star item passed to updateView and sends refine and lock
 * requests through SoulStarControl. onSelect fills the name, stars, attribute lines and material
 * panel from item config and refine tables, and sets isfull, isEnough and materialId, which gate
 * every refine path. A manual refine sends one request. Automatic refining is a loop in
 * UpdateAutoRefine, which, when called repeatedly, sends at most one request per 0.2 s of frame
 * time and only while b_IsSend shows none in flight. Replies arrive through the SoulStarMode
 * dataUpdatedWithParam event, whose codes clear b_IsSend, stop the loop or refresh the item. A
 * popup of six toggles picks the 1-based replace color sent with automatic requests.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.module.SoulStar;
using Com.Game.Module.Arena;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.Mall;
using Com.Game.Module.Manager;
using com.game.module.Task;
using Com.Game;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarFumo : SimpleView,ISoulStarSubView
    {
        private UILabel soulName, curBaseAttr, nextBaseAttr, attachAttr, stoneNum, money, rate;
        private List<UISprite> stars;
        private UISprite icon, lockIcon;
        private UILabel lockLabel;
        private UIToggle autoBuy,  autoReplace;
        private Button btn, btn_lock,btn_Auto;

        /// <summary>
        /// The displayed item. It is null after updateView(null), and the handlers that read it
        /// then return early.
        /// </summary>
        private PGoods goods;

        /// <summary>
        /// Assigned only in onSelect's isfull branch, from the bag count compared with the required
        /// count. The refine paths use it to choose between auto-buy, an error and sending.
        /// </summary>
        private bool isEnough;

        private uint materialId;

        private UIGrid starGrid;
        private GameObject bottom;
        private GameObject infoPanel;

        /// <summary>
        /// True when the refine entry for the item's star value and smelt level has zero gold. Only
        /// then is the material panel shown and a manual or automatic refine allowed.
        /// </summary>
        private bool isfull;
        /// <summary>
        /// 1-based, matching the toggle names "1" to "6". colores[replaceColor - 1] gives its
        /// label, so the default 3 shows the third entry.
        /// </summary>
        private byte replaceColor = 3;
        private string[] colores = new string[] { LanguageManager.GetWord("SoulStarFumo_100"), LanguageManager.GetWord("SoulStarFumo_200"), LanguageManager.GetWord("SoulStarFumo_300"), LanguageManager.GetWord("SoulStarFumo_400"), LanguageManager.GetWord("SoulStarFumo_500"), LanguageManager.GetWord("SoulStarFumo_600") };

        private UILabel lbl_replaceColorName;
        private GameObject colorView;
        private GameObject xz;
        private Button btn_colorSelect;
        private Button btn_colorClose;
        private UIGrid colorGrid;
        private UIToggle[] colorToges = new UIToggle[6];
        private bool openOrCloseColorView = false;

        /// <summary>
        /// Bag count and required count of the refine material, set together with isEnough.
        /// </summary>
        public int count;
        public uint need;

        protected override void Init()
        {
            infoPanel = FindChild("infoPanel");
            bottom = FindChild("infoPanel/bottom");
            soulName = FindInChild<UILabel>("infoPanel/soulName");
            stoneNum = FindInChild<UILabel>("infoPanel/bottom/stoneNum");
            rate = FindInChild<UILabel>("infoPanel/bottom/rate");
            money = FindInChild<UILabel>("infoPanel/bottom/money");
            starGrid = FindInChild<UIGrid>("infoPanel/grid");
            stars = new List<UISprite>();
            // Looks up exactly eight sprites, star1 to star8. onSelect indexes all eight, so each
            // must exist in the prefab.
            for (int i = 1; i <= 8; i++)
            {
                stars.Add(FindInChild<UISprite>("infoPanel/grid/star" + i));
            }
            curBaseAttr = FindInChild<UILabel>("infoPanel/curBaseAttr");
            nextBaseAttr = FindInChild<UILabel>("infoPanel/nextBaseAttr");
            attachAttr = FindInChild<UILabel>("infoPanel/attachAttr");
            icon = FindInChild<UISprite>("infoPanel/bottom/icon1");
            autoBuy = FindInChild<UIToggle>("infoPanel/bottom/autoBuy");
            autoReplace = FindInChild<UIToggle>("infoPanel/bottom/autoReplace");
            NGUITools.FindInChild<UILabel>(autoReplace.gameObject, "hh").text = LanguageManager.GetWord("SoulStarFumo_700");
            btn = FindInChild<Button>("btn_fumo");
            btn.onClick = onClickRefine;
            btn_Auto = FindInChild<Button>("btn_autofumo");
            btn_Auto.onClick = OnClickAutoRefine;
            btn_lock = FindInChild<Button>("infoPanel/btn_lock");
            btn_lock.onClick = onLockClick;
            lockIcon = FindInChild<UISprite>("infoPanel/btn_lock/lock");
            lockLabel = FindInChild<UILabel>("infoPanel/btn_lock/label");
            FindInChild<Button>("rules").onClick = OpenDescView;

            colorView = FindChild("infoPanel/colorView");
            btn_colorSelect = FindInChild<Button>("infoPanel/bottom/btn_colorSelect");
            // Opening the popup also checks the current color's toggle, so the popup shows the
            // saved choice.
            btn_colorSelect.onClick = (go) => {
                openOrCloseColorView = !openOrCloseColorView;
                updateColorState(replaceColor);
                colorView.SetActive(openOrCloseColorView);
            };
            lbl_replaceColorName = FindInChild<UILabel>("infoPanel/bottom/colorName");
            lbl_replaceColorName.text = colores[replaceColor-1];

            // xz is a hidden template. Each color row is a clone named with its 1-based index,
            // which selectColor parses back into a color.
            xz = FindChild("infoPanel/colorView/Grid/xz0");
            xz.SetActive(false);
            colorGrid = FindInChild<UIGrid>("infoPanel/colorView/Grid");
            for (int i = 0; i < colores.Length; i++) {
                GameObject go = NGUITools.AddChild(colorGrid.gameObject, xz);
                go.SetActive(true);
                go.name = (i+1).ToString();
                NGUITools.FindInChild<UILabel>(go, "hh").text = colores[i];
                colorToges[i] =  go.GetComponent<UIToggle>();
                colorToges[i].onStateChange += selectColor;
            }

            colorGrid.Reposition();
            FindInChild<Button>("infoPanel/colorView/btn_close").onClick += closeColorView;
            FindInChild<UIWidgetContainer>("infoPanel/colorView/bg").onClick += closeColorView;
            colorView.SetActive(false);
        }

        private void closeColorView(GameObject go) {
            openOrCloseColorView = false;
            colorView.SetActive(false);
        }

        private void selectColor(bool state) {
            if (state) {
                // UIToggle.current is the toggle firing the event, and its name, set to i+1 in
                // Init, becomes the color. For example, the third row, named "3", sets
                // replaceColor to 3.
                replaceColor = byte.Parse(UIToggle.current.name);
                lbl_replaceColorName.text = colores[replaceColor - 1];
            }            
        }

        private void updateColorState(byte color) {
            // color must be from 1 to 6, or this indexes past the toggle array.
            colorToges[color-1].value = true;
        }

        private void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 275, null);
        }

        protected override void OnRegiest()
        {
            // This subscription is undone in OnRemove. The two must stay paired so a removed view
            // stops receiving replies.
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        protected override void OnRemove()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        bool b_IsAuto;
        bool b_IsSend;
        float f_AutoTime;
        public override void Show()
        {
            // Clearing the flags means reopening the view never resumes an automatic refine left
            // running earlier.
            b_IsAuto = false;
            b_showAdd = false;
            base.Show();

        }

        private bool b_showAdd;
        private float f_ShowAddTime;
        private int showAddIndex = -1;
        private int showAddNum = 0;
        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            // With no item selected, every reply is ignored.
            if (goods == null)
            {
                return;
            }

            switch(code){
                // Code 5 carries an updated PGoods. Only the displayed item is replaced, and its
                // lock icon and label are redrawn.
                case 5:
                    PGoods _goods = (PGoods)data;
                    if (_goods.id == goods.id)
                    {
                        setGoods(_goods);
                        if (goods.starSoul[0].isLocked)
                        {
                            lockIcon.spriteName = "suo2";
                            lockIcon.SetDimensions(38, 45);
                            lockLabel.text = LanguageManager.GetWord("SoulStarFumo_800");
                        }
                        else
                        {
                            lockIcon.spriteName = "suo3";
                            lockIcon.SetDimensions(51, 45);
                            lockLabel.text = LanguageManager.GetWord("SoulStarFumo_900");
                        }
                    }
                    break;

                // Code 3 only clears the in-flight flag, so the loop may send again on its next
                // tick.
                case 3:

                    b_IsSend = false;
                    break;

                // Code 7 clears the in-flight flag and stops the loop.
                case 7:

                    ushort ercode = (ushort)data;
                    b_IsSend = false;
                    b_IsAuto = false;
                    break;
                // Code 8 clears the in-flight flag and queues an attribute refresh for the next
                // UpdateAutoRefine. It keeps the loop running only when autoReplace is on. data is
                // read as a 1-based index, so 2 gives showAddIndex 1.
                case 8:
                    b_showAdd = true;
                    showAddIndex = (int)data - 1;
                    showAddNum = 1;
                    f_ShowAddTime = 0f;
                    b_IsSend = false;
                    if (!autoReplace.value) {
                        b_IsAuto = false;
                    }
                    break;
             }
        }

        private void onLockClick(GameObject go)
        {
            if (goods == null)
            {
                return;
            }
            // Requests the opposite of the first star-soul entry's current lock state.
            bool isLocked = !goods.starSoul[0].isLocked;
            Singleton<SoulStarControl>.Instance.requestLock(goods.id, isLocked);
        }



        public void OnClickAutoRefine(GameObject o)
        {
            // Starting the loop requires isfull, but stopping it is always allowed.
            if(!isfull&&!b_IsAuto)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1000"));
                return;
            }
            b_IsAuto= !b_IsAuto;
        }
        public void UpdateAutoRefine()
        {
            // Counts down with Time.deltaTime, so the timers advance only when this is called
            // every frame.
            f_ShowAddTime-=Time.deltaTime;
            if (b_showAdd)
            {
                // b_showAdd is consumed here: the attached-attribute text is rebuilt once and the
                // flag is cleared.
                attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1, 0);
                b_showAdd = false;
               
            }
            if (b_IsAuto)
            {
                // Throttle: after a tick fires, the next check comes at least 0.2 s of frame time
                // later.
                f_AutoTime-=Time.deltaTime;
                if(f_AutoTime>0)
                    return;
                f_AutoTime = 0.2f;
                if (!b_IsSend)
                {
                    Debug.Log("Send");
                    // b_IsAuto is cleared before the checks, so any early return leaves the loop
                    // stopped. It is set true again only when a request is actually sent.
                    b_IsAuto = false;
                    b_IsSend = false;
                    if (!isfull)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1100"));
                        b_IsAuto = false;
                        return;
                    }
                    if (goods == null)
                    {
                        return;
                    }
                    // Automatic requests pass replaceColor only when autoReplace is checked, and 0
                    // otherwise.
                    bool isAuto = autoBuy.value;
                    byte color = 0;
                    if (autoReplace.value)
                    {
                        color = replaceColor;
                    }
                      if (isAuto && !isEnough)
                        {
                          // While the buy view is open the loop stays stopped. Its callback
                          // restarts the loop, marks a request in flight and sends it.
                          Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_fumo" + materialId, true, () =>
                          {
                              b_IsAuto = true;
                              b_IsSend = true;
                              Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, color);
                          });                   
                      }
                      else{
                           if (!isEnough)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1200"));
                            b_IsAuto = false;
                            return;
                        }
                        b_IsAuto = true;
                        b_IsSend = true;
                        Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto, color);
                      }
                   
                }
            }
            else
            {
                // Outside auto mode the in-flight flag is cleared, so a later start is not blocked
                // by a stale send.
                b_IsSend = false;
            }
            // Button state is refreshed on every call, after the flags above have changed.
            UpdateAutoRefineState();

        }
        public void UpdateAutoRefineState()
        {
            // While auto mode runs, the manual refine button is hidden and the auto button's label
            // is switched.
            if (b_IsAuto)
            {
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarFumo_1300");
                btn.SetActive(false);
            }
            else
            {
                btn.SetActive(true);
                btn_Auto.label.text = LanguageManager.GetWord("SoulStarFumo_1400");
            }
        }
        private void onClickRefine(GameObject go)
        {
            if (!isfull)
            {
                MessageManager.ShowError(LanguageManager.GetWord("SoulStarFumo_1500"));
                return;
            }

            if (goods == null)
            {
                return;
            }

            bool isAuto = autoBuy.value;

            // With auto-buy on and too little material, the request waits for the buy view's
            // callback. Otherwise it goes out at once. Manual requests pass no color.
            if (isAuto && !isEnough)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(materialId, "soul_star_fumo" + materialId, true, () =>
                {
                    // The waiting view is opened on btn before the request is sent, in both
                    // branches.
                    Singleton<WaitingView>.Instance.DelayOpenView(btn);
                    Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto);
                });
            }
            else
            {
                Singleton<WaitingView>.Instance.DelayOpenView(btn);
                Singleton<SoulStarControl>.Instance.requestFumo(goods.id, isAuto);
            }
        }

        public void updateView(object data = null)
        {
            // null clears goods and hides the panel, so the event and click handlers return early.
            if (data == null)
            {
                goods = null;
                infoPanel.SetActive(false);
            }
            else
            {
                this.onSelect((PGoods)data);
            }
        }

        private void setGoods(PGoods goods)
        {
            this.goods = goods;
            if (this.goods != null)
            {
                // The lock button is hidden for items that IsEquiped reports as equipped.
                btn_lock.SetActive(!Singleton<SoulStarMode>.Instance.IsEquiped(goods));
            }
        }

        public void onSelect(PGoods goods)
        {
            infoPanel.SetActive(true);
            setGoods(goods);
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            int myFumoLvl = goods.starSoul[0].smeltLvl;

            // vo.value is parsed as the star count and must be numeric. For example, "5" shows
            // star sprites 0 to 4 and hides 5 to 7.
            uint level = uint.Parse(vo.value);

            soulName.text = Singleton<SoulStarMode>.Instance.GetSoulName(goods);

            for (int i = 0; i < 8; i++)
            {
                NGUITools.SetActive(stars[i], (i < level));
            }
            starGrid.Reposition();

            int[] attr = StringUtils.GetArrayStringToInt(vo.attr);
            // attr[0] is the attribute id and attr[1] its base value. The shown bonus is base ×
            // smelt level × carve rate, rounded: base 10, level 3 and rate 1.5 give +45.
            curBaseAttr.text = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(attr[0]), Mathf.RoundToInt(attr[1] * myFumoLvl * Singleton<SoulStarMode>.Instance.getCarveRate(goods.starSoul[0].carveColor)));
            int _nextBaseAttr = 0;

            SysStarSoulRefineVo newLvlVo = Singleton<SoulStarMode>.Instance.getRefineVo(int.Parse(vo.value), myFumoLvl);

            isfull = newLvlVo.gold == 0;


            // Looked up by star count, not smelt level. goods_re[0] is the material id and
            // goods_re[1] the quantity needed.
            SysStarSoulChangeVo updateVo = BaseDataMgr.instance.GetDataById<SysStarSoulChangeVo>(level);
            nextBaseAttr.text = LanguageManager.GetWord("SoulStarRefine_100");

            if (isfull)
            {
                _nextBaseAttr = attr[1] + attr[1] * myFumoLvl;
                SysItemVo colorStoneVo = BaseDataMgr.instance.GetDataById<SysItemVo>(updateVo.goods_re[0]);
                string temIcon = colorStoneVo.icon.ToString();
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(temIcon);
                icon.spriteName = temIcon;

                materialId = updateVo.goods_re[0];
                count = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId);
                need = (uint)updateVo.goods_re[1];
                // The stone count is drawn green when there is enough and red otherwise, for
                // example 3/5 in red.
                isEnough = count >= need;
                if (isEnough)
                {
                    stoneNum.text = string.Format("[279800]{0}[-][4e321e]/{1}[-]",count , need);
                }
                else
                {
                    stoneNum.text = string.Format("[ff0000]{0}[-][4e321e]/{1}[-]",count , need);
                }
                money.text = updateVo.gold.ToString();
                // proAdd / 100f is shown with a percent sign after the base rate, so 250 appends
                // "+2.5%". Nothing is appended when it is zero.
                float pro = goods.starSoul[0].proAdd / 100f;
                string s1 = string.Format("[ba926e]{0}[-]", string.Format(LanguageManager.GetWord("SoulStarRefine_200"), updateVo.pro / 100));
                if (pro != 0)
                {
                    string s2 = string.Format("[279800]{0}[-]", "+"+pro+"%");
                    rate.text = s1 + s2;
                }
                else
                    rate.text = s1;
                bottom.SetActive(true);


                
            }
            else
            {
                bottom.SetActive(false);
            }
            // Rebuilt on every select. The refresh in UpdateAutoRefine passes an extra trailing 0
            // to the same call.
            attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(goods, "[ffffff]", "[7c7c7c]", -1);
            // The lock icon, its size and the label follow the first star-soul entry's locked
            // flag.
            if (goods.starSoul[0].isLocked)
            {
                lockLabel.text = LanguageManager.GetWord("SoulStarFumo_1600");
                lockIcon.spriteName = "suo2";
                lockIcon.SetDimensions(38, 45);
            }
            else
            {
                lockLabel.text = LanguageManager.GetWord("SoulStarFumo_1700");
                lockIcon.spriteName = "suo3";
                lockIcon.SetDimensions(51, 45);
            }
        }
    }
}
