/*
 * Main silk road screen for one role's run: eight box slots, the selected box's goods and reward,
 * the total start reward, a help counter, and load, help and go buttons. Open stores roleId before
 * the base opening. HandleAfterOpenView and all later updates go through updateInfo, which reads
 * the cached PSilkRoads and redraws slots, help counter and total reward. The view refreshes on
 * UPDATE_INFO for its role and on goods changes, since bag counts drive the slot markers. Actions
 * go out through SilkRoadControl, and the replies call GetInfoAgagin, which leads back to
 * updateInfo.
 */
using com.game;
using com.game.consts;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadView : BaseView<SilkRoadView>
    {
        public override string url { get { return "UI/SilkRoad/SilkRoadView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        #region 变量
        /// <summary>
        /// Most boxes that can be marked as helped; setHelpTimes shows the count against it and
        /// disables help at this limit.
        /// </summary>
        private const byte HELP_TIMES_TOTAL = 2;
        private UILabel labelHelpTimes;
        private ItemContainer item,itemReward,itemRewardAll;
        private Button btnHelp, btnLoad, btnGo;
        private List<SilkRoadItem> listItems = new List<SilkRoadItem>();
        private ulong roleId;
        private PSilkRoads vo;
        /// <summary>
        /// The highlighted slot; setItem selects the first slot when this is null.
        /// </summary>
        private SilkRoadItem boxSelect;
        /// <summary>
        /// Time of the help button press, used to tell a short press from a hold.
        /// </summary>
        private float pressTime;
        #endregion

        protected override void Init()
        {
            labelHelpTimes = FindInChild<UILabel>("helpTimes");
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item"));
            item.initContainer();
            itemReward = NGUITools.AddMissingComponent<ItemContainer>(FindChild("itemReward"));
            itemReward.initContainer();
            itemRewardAll = NGUITools.AddMissingComponent<ItemContainer>(FindChild("itemRewardAll"));
            itemRewardAll.initContainer();

            FindInChild<Button>("btnClose").onClick = delegate (GameObject o) { CloseView(); };

            btnHelp = FindInChild<Button>("btnHelp");
            btnHelp.onPress = onHelp;
            btnLoad = FindInChild<Button>("btnLoad");
            btnLoad.onClick = onLoad;
            btnGo = FindInChild<Button>("btnGo");
            btnGo.onClick = onGo;
            // Slots items/0 to items/7 are added in order, so listItems[k] is the slot for box
            // position k+1 (see setItem).
            for (int i = 0; i < 8; i++)
            {
                GameObject go = FindChild("items/" + i);
                SilkRoadItem item = new SilkRoadItem(go);
                go.GetComponent<UIWidgetContainer>().onClick = onItem;
                listItems.Add(item);
            }
            //帮助按钮
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(141);
            };
        }

        /// <summary>
        /// Pressing starts a one-second timer for openHelpView. Releasing cancels that timer. If
        /// under a second has passed and a box is selected, it asks for help on that box with
        /// roleId 0 instead of a chosen friend. Holding for a second or longer opens the friend
        /// picker instead.
        /// </summary>
        private void onHelp(GameObject go ,bool state)
        {
            if (vo == null)
            {
                return;
            }
            if (state)
            {
                pressTime = Time.time;
                vp_Timer.In(1, openHelpView);
            }
            else
            {
                vp_Timer.CancelAll("openHelpView");
                float pressTimes = Time.time - pressTime;
                if (pressTimes < 1&&boxSelect!=null)
                {
                    Singleton<SilkRoadControl>.Instance.ForHelp(0,boxSelect.vo.pos);
                }
            }
            
        }

        private void openHelpView()
        {
            Singleton<SilkRoadHelpView>.Instance.Open(vo);
        }

        public override void Clear()
        {
            base.Clear();
            listItems.Clear();
            vo = null;
            if (boxSelect != null)
            {
                // Restores the slot's normal sprite and scale before the reference is dropped.
                boxSelect.Select(false);
            }
            boxSelect = null;
        }

        /// <summary>
        /// Finds the slot whose box position matches the clicked object's name, which
        /// SilkRoadItem.SetInfo sets. It highlights that slot and shows its required goods and
        /// reward. Load is enabled only while that box is unfilled.
        /// </summary>
        private void onItem(GameObject go)
        {
            if (boxSelect != null)
            {
                boxSelect.Select(false);
            }

            byte pos = byte.Parse(go.name);
           
            for (int i = 0; i < listItems.Count; i++)
            {
                PSilkRoadsBox vo = listItems[i].vo;
                if (pos == vo.pos)
                {
                    boxSelect = listItems[i];
                    boxSelect.Select(true);
                    break;
                }
            }
            item.setGoods(boxSelect.vo.goodsId);
            item.setItemCount(boxSelect.vo.num);
            item.updateGoodsSprite();

            itemReward.setGoods(boxSelect.vo.reward.key);
            itemReward.setItemCount(boxSelect.vo.reward.val);
            itemReward.updateGoodsSprite();

            btnLoad.isEnabled = boxSelect.vo.nowNum < boxSelect.vo.num;
        }

        private void onLoad(GameObject go)
        {
            if (vo==null || boxSelect == null)
            {
                return;
            }
            // If the bag holds less than the required count, the goods guide opens and nothing is
            // sent.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(boxSelect.vo.goodsId);
            if (count < boxSelect.vo.num)
            {
                Singleton<Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(boxSelect.vo.goodsId);//提升装载不足引导到商城
                return;
            }
            // The full requirement num is sent as the load amount.
            Singleton<SilkRoadControl>.Instance.Load(vo.roleId, boxSelect.vo.pos, boxSelect.vo.num);
        }

        private void onGo(GameObject go)
        {
            Singleton<SilkRoadControl>.Instance.Go();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<SilkRoadMode>.Instance && code == SilkRoadMode.UPDATE_INFO && (ulong)param == roleId)
            {
                updateInfo((ulong)param);
            }
        }

        /// <summary>
        /// Any goods update redraws, because slot counts and markers come from the bag contents.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateInfo(roleId);
            }
        }

        private void updateInfo(ulong roleId)
        {
            // A missing record leaves the screen as it was.
            vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            if (vo == null)
            {
                return;
            }

            setItem();
            setHelpTimes();
            setRewardAll();
        }

        private void setRewardAll()
        {
            // Only the first start reward entry is shown.
            itemRewardAll.setGoods(vo.startReward[0].key);
            itemRewardAll.setItemCount(vo.startReward[0].val);
            itemRewardAll.updateGoodsSprite();
        }

        /// <summary>
        /// Counts helped boxes and unfilled boxes. Help stays enabled only while fewer than 2 boxes
        /// are helped, at most 3 are unfilled and the view shows the player's own run. Example: 1
        /// helped and 3 unfilled on the player's own run shows 1/2 with help enabled; a fourth
        /// unfilled box disables it.
        /// </summary>
        private void setHelpTimes()
        {
            byte isHelpTimes = 0;
            byte undone = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.isHelp == (byte)SilkRoadMode.IsHelp.Yes)
                {
                    isHelpTimes++;
                }
                if (box.nowNum < box.num)
                {
                    undone++;
                }
            }
            labelHelpTimes.text = isHelpTimes + "/" + HELP_TIMES_TOTAL;
            btnHelp.isEnabled = isHelpTimes < HELP_TIMES_TOTAL && undone <= 3 && roleId == MeVo.instance.Id;
        }

        private void setItem()
        {
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                // The slot index is pos - 1, so positions run from 1 to 8.
                listItems[vo.boxes[i].pos - 1].SetInfo(vo.boxes[i]);
            }
            // The first draw selects slot 0; later refreshes keep the current selection.
            if (boxSelect == null)
            {
                onItem(listItems[0].Go);
            }

            // Go ends up enabled only when every box is filled and the run is the player's own.
            btnGo.isEnabled = true;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.nowNum < box.num)
                {
                    btnGo.isEnabled = false;
                    break;
                }
            }
            //出发也进行他人打开判断
            if (roleId != MeVo.instance.Id)
            {
                btnGo.isEnabled = false;
            }
        }

        /// <summary>
        /// Called from SilkRoadControl after successful pack and help replies.
        /// </summary>
        internal void GetInfoAgagin()
        {
            Singleton<SilkRoadControl>.Instance.GetInfo(roleId);
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo(roleId);
        }

        public void Open(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        /// <summary>
        /// Empty so that only Open(roleId), which sets the role first, can open the view.
        /// </summary>
        public override void OpenView()
        {
            //覆盖默认功能
        }
    }
}
