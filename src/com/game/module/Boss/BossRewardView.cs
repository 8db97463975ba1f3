/*
 * Shows the result panel after a world boss fight. OpenView stores the reward message, and
 * HandleAfterOpenView then fills in the reward item, the damage total and the remaining attempts
 * from that message and from BossMode. Clicking the mask leaves the fight and closes the panel,
 * and a MapMode update with code 40000 also closes it.
 */
using UnityEngine;
using Proto;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using com.game.module.test;
using com.game.vo;
using com.game.manager;

namespace Com.Game.Module.Boss
{
    public class BossRewardView : BaseView<BossRewardView>
    {
        /// <summary>
        /// Set only by OpenView(msg). HandleAfterOpenView reads it, so opening through the base
        /// OpenView leaves whatever message was stored last, or null.
        /// </summary>
        private WorldBossRewardMsg_22_5 rewardMsg;

        private UILabel labDamage;
        private UILabel labTime;
        private UILabel labItemName;

        private ItemContainer item;

        public override string url
        {
            get
            {
                return "UI/Boss/WorldBossRewardView.assetbundle";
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
            // A living player requests to quit the copy, while at zero or lower HP the
            // revive-and-return-to-city path is taken instead. In both cases the panel closes
            // afterwards.
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject obj)
            {
                if (MeVo.instance.CurHp > 0)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
                else
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
                CloseView();
            };

            this.item = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("window/body/Award/item")).initContainer();
            this.labItemName = this.FindInChild<UILabel>("window/body/Award/itemName");
            this.labDamage = this.FindInChild<UILabel>("window/body/Damage/Value");
            this.labTime = this.FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // One goods key drives both the icon and the name, while the count shown is the
            // message's expReward.
            uint key = 900003;
            this.item.setGoods(key, 0u, true);
            this.item.setItemCount(this.rewardMsg.expReward, true, false);
            this.item.updateGoodsSprite();
            this.labItemName.text = BaseDataMgr.instance.getGoodsVo(key).name;
            this.labDamage.text = this.rewardMsg.myTotalDamge.ToString();
            this.labTime.text = Singleton<BossMode>.Instance.RestTimes.ToString();
        }

        public void OpenView(WorldBossRewardMsg_22_5 msg)
        {
            this.rewardMsg = msg;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // The MapMode subscription is added here and removed in CancelUpdateHandler, so
            // DataUpdated reacts only while the handlers are registered.
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (code == 40000)
            {
                CloseView();
            }
        }
    }
}
