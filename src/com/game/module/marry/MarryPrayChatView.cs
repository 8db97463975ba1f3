/*
 * Shows a wedding-blessing panel with three fixed pray offers and a list of blessings already
 * sent. Init sets up each offer's icon, name and price. It wires each offer's button to
 * MarryControl.Pray and then asks MarryControl for the current pray info. When MarryMode raises
 * UPDATE_PRAYINFO, DataUpdated rebuilds the list from MarryMode.MarryPrayList. It then enables or
 * disables all three offer buttons from MarryMode.IsPray. List rows are found by name, so row i is
 * the grid child named by i.
 */
using System;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.manager;

namespace com.game.module.marry
{
    public class MarryPrayChatView : BaseView<MarryPrayChatView>
    {

        public MarryPrayChatView()
        {
        }
        public override string url
        {
            get { return "UI/Marry/MarryPrayChat.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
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
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            // Three offers, pray0 to pray2 in the prefab; initPrayItem turns loop index i into
            // pray id i+1.
            for (byte i = 0; i < 3; i++)
            {
                initPrayItem(i);
            }
            // The reply arrives as a MarryMode UPDATE_PRAYINFO event, which reaches DataUpdated
            // only while RegisterUpdateHandler's subscription is active.
            Singleton<MarryControl>.Instance.GetPrayInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == MarryMode.UPDATE_PRAYINFO)
            {
                UIGrid grid = FindInChild<UIGrid>("chatList/grid");
                GameObject cell0 = null;
                // Runs to the larger of the list length and the current child count, so rows left
                // over from a longer earlier list are reached and hidden; e.g. 2 entries and 4
                // rows fill i=0,1 and hide i=2,3.
                for (int i = 0; i < Singleton<MarryMode>.Instance.MarryPrayList.Count ||
                                 i < grid.transform.childCount; i++)
                {
                    var child = FindChild("chatList/grid/" + i);
                    if (i < Singleton<MarryMode>.Instance.MarryPrayList.Count)
                    {
                        PCustomDataType.PMarryPray mart = Singleton<MarryMode>.Instance.MarryPrayList[i];

                        if (child == null)
                        {
                            // A missing row is cloned from cell0, the last existing row met in
                            // this pass, so new rows copy an earlier row's layout.
                            child = NGUITools.AddChild(grid.gameObject, cell0);
                        }
                        else
                        {
                            cell0 = child;
                        }

                        child.SetActive(true);

                        // Naming the row by its index keeps the "chatList/grid/i" lookup valid for
                        // cloned rows on the next update.
                        child.name = "" + i;

                        NGUITools.FindInChild<UILabel>(child, "time").text = ColorConst.GreenText(TimeUtil.GetTimeHhmm(mart.time));

                        NGUITools.FindInChild<UILabel>(child, "name").text = ColorConst.Color2Text(mart.name);
                        NGUITools.FindInChild<UILabel>(child, "desc").text = ColorConst.Color2Text(LanguageManager.GetWord("MarryPrayChatView_100")) + Singleton<MarryMode>.Instance.GetMarryPrayString(mart.type);
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }
                // Repositioning after the toggles lets the grid lay out the rows again now that
                // some are shown or hidden.
                grid.Reposition();

                SetBtnEnabled();

            }
        }

        /// <summary>
        /// Sets btn_ok on all three offers from one flag: while MarryMode.IsPray is true, none of
        /// them can be pressed.
        /// </summary>
        private void SetBtnEnabled()
        {
            for (byte i = 0; i < 3; i++)
            {
                var child = FindChild("pray" + i);
                NGUITools.FindInChild<Button>(child, "btn_ok").isEnabled = !Singleton<MarryMode>.Instance.IsPray;
            }
        }

        private void initPrayItem(byte index)
        {

            GameObject parent = FindChild("pray" + index);

            // Pray ids are 1-based: index 0 sends 1 and index 2 sends 3; this local is captured by
            // the click closure below.
            byte prayId = (byte)(index + 1);

            NGUITools.FindInChild<Button>(parent, "btn_ok").onClick = delegate(GameObject o)
            {

                Singleton<MarryControl>.Instance.Pray(prayId);

            };


            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(parent, "item"));

            // Goods ids run 610230 to 610232 for indexes 0 to 2.
            uint goodsId = 610230 + (uint)index;

            item.setGoods(goodsId, 0, true);

            item.updateGoodsSprite();

            UILabel itName = NGUITools.FindInChild<UILabel>(parent, "itName");

            string name;
            Color color;
            GoodsConst.GetNameColor(goodsId, out name, out color);

            itName.text = name;
            itName.color = color;


            // Price rows 4503 to 4505 for indexes 0 to 2; this is the SysPriceVo key, not the id
            // sent by Pray.
            var prayId1 = (uint)(4503 + index);

            UILabel cost_num = NGUITools.FindInChild<UILabel>(parent, "cost/num");


            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(prayId1);

            var consumesGold = priceVo.gold;
            // Gold cost takes precedence, and the diamond cost is shown only when the gold array
            // is empty; only the first entry of either array is displayed.
            if (consumesGold.Length > 0)
            {
                cost_num.text = consumesGold[0].ToString();
            }
            else
            {
                var consumeDiamond = priceVo.diam;
                cost_num.text = consumeDiamond[0].ToString();

            }
        }
    }
}
