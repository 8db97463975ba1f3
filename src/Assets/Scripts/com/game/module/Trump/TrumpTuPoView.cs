/*
 * Shows, for one trump, the attribute gains and material costs of its next advancement step, and
 * sends the request through TrumpControl. OpenView(TrumpVo) stores the trump and uses its quality
 * as the row index. Init wires the buttons and hides the row template. After opening, the left
 * label is filled from the advance table, and one template clone is made per material in
 * advance_needs, both read at that same index. Each row shows bag count against need and links to
 * the goods guide.
 */
using System;
using com.game.manager;
using com.game.Public.Message;
using com.game.consts;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.Trump;
using com.game.vo;
using com.u3d.bases.consts;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Trump
{
    public class TrumpTuPoView : BaseView<TrumpTuPoView>
    {
        private UILabel lbl_property;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject itemObj;

        private TrumpVo curTrumpVo;
        private uint tuPoLvl;


        public override string url
        {
            get { return "UI/Trump/TrumpTuPoView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn_Tupo").onClick = (o) =>
                {
                    // JudgeCurNeedToPo picks, from level and quality, a quality advance or a plain
                    // level-up. CanUpgradeOrTopo gates both, and the view closes only once a
                    // request is sent.
                    var isUpGrade = TrumpLogic.JudgeCurNeedToPo(curTrumpVo.pTrump.level, curTrumpVo.pTrump.quality);
                    if (TrumpLogic.CanUpgradeOrTopo(curTrumpVo.pTrump))
                    {
                        if (isUpGrade)
                        {
                            Singleton<TrumpControl>.Instance.SendUpQuality(TrumpVo.long2int(curTrumpVo.Id));
                        }
                        else
                        {
                            Singleton<TrumpControl>.Instance.SendUplv(TrumpVo.long2int(curTrumpVo.Id));
                        }
                        CloseView();
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpTuPoView_100"), MessageManager.ShowType.NORMAL);
                    }
                };

            lbl_property = FindInChild<UILabel>("left/lbl_property");
            scrollView = FindInChild<UIScrollView>("right");
            grid = FindInChild<UIGrid>("right/grid");
            itemObj = FindChild("right/grid/item");
            // The grid's own child is the clone template; it is hidden so it never shows as an
            // empty row.
            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            showProperty();
            showItems();
            scrollView.ResetPosition();
        }

        public void OpenView(TrumpVo trumpVo)
        {
            if (trumpVo == null)
            {
                return;
            }
            curTrumpVo = trumpVo;
            // Set before OpenView so the fill methods, run after opening, index the tables by the
            // trump's current quality.
            tuPoLvl = trumpVo.pTrump.quality;

            OpenView();
        }

        private void showProperty()
        {
            var needPropLab = String.Empty;
            var proVec = curTrumpVo.SysTrump.advance;
            // Each entry is a pair of attribute id and bonus. For example, {3, 50} becomes the
            // word for key Role.Attr3 plus " +50", one line per pair, all inside one colour tag.
            var needPropVec = proVec[tuPoLvl];
            for (int i = 0; i < needPropVec.Length; i++)
            {
                needPropLab += (LanguageManager.GetWord("Role.Attr" + needPropVec[i][0]) + " +" + needPropVec[i][1] + "\n");
            }
            lbl_property.text = "[279800]" + needPropLab + "[-]";
        }

        private void showItems()
        {
            var itemProVec = curTrumpVo.SysTrump.advance_needs;
            var itemProList = itemProVec[tuPoLvl];
            for (int i = 0; i < itemProList.Length; i++)
            {
                // Each required material gets a fresh clone of the hidden template; its pair gives
                // goods id, then needed count.
                GameObject newItem = NGUITools.AddChild(grid.gameObject, itemObj);
                newItem.SetActive(true);
                setItemData(newItem, itemProList[i][0], itemProList[i][1]);
            }
            grid.Reposition();
        }

        private void setItemData(GameObject itemObj, uint goodsId, uint count)
        {
            string name;
            string nameColor;
            GoodsConst.GetNameColor(goodsId, out name, out nameColor);
            NGUITools.FindInChild<UILabel>(itemObj, "name").text = nameColor + name + "[-]";

            var hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            // Red when the bag holds fewer than needed, green otherwise; for example, 2 held and 5
            // needed shows 2/5 in red.
            var color = hasCount < count ? "[ff0000]" : "[279800]";
            NGUITools.FindInChild<UILabel>(itemObj, "count").text = color + hasCount + "/" + count + "[-]";
            // A new ItemContainer is added to the row's item child and shrunk to 0.8 to show the
            // goods icon.
            ItemContainer ic = NGUITools.FindChild(itemObj, "item").AddComponent<ItemContainer>().initContainer();
            ic.transform.localScale = new Vector3(0.8f, 0.8f);
            ic.setGoods(goodsId, 0, true);
            ic.setItemCount(0, true, false);
            ic.updateGoodsSprite();

            // The lambda captures goodsId, so each row's go button opens the guide for its own
            // material.
            NGUITools.FindInChild<Button>(itemObj, "btn_go").onClick = (o) =>
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                };
        }

    }
}
