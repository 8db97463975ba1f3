/*
 * Shows the per-round reward popup of the summon boss fight: OpenView(msg) stores the reward
 * message and opens the view, and HandleAfterOpenView then turns on one Award slot per reward
 * entry, fills each with item icon, count and name, and prints the player's damage. Clicking the
 * mask closes it, and Destroy drops the cached labels.
 */
using System;
using com.game.consts;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.data;
using Proto;
using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossRewardView : BaseView<SummonBossRewardView>
    {
        public override string url
        {
            get { return "UI/SummonBoss/SummonBossRewardView.assetbundle"; }
        }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override bool isDestroy { get { return true; } }

        private SummonBossRoundRewardMsg_47_3 rewardMsg = null;
        private UILabel labDamage = null;
        private UILabel labItemName = null;

        public override void Destroy()
        {
            base.Destroy();
            labItemName = null;
            labDamage = null;
        }

        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = (go) => { CloseView(); };
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // Slots are addressed by index as Award0, Award1 and so on, so the prefab needs at
            // least as many slots as reward entries.
            if (rewardMsg.reward.Count > 0)
            {
                for (int i = 0; i < rewardMsg.reward.Count; i++)
                {
                    FindChild("window/body/Award" + i).SetActive(true);
                    // With one or two rewards each shown slot moves 65 units right; for two
                    // rewards both Award0 and Award1 shift by 65.
                    if (rewardMsg.reward.Count <= 2)
                    {
                        Vector3 vect = FindChild("window/body/Award" + i).transform.localPosition;
                        vect.x = vect.x + 65;
                        FindChild("window/body/Award" + i).transform.localPosition = vect;
                    }    
                    // AddMissingComponent reuses an ItemContainer already on the slot instead of
                    // adding a second one.
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award" + i + "/item")).initContainer();
                    ItemManager.Instance.InitItem(item, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    item.setGoods(rewardMsg.reward[i].key, 0, true);
                    item.setItemCount(rewardMsg.reward[i].val, true);
                    item.updateGoodsSprite();
                    FindInChild<UILabel>("window/body/Award" + i + "/itemName").text = BaseDataMgr.instance.getGoodsVo(rewardMsg.reward[i].key).name;
                }
            }
            labDamage.text = rewardMsg.myDamge + "";
        }

        /// <summary>
        /// Opening goes through this overload so rewardMsg is set before HandleAfterOpenView reads
        /// it.
        /// </summary>
        public void OpenView(SummonBossRoundRewardMsg_47_3 msg)
        {
            rewardMsg = msg;
            OpenView();
        }
    }
}
