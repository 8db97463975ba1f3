/*
 * Shows the start screen of a silk road run for one role. Open stores the roleId, and the base
 * opening then runs HandleAfterOpenView. That reads the role's PSilkRoads from SilkRoadMode and
 * fills five item slots and a description that depends on cooldown. While the view is open it
 * listens for SilkRoadMode UPDATE_INFO events and refreshes only when the event's roleId matches
 * its own. Confirming closes the view and asks SilkRoadControl to begin the run; the success reply
 * in SilkRoadControl then requests the player's info again.
 */
using com.game;
using com.game.consts;
using com.game.vo;
using Com.Game.Module.Waiting;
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
    class SilkRoadBeginView : BaseView<SilkRoadBeginView>
    {
        public override string url { get { return "UI/SilkRoad/SilkRoadBeginView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        private PSilkRoads vo = null;
        private Button btn;
        private ulong roleId;
        private UILabel labelDesc;
        private List<ItemContainer> listItems = new List<ItemContainer>();
        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = delegate (GameObject o) { CloseView(); };
            btn = FindInChild<Button>("btnOK");
            btn.onClick = delegate(GameObject o)
            {
                CloseView();
                Singleton<SilkRoadControl>.Instance.BeginLoad();
            };
            labelDesc = FindInChild<UILabel>("info1/Label");
            labelDesc.text = string.Empty;
            // Five fixed slots, children items/0 to items/4; setItem later fills slot i from
            // boxes[i] by the same index.
            for (int i = 0; i < 5; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/" + i));
                item.initContainer();
                listItems.Add(item);
            }
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(141);
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // param is unboxed as a ulong, matching the roleId that SilkRoadMode sends with
            // UPDATE_INFO; updates for other roles are ignored.
            if (sender == Singleton<SilkRoadMode>.Instance && code == SilkRoadMode.UPDATE_INFO && (ulong)param == roleId)
            {
                updateInfo((ulong)param);
            }
        }

        public override void Clear()
        {
            base.Clear();
            listItems.Clear();
            vo = null;
        }

        /// <summary>
        /// During cooldown the button is disabled and the cooldown text is shown; otherwise the
        /// button is enabled and the other text is shown. A call with no argument counts as
        /// cooldown.
        /// </summary>
        private void setCD(bool isCD = true)
        {
            labelDesc.text = isCD ? LanguageManager.GetWord("SilkRoadBeginView_100") : LanguageManager.GetWord("SilkRoadBeginView_200");
            btn.isEnabled = !isCD;
        }

        /// <summary>
        /// Returns without touching the UI when SilkRoadMode has no record for the role yet, so the
        /// previous state stays. A later UPDATE_INFO for the same role fills it in.
        /// </summary>
        private void updateInfo(ulong roleId)
        {
            vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            if (vo == null)
            {
                return;
            }
            // Only Status.Cd counts as cooldown; Can and Ing both enable the button.
            setCD(vo.status == (byte)SilkRoadMode.Status.Cd);
            setItem();
        }

        /// <summary>
        /// Slot i shows boxes[i] in list order, not by box.pos: the goods icon and the required
        /// count.
        /// </summary>
        private void setItem()
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                ItemContainer item = listItems[i];
                item.setGoods(box.goodsId);
                item.setItemCount(box.num);
                item.updateGoodsSprite();
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo(roleId);
        }

        /// <summary>
        /// roleId must be set before base.OpenView, because the opening leads to
        /// HandleAfterOpenView, which reads it.
        /// </summary>
        public void Open(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        /// <summary>
        /// Empty so the parameterless call does nothing; the view opens only through Open(roleId),
        /// which sets the role first.
        /// </summary>
        public override void OpenView()
        {
            //覆盖默认功能
        }
    }
}
