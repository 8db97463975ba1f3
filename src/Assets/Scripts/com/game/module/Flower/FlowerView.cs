/*
 * Runs the screen for sending flowers to another player. OpenView(roleId) refuses the player's own
 * id, records the target and requests its flower info. Once open, the screen shows that role's
 * name, flower count and head icon, recent global flower gifts, and three panels, one per flower
 * type, with charm values and bag counts. A panel's button opens a send prompt where the count is
 * set by buttons or a slider within the bag count. Sending uses bag flowers when any are held,
 * otherwise offers a paid send or, below VIP 4, a route to the VIP screen.
 */
using PCustomDataType;
using System;
using System.Collections.Generic;
using Com.Game.Module.Chat;
using Proto;
using com.game.Public.Message;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module;
using com.game.data;
using com.game.consts;
using com.game.vo;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.TopList;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.VIP;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerView: BaseView<FlowerView>
    {
        public override string url
        {
            get { return "UI/Flower/FlowerView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private UILabel txtName;
        private UILabel txtFlowerNum;
        
        private UISprite spHead;
        private Button btn_myFlower;
        private UIWidgetContainer btn_gotoRank;
        /// <summary>
        /// Four history slots, history/0 to history/3, filled from the global history list.
        /// </summary>
        private GameObject[] historyGos;

        private GameObject SendAlertGo;
        private string say = string.Empty;
        /// <summary>
        /// The chosen send count is kept between prompts and held within the bag count by the add
        /// and cut buttons and the slider.
        /// </summary>
        private int FloNum = 1;
        private UILabel txtNumSelect;
        private UISlider slider;
        
        private UIInput txtSay;

        /// <summary>
        /// The target role, set by OpenView(roleId) and used for the send request and the
        /// double-charm check.
        /// </summary>
        public ulong roleId;
        private uint flowerId;
        /// <summary>
        /// The flower type of the last pressed panel, parsed from that panel's object name.
        /// </summary>
        private byte sendFlowerType;
        /// <summary>
        /// True to send from the bag, false for the paid send chosen in the confirm alert.
        /// </summary>
        private bool useGoods;
        private int FloCountInBag;

        protected override void Init()
        {
            txtName = FindInChild<UILabel>("left/name");
            txtFlowerNum = FindInChild<UILabel>("left/num");
            btn_gotoRank = FindInChild<UIWidgetContainer>("left/rank");
            btn_myFlower = FindInChild<Button>("left/btn_my_flower");
            spHead = FindInChild<UISprite>("left/headicon");
            txtNumSelect = FindInChild<UILabel>("alert/flowerNum/label");

            // Slots start hidden and are shown only when history entries arrive.
            historyGos = new GameObject[4];
            for (var i = 0; i < historyGos.Length; i++)
            {
                historyGos[i] = FindChild("history/" + i);
                historyGos[i].SetActive(false);
            }

            btn_gotoRank.onClick = onRankClick;
            btn_myFlower.onClick = onMyFlowerClick;
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };

            SendAlertGo = FindChild("alert");
            SendAlertGo.SetActive(false);
            // Alert界面
            txtSay = NGUITools.FindInChild<UIInput>(SendAlertGo, "inp_msg");
            txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_close").onClick = delegate(GameObject go)
            {
                SendAlertGo.SetActive(false);
            };
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_send").onClick = onAlertSendClick;
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_add").onClick = addFlowerNum;
            NGUITools.FindInChild<Button>(SendAlertGo, "btn_cut").onClick = cutFlowerNum;

            slider = FindInChild<UISlider>("alert/slider");
            // Slider moves are turned into a send count by onSliderChange.
            slider.onChange.Add(new EventDelegate(onSliderChange));
        }

        public bool OpenView(ulong roleId)
        {
            // Sending to oneself is refused with an error and false is returned, so the caller can
            // tell the target was not set.
            if (MeVo.instance.Id == roleId)
            {
                MessageManager.ShowError(LanguageManager.GetWord("FlowerView_200"));
                return false;
            }

            this.roleId = roleId;
            // Target info is requested here; showRoleInfo reads FlowerMode.TargetFlowerInfo, and a
            // code 4 update redraws it.
            FlowerControl.Instance.request4(roleId);
            WaitingView.Instance.OpenView();
            return true;
        }
         
        protected override void HandleAfterOpenView()
        {
            // This screen and the log screen are not kept open together: opening this one closes
            // the log view, and the btn_my_flower button closes this one before opening the log.
            if(FlowerLogView.Instance.gameObject !=null)
              FlowerLogView.Instance.CloseView();
            FlowerControl.Instance.request8();
            showRoleInfo();
            showBottom();

            // 打开隐藏，团队副本界面，关闭界面显示
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false, 0);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(false);
        }

        protected override void HandleBeforeCloseView()
        {
            // 打开隐藏，团队副本界面，关闭界面显示
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 3);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(true);
        }

        public override void RegisterUpdateHandler()
        {
            FlowerMode.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            GoodsMode.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            FlowerMode.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            GoodsMode.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(System.Object sender, int code)
        {
            // Both modes feed the same handler, so the sender is checked first; the code values
            // alone could match between modes.
            if (sender == FlowerMode.Instance)
            {
                if (code == FlowerMode.Instance.UPDATE_CODE_8)
                {
                    showGlobalHistory();
                }
                else if (code == FlowerMode.Instance.UPDATE_CODE_1)
                {
                    showRoleInfo();
                }
                else if (code == FlowerMode.Instance.UPDATE_CODE_4)
                {
                    showRoleInfo();
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    showBottom();
                }
            }
        }

        private void onRankClick(GameObject go)
        {
            Singleton<TopListView>.Instance.OpenView(5, false);
        }

        private void onMyFlowerClick(GameObject go)
        {
            CloseView();
            FlowerLogView.Instance.OpenView();
        }

        /// <summary>
        /// Expects FlowerMode.TargetFlowerInfo to be set; its name, flower count and job fill the
        /// left panel.
        /// </summary>
        private void showRoleInfo()
        {
            FlowerRoleFlowerInfoMsg_52_4 msg = FlowerMode.Instance.TargetFlowerInfo;
            txtName.text = msg.name;
            txtFlowerNum.text = msg.flower.ToString();
            setHeadIcon(spHead, msg.job);
        }

        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(job);
        }

        private void showGlobalHistory()
        {
            List<PFlowerGlobal> globalHistory = FlowerMode.Instance.GlobalFlowerHistory.list;
            
            // Fills slots in order from the list; at the first slot with no entry, that slot is
            // hidden and the loop ends.
            for (var i = 0; i < historyGos.Length; i++)
            {
                if(i >= globalHistory.Count)
                {
                    historyGos[i].SetActive(false);
                    break;
                }
                historyGos[i].SetActive(true);
                UILabel name = NGUITools.FindInChild<UILabel>(historyGos[i], "name");
                UILabel targetName = NGUITools.FindInChild<UILabel>(historyGos[i], "target");
                UILabel desc = NGUITools.FindInChild<UILabel>(historyGos[i], "desc");
                UILabel time = NGUITools.FindInChild<UILabel>(historyGos[i], "time");
                UILabel num = NGUITools.FindInChild<UILabel>(historyGos[i], "num");
                UISprite headSp = NGUITools.FindInChild<UISprite>(historyGos[i], "headicon");
                // Names are wrapped in NGUI color tags, where [-] ends the color.
                name.text = string.Format("[FED600]{0}[-]", globalHistory[i].sender.name);
                targetName.text = string.Format("[FED600]{0}[-]", globalHistory[i].receiver.name);
                desc.text = LanguageManager.GetWord("FlowerView_300");
                SysItemVo vo = FlowerMode.Instance.getSysFlowerByType((FlowerType)globalHistory[i].type);
                // The item name gets the item's quality color, plus a count suffix such as " X3"
                // only when more than one flower was sent.
                num.text = ColorUtils.GetEquipColor(vo.color, vo.name + (globalHistory[i].num > 1 ? " X" + globalHistory[i].num.ToString() : string.Empty));
                time.text = string.Format("[279800]{0}[-]", TimeUtil.GetElapesdTimeDesc(globalHistory[i].presentTime));
                setHeadIcon(headSp, globalHistory[i].sender.job);
            }
        }

        private void showBottom()
        {
            uint itemid = 0;
            // Panels bottom/1 to bottom/3 correspond to FlowerType values 1 to 3 through the cast,
            // and btnClick later parses each panel's name back into the type.
            for (var i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("bottom/" + i);
                UILabel title = NGUITools.FindInChild<UILabel>(go, "txt/title");
                UILabel myflower = NGUITools.FindInChild<UILabel>(go, "txt/you_value");
                UILabel targetflower = NGUITools.FindInChild<UILabel>(go, "txt/target_value");
                UILabel num = NGUITools.FindInChild<UILabel>(go, "txt/left");
                Button okBtn = NGUITools.FindInChild<Button>(go, "btn_ok");

                //添加名字
                itemid = FlowerMode.FlowerDic[(FlowerType)(byte)i];
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemid);

                title.text = vo.name;
                // The sender's own gain is half the item's charm (isTarget false), while the
                // target's gain below is the full value.
                int round1 = FlowerMode.Instance.getFlowerCharmValue(itemid, false);
                myflower.text = LanguageManager.GetWord("FlowerView_400") + round1;
                // When KingWarMode reports double charm for the target, the sender's value is
                // repeated as a green bonus, so 4 shows as 4 followed by (+4).
                if (KingWarMode.Instance.isDoubleCharm(roleId))
                {
                    myflower.text += string.Format("[279800]{0}[-]", string.Format("（+{0}）", round1));
                }
                targetflower.text = LanguageManager.GetWord("FlowerView_500") + FlowerMode.Instance.getFlowerCharmValue(itemid).ToString();
                int goodsCount = GoodsMode.Instance.getGoodsCountInBag(itemid);
                // The bag count is green when at least one flower is held and red at zero.
                num.text = ColorConst.Color2Text( LanguageManager.GetWord("FlowerView_700") ) + string.Format(goodsCount > 0 ? "[279800]{0}[-]" : "[ff0000]{0}[-]", goodsCount); ;
                okBtn.onClick = btnClick;
            }
        }

        void btnClick(GameObject go)
        {
            // The button's parent is the panel named 1, 2 or 3, which gives the flower type.
            sendFlowerType = byte.Parse(go.transform.parent.name);
            flowerId = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];
            FloCountInBag = GoodsMode.Instance.getGoodsCountInBag(flowerId);
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);

            say = string.Empty;
            NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(
                LanguageManager.GetWord("FlowerView_800"),
                vo.name,
                FlowerMode.Instance.TargetFlowerInfo.name
                );
            SendAlertGo.SetActive(true);
            // Sets the count when the prompt opens: zero with an empty bag; otherwise a count of 1
            // is kept and any other previous count becomes the full bag count. For example, a bag
            // of 5 with a previous count of 3 opens at 5/5.
            if (FloCountInBag >= 1 && FloNum != 1)
            {
                FloNum = FloCountInBag;
            }
            else if (FloCountInBag <= 0)
            {
                FloNum = 0;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            // An empty bag disables the slider's collider so it cannot be dragged; otherwise the
            // slider is placed at 1/bag, for example 0.2 for a bag of 5.
            if (FloCountInBag == 0)
            {
                slider.value = 0f;
                slider.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                slider.value = 1f / FloCountInBag;
                slider.GetComponent<BoxCollider>().enabled = true;
            }
        }

        void sendFlower()
        {
            // Sends the target, the payment source, the type, the count and the message in one
            // request.
            FlowerControl.Instance.request3(roleId, useGoods, sendFlowerType, (uint)FloNum, say);
        }

        void goToVip()
        {
            VIPView.Instance.OpenView(0);
            CloseView();
        }

        /**判断能否发送*/
        private void onAlertSendClick(GameObject go)
        {
            // The bag is checked again at send time instead of reusing the count read when the
            // prompt opened.
            var txcount = GoodsMode.Instance.getGoodsCountInBag(flowerId);
            bool isCanSend = txcount > 0;
            if (!isCanSend)
            {
                uint buyPrice = FlowerMode.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                string tempStr = string.Empty;
                // Below VIP level 4 the prompt only offers to open the VIP screen; the 4u fills
                // the required level into the text.
                if (MeVo.instance.vip < 4)
                {
                    tempStr = string.Format(LanguageManager.GetWord("FlowerView_900"), buyPrice, 4u);
                    ConfirmMgr.Instance.ShowSelectOneAlert(tempStr, "SELECT_ONE", delegate
                    {
                        goToVip();
                    }, LanguageManager.GetWord("FlowerView_1000"), null,
                    string.Empty);
                }
                else
                {
                    tempStr = string.Format(LanguageManager.GetWord("FlowerView_1100"), buyPrice);
                    ConfirmMgr.Instance.ShowSelectOneAlert2(tempStr, "Flower_send_by_diam", delegate
                        {
                            // A paid send always sends exactly one flower, whatever count was
                            // chosen.
                            useGoods = false;
                            FloNum = 1;
                            onSendFlower();
                        }, string.Empty, null,
                        string.Empty);
                }
            }
            else
            {
                useGoods = true;
                onSendFlower();
            }
        }

        private void onSendFlower()
        {

            say = txtSay.label.text;
            // The input's placeholder text is never sent as a message.
            if (say == txtSay.defaultText)
            {
                say = string.Empty;
            }
            // Line breaks are removed before the text goes through ChatView's content filter.
            say = say.Replace("\n", string.Empty);
            say = ChatView.Instance.FilterContent(say);
            sendFlower();

            SendAlertGo.SetActive(false);
        }
        
        private void addFlowerNum(GameObject go)
        {
            FloNum++;
            // Caps the count at the bag size; with an empty bag this sets it to 0.
            if (FloNum >= FloCountInBag)
            {
                FloNum = FloCountInBag;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            if (FloCountInBag != 0)
            {
                // The slider follows the count, so 3 of 5 gives 0.6.
                slider.value =  (float)FloNum / (float)FloCountInBag;
            }
        }

        private void cutFlowerNum(GameObject go)
        {
            FloNum--;
            // The lower bound is 1 while any flowers are held and 0 when the bag is empty.
            if (FloNum < 1)
            {
                FloNum = 1;
            }
            if (FloCountInBag <= 0)
            {
                FloNum = 0;
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
            if (FloCountInBag != 0)
            {
                slider.value = (float)FloNum / (float)FloCountInBag;
            }
        }

        private void onSliderChange()
        {
            if (FloCountInBag == 0)
            {
                return;
            }
            // Positions below one flower snap back to 1; others are truncated, so 0.59 with a bag
            // of 5 gives 2.95 and a count of 2.
            if (slider.value < 1f / FloCountInBag)
            {
                FloNum = 1;
                slider.value = 1f / FloCountInBag;
            }
            else
            {
                FloNum = (int)(slider.value * FloCountInBag);
            }
            txtNumSelect.text = FloNum + "/" + FloCountInBag;
        }

    }
}
