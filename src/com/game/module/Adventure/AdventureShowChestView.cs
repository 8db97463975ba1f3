/*
 * Pop-up that lists the rewards of a claimed chest. Init binds the gold, expedition and item
 * groups and makes the close button call CloseView. Show opens the view, fills in the amounts and
 * the first item's icon, and lays the groups out according to whether there is any expedition
 * reward.
 */
using System.Collections.Generic;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Adventure
{
    public class AdventureShowChestView : com.game.module.test.BaseView<AdventureShowChestView>
    {
        private GameObject good;
        private GameObject gold;
        private GameObject expedition;
        private UILabel _labgoodNum;
        private UILabel _labgold;
        private UILabel _labexpedition;

        public AdventureShowChestView()
        { }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.NoneLayer; }
        }

        public override void Destroy()
        {
            base.Destroy();
            good = null;
            gold = null;
            expedition = null;
            _labgold = null;
            _labgoodNum = null;
            _labexpedition = null;
        }

        public void Init()
        {
            good = NGUITools.FindChild(this.gameObject, "good");
            gold = NGUITools.FindChild(this.gameObject, "gold");
            expedition = NGUITools.FindChild(this.gameObject, "expedition");
            _labgold = NGUITools.FindInChild<UILabel>(gold, "num");
            _labgoodNum = NGUITools.FindInChild<UILabel>(good, "num");
            _labexpedition = NGUITools.FindInChild<UILabel>(expedition, "num");
            FindInChild<Button>("btn_guanbi").onClick = (GameObject obj) =>
            {
                CloseView();
            };
        }
        /// <summary>
        /// bets must hold at least one entry; only bets[0] is displayed.
        /// </summary>
        public void Show(uint gold, uint expedition, List<PCustomDataType.PAdventureReward> bets)
        {
            OpenView();
            _labgold.text = gold.ToString();
            _labexpedition.text = expedition.ToString();
            _labgoodNum.text = "x " + bets[0].num;
            // AddMissingComponent reuses the existing ItemContainer on later calls instead of
            // adding a new one.
            ItemContainer container = good.AddMissingComponent<ItemContainer>().initContainer();
            container.setGoods(bets[0].goodsId, 0, true);
            container.updateGoodsSprite();

            // expedition is unsigned, so this case means exactly zero. Its group is then hidden
            // and the other two move to fixed positions.
            if (expedition <= 0)
            {
                this.expedition.SetActive(false);
                this.gold.transform.localPosition = new Vector3(30.5f, 34.5f);
                good.transform.localPosition = new Vector3(-120.5f, 34.5f);
            }
            else
            {
                this.expedition.SetActive(true);
                this.gold.transform.localPosition = new Vector3(54.2f, 34.5f);
                good.transform.localPosition = new Vector3(-132.41f, 34.5f);
            }
        }

    }
}
