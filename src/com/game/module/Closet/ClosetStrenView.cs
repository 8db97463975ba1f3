/*
 * Shows the strengthening panel for the wardrobe piece selected in ClosetView: name, base
 * attribute, the enchantAttr lines, stars, the value after the next strengthen, and the gold and
 * item cost. OnWardrobeSelect rebuilds the display and re-binds both strengthen buttons, and
 * DataUpdated calls it again for the current selection on ClosetMode codes UPDATE_1 and UPDATE_6.
 * A click checks the selection and gold, then sends the strengthen request, buys the missing items
 * first, or opens the guide to get them.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.module.Closet;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Mall;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.data;
using com.game;

namespace Com.Game.Module.Closet
{
    class ClosetStrenView : SimpleView
    {
        private UILabel txtEquipName;
        private UILabel txtAttrBase;
        private UILabel txtAttrFumo;
        private Button btnFumo;

        private GameObject itemGo;


        private GameObject costGo;
        private UILabel txtAttr1;
        private UILabel txtAttr2;
        private UILabel txtGold;
        private UILabel txtItemCount;
        private UILabel txtExp;
        private UILabel txtFull;
        private UISlider slider;
        private Button btnStren;
        private Button btnStren10;

        private UIToggle togAutoBuy;


        private UISprite iconCost;

        protected override void Init()
        {
            txtEquipName = FindInChild<UILabel>("part1/title");
            txtAttrBase = FindInChild<UILabel>("part1/attrbase");
            txtAttrFumo = FindInChild<UILabel>("part1/attrfumo");
            // The Fumo text and button show only when function 135 is open.
            NGUITools.SetActive(txtAttrFumo, GameConfig.isFuncOpen(135));
            btnFumo = FindInChild<Button>("part1/btn_fumo");
            btnFumo.SetActive(GameConfig.isFuncOpen(135));
            btnFumo.onClick = onFumoClick;
            itemGo = FindChild("part2/item");
            costGo = FindChild("part2/cost");
            txtAttr1 = FindInChild<UILabel>("part2/compare/1/attr");
            txtAttr2 = FindInChild<UILabel>("part2/compare/2/attr");
            txtGold = FindInChild<UILabel>("part2/cost/gold");
            txtItemCount = FindInChild<UILabel>("part2/cost/item");
            txtExp = FindInChild<UILabel>("part2/slider/label");
            txtFull = FindInChild<UILabel>("part2/full");
            slider = FindInChild<UISlider>("part2/slider");
            btnStren = FindInChild<Button>("part2/btn_qianghua");
            btnStren10 = FindInChild<Button>("part2/btn_qianghua10");
            togAutoBuy = FindInChild<UIToggle>("part2/cost/chkAutoBuy");
            togAutoBuy.value = false;

            iconCost = FindInChild<UISprite>("part2/cost/item/item/icon");
            iconCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

        }

        /// <summary>
        /// Paired with OnRemove so a removed view stops receiving ClosetMode updates.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Events from other senders are ignored.
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 || code == Singleton<ClosetMode>.Instance.UPDATE_6)
                {
                    OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
                }
            }
        }


        /// <summary>
        /// Returns after showEmpty when the table has no row for the id.
        /// </summary>
        public void OnWardrobeSelect(uint id)
        {
            PCustomDataType.PWardrobe clost = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo sysClosetVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);

            if (sysClosetVo == null) 
            {
                showEmpty();
                return; 
            }

            txtAttrFumo.text = string.Empty;
            foreach (var i in clost.enchantAttr)
            {
                txtAttrFumo.text += Singleton<ClosetMode>.Instance.GetFumoAttrDesc(i) + "\n";
            }

            Singleton<ItemManager>.Instance.InitItem(itemGo, id, ItemType.Wardrobe);

            int attrId = (int)sysClosetVo.att[0];
            uint attrBase = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);

            txtEquipName.text = Singleton<ClosetMode>.Instance.GetClosetName(sysClosetVo.name);
            txtAttrBase.text = txtAttr1.text = ColorUtils.SetTextColor(VoUtils.GetRoleAttr((int)sysClosetVo.att[0]) + ":", attrBase.ToString());




            // str holds one increment per strengthen level, so its length is the top level; e.g.
            // with 5 entries, level 5 is full.
            bool isFull = clost.strenLvl >= sysClosetVo.str.Length;
            if (isFull)
            {
                txtAttr2.text = string.Format("[4e321e]{0}[-]", LanguageManager.GetWord("ClosetStrenView_100"));
            }
            else
            {
                // The next-level value is base + str[strenLvl] times the dye multiplier, which is
                // 1 when dyeMulti is 0; e.g. base 100, str[2] 20 and multiplier 3 at level 2 give
                // 160.
                int coeff = 1;
                if (clost != null && clost.dyeMulti > 0)
                    coeff = clost.dyeMulti;
                
                txtAttr2.text = ColorUtils.SetTextColor((VoUtils.GetRoleAttr(attrId) + ":"), attrBase + sysClosetVo.str[clost.strenLvl]*coeff + string.Empty);
            }


            Singleton<ClosetView>.Instance.SetStar(FindChild("part2/stars"), clost.strenLvl);
            NGUITools.SetActive(txtFull, isFull);
            slider.SetActive(!isFull);
            costGo.SetActive(!isFull);
            btnStren.isEnabled = !isFull;
            btnStren10.isEnabled = !isFull;

            if (!isFull)
            {
                SysWardrobeStr sysClosetStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>(clost.strenLvl);
                slider.value = clost.strenExp * 1f / (sysClosetStren.exp * 1f);
                txtExp.text = string.Format("{0}/{1}", clost.strenExp, sysClosetStren.exp);

                // Cost rows hold the goods id at [0] and the count per strengthen at [1]; types 1
                // and 2 pick their own row, any other type uses the third.
                uint[] items = clost.type == 1 ? sysClosetStren.goods_re1 : clost.type == 2 ? sysClosetStren.goods_re2 : sysClosetStren.goods_re3;
                iconCost.spriteName = BaseDataMgr.instance.getGoodsVo(items[0]).icon.ToString();
                uint ownCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(items[0]);
                // Red text marks a shortfall for a single strengthen.
                txtItemCount.text = string.Format(ownCount < items[1]
                ? "[ff0000]{0}[-]"
                : "[FFFFFF]{0}[-]", string.Format("{0}/{1}", ownCount, items[1]));

                txtGold.text = string.Format(MeVo.instance.gold < sysClosetStren.gold_re ? "[ff0000]{0}[-]" : "[FFFFFF]{0}[-]", sysClosetStren.gold_re);

                // The lambda captures ownCount and the table row of this render; both buttons are
                // re-bound on every render, so a click uses the latest values. The item need
                // scales with times, e.g. 5 per strengthen becomes 50 for the ten-times button.
                System.Action<byte> onStrenClick = (byte times) =>
                {
                    if (Singleton<ClosetView>.Instance.curSelectId == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_200"), MessageManager.ShowType.NORMAL);
                        return;
                    }

                    if (!GoodsConst.isGoldEnough((int) sysClosetStren.gold_re))
                    {
                        return;
                    }

                    if (ownCount < items[1] * times && !togAutoBuy.value)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(items[0]);
                    }
                    else if (ownCount < items[1] * times && togAutoBuy.value)
                    {
                        // With auto-buy on, the request is sent from the buy view's callback with
                        // the same times.
                        Singleton<MallMode>.Instance.ShowAutoBuyView(items[0], "ClosetStrenBuy", false, () =>
                        {
                            Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times,
                                togAutoBuy.value);
                        });
                    }
                    else
                    {
                        Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times,
                            togAutoBuy.value);
                    }
                };

                btnStren.onClick = (GameObject go) =>
                {
                    onStrenClick(1);
                };

                btnStren10.onClick = (GameObject go) =>
                {
                    onStrenClick(10);
                };
            }
        }

        /// <summary>
        /// Clears the display for a missing table row; stars go to 0 and the full label hides.
        /// </summary>
        private void showEmpty()
        {
            Singleton<ItemManager>.Instance.InitItem(itemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe);

            Singleton<ClosetView>.Instance.SetStar(FindChild("part2/stars"), 0);
            txtItemCount.text = txtGold.text = txtAttrFumo.text = txtAttrBase.text = txtAttr2.text = txtAttr1.text = txtEquipName.text = txtExp.text = string.Empty;
            slider.value = 0;
            iconCost.spriteName = string.Empty;
            NGUITools.SetActive(txtFull, false);
        }

        /// <summary>
        /// Needs a selection; otherwise opens the enhance view in its Fumo mode for the selected
        /// piece.
        /// </summary>
        private void onFumoClick(GameObject go)
        {
            if (Singleton<ClosetView>.Instance.curSelectId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<ClosetEnhanceView>.Instance.OpenView(ClosetEnhanceView.OpenType.Fumo, Singleton<ClosetView>.Instance.curSelectId);
        }


    }
}
