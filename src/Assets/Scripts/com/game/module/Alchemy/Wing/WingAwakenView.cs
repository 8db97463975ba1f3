/*
 * Shows star awakening for the wing selected in WingView: lit stars, current and full-star bonus,
 * luck bar, success rate and material cost. It also sends the awaken request. showInfo is the one
 * redraw path. It runs on open, on WingMode codes 6 and 2, on goods updates, and from
 * OnSelectWingIdChange, and reads the SysWingAwakeVo rows for the current star and star + 1. A
 * missing row for star + 1 means the wing is at full star. OnAwakenClick repeats the material
 * check before request6, going through a confirm dialog when materials are short. playStarTween
 * animates a single star sprite.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.net;
using com.u3d.bases.consts;
using PCustomDataType;
using System.Linq;
using UnityEngine;
using com.game.start;
using com.u3d.bases.loader;
using com.u3d.bases.display;
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingAwakenView : BaseView<WingAwakenView>
    {
        UILabel txtAtt;
        UILabel txtFullAtt;
        UILabel txtRatio;
        UILabel txtRatioNext;
        UILabel txtItem;
        UILabel txtisfull;//满级提示
        Button btnAwaken;
        UIToggle ckbAutoBuyItem;
        UISprite itemIcon; //materialIcon
        /// <summary>
        /// Ten sprites found at "stars/0".."stars/9"; setStars and playStarTween index into them
        /// directly.
        /// </summary>
        UISprite[] spStars; //星星
        GameObject consumeGo;
        UISlider slLuck;
        static ClickCallback ccm;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            consumeGo = FindChild("consume");
            txtAtt = FindInChild<UILabel>("txtAtt");
            txtFullAtt = FindInChild<UILabel>("txtFullAtt");
            txtRatio = FindInChild<UILabel>("txtRatio");
            txtRatioNext = FindInChild<UILabel>("txtRatioNext");
            txtisfull = FindInChild<UILabel>("txtisfull");
            txtItem = FindInChild<UILabel>("consume/txtItem");
            slLuck = FindInChild<UISlider>("luck");
            itemIcon = FindInChild<UISprite>("consume/itemIcon");
            spStars = new UISprite[10];
            for (int i = 0; i < spStars.Length; i++)
            {
                spStars[i] = FindInChild<UISprite>("stars/" + i);
            }
            btnAwaken = FindInChild<Button>("btn_awaken");
            btnAwaken.onClick = OnAwakenClick;
            ckbAutoBuyItem = FindInChild<UIToggle>("ckb_danxuan_gou");

            ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_awaken;
            ckbAutoBuyItem.onChange.Add(new EventDelegate(
                () =>
                {
                    Singleton<WingMode>.Instance.autoBuyItem_awaken = ckbAutoBuyItem.value;
                }
            ));
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<WingMode>.Instance)
            { 
                if (code == Singleton<WingMode>.Instance.UPDATE_CODE_6)//翅膀提星
                {
                    showInfo();
                    // On star-up or growth updates, the model is redrawn with star value 10,
                    // unlike the advanced view, which uses the wing's own star count.
                    Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, 10);
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_2)//翅膀成长属性
                {
                    showInfo();
                    Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, 10);
                }
            }
            else if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance && code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
            {
                showInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            showInfo();
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, 10);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public void OnSelectWingIdChange()
        {
            // Ignores selection changes while the view is closed, since showInfo would write to
            // hidden widgets.
            if (this.gameObject == null || this.IsOpened == false)
            {
                return;
            }
            showInfo();
        }
        /// <summary>
        /// 核心区
        /// </summary>
        private void showInfo()
        {
            //请求联合数据
            uint wingGoodsId = Singleton<WingView>.Instance.curSeclectGoodsId;
            //获取翅膀当前星数据
            PKeyValue pkv = Singleton<WingMode>.Instance.FindOwnWing(wingGoodsId);
            // An unowned wing is treated as 0 stars for display; pkv.val is narrowed to byte.
            byte starNum = 0;
            if (pkv != null)
            {
                starNum = (byte)pkv.val;
            }
            //根据翅膀id+翅膀当前星阶-数据
            setStars(starNum);
            //当前幸运值
            float wingbless = Singleton<WingMode>.Instance.FindWingBless(wingGoodsId);
            //获取翅膀当前星阶属性
            global::com.game.data.SysWingAwakeVo airWingVo = BaseDataMgr.instance.GetWingAwakenVo(wingGoodsId, starNum);
            // add is in ten-thousandths and the "P" format multiplies by 100. For example, add
            // 1500 becomes 0.15 and shows as 15%.
            txtAtt.text = LanguageManager.GetWord("WingAwakenView_100") + (airWingVo.add / 10000d).ToString("P");//*100 / 10000;当前属性加成：
            //当至10星时属性
            SysWingAwakeVo full = BaseDataMgr.instance.GetWingAwakenVo(wingGoodsId, 10);
            int[] att = full.att;
            //满星属性
            txtFullAtt.text = string.Format(LanguageManager.GetWord("WingAwakenView_200"), VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)att[0], (uint)(att[1]), false, true, false, "+"));
            //获取翅膀下一星阶属性，为了吓一个属性取
            global::com.game.data.SysWingAwakeVo nextwaVo = BaseDataMgr.instance.GetWingAwakenVo(wingGoodsId, (byte)(starNum + 1));
            // No row for star + 1 means the wing is at full star. The cost, the button and the
            // auto-buy toggle are then hidden.
            bool isfull = nextwaVo == null;
            consumeGo.SetActive(!isfull);//满星没有提升概率和消耗
            btnAwaken.SetActive(!isfull);
            ckbAutoBuyItem.SetActive(!isfull);//满级后自动购买材料是否显示
            //幸运值
            if (airWingVo.length > 0)
            {
                slLuck.SetActive(true);
                slLuck.value = (wingbless / airWingVo.length);
            }
            else
            {
                slLuck.SetActive(false);
                slLuck.value = 0;
            }
            if (isfull)
            {
                NGUITools.SetActive(txtisfull, true);
                txtRatio.text = null;
                txtRatioNext.text = null;
            }
            else
            {
                NGUITools.SetActive(txtisfull, false);
                // Shows only the gain to the next star. For example, add 1500 to 2000 shows a 5%
                // increase.
                txtRatioNext.text = string.Format(LanguageManager.GetWord("WingAwakenView_300"), ((nextwaVo.add - airWingVo.add) / 10000d).ToString("P"));
                //基础概率air.pro【%】/100
                txtRatio.text = string.Format(LanguageManager.GetWord("WingAwakenView_400"), (airWingVo.pro / 100f));
                #region 获得材料
                //获得材料
                int[] goods = airWingVo.goods;
                if (goods.Length > 0)
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
                    int goodsCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);
                    // The owned count is green when it meets the requirement and red otherwise,
                    // followed by "/needed".
                    txtItem.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name) + " "  // 装备颜色
                        + (goodsCount >= goods[1] ? "[279800]" : "[ff0000]") + goodsCount + "[4e321e]" + "/" + goods[1];
                    itemIcon.SetItemIcon(itemVo.icon);//材料图标
                }
                else
                {
                    txtItem.text = string.Empty;
                }
                #endregion
            }
        }

        private void setStars(byte star)
        {
            for (int i = 0; i < spStars.Length; i++)
            {
                // Stars with an index below the star count get the lit sprite; the rest get the
                // unlit one.
                spStars[i].spriteName = i < star ? "star04" : "star03";
            }
        }


        public void playStarTween(uint wingId,byte star)
        {
            if (Singleton<WingView>.Instance.curSeclectGoodsId != wingId)
            {
                return;
            }
            // star is used directly as the index, so it must be 0..9. For example, star 3 animates
            // the fourth sprite.
            GameObject star10 = spStars[star].gameObject;
            spStars[star].spriteName = "star04";
            TweenScale ts = star10.GetComponent<TweenScale>();
            // On first use, a tween is added that scales from 1.8 down to 1 over 0.2 seconds.
            // Later calls reset and replay the same tween.
            if (ts == null)
            {
                ts = star10.AddComponent<TweenScale>();
                ts.style = UITweener.Style.Once;//循环样式
                ts.method = (UITweener.Method)20; //动画方式
                ts.duration = 0.2f;//时长
                ts.to = Vector3.one;
                ts.from = Vector3.one * 1.8f;
            }
            else
            {
                ts.ResetToBeginning();
            }
            ts.PlayForward();//动画
        }


        private void OnAwakenClick(GameObject go)
        {
            uint wingGoodsId = Singleton<WingView>.Instance.curSeclectGoodsId;
            //翅膀当前星数
            PKeyValue pkv = Singleton<WingMode>.Instance.FindOwnWing(wingGoodsId);
            // Returns without a request when the selected wing is not owned.
            byte starNum = 1;
            if (pkv != null)
            {
                starNum = (byte)pkv.val;
            }
            else
            {
                return;
            }
            global::com.game.data.SysWingAwakeVo airWingVo = BaseDataMgr.instance.GetWingAwakenVo(wingGoodsId, starNum);
            int[] goods = airWingVo.goods;
            if (goods.Length > 0)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
                int goodsCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);
                if (goodsCount < goods[1])//材料不足
                {
                    string mesg = string.Empty;
                    // The mall's limited-goods entry of type 1 supplies the price quoted in the
                    // auto-buy message.
                    PLimitGoods vo = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)itemVo.id);
                    if (ckbAutoBuyItem.value)
                    {
                        mesg = string.Format(LanguageManager.GetWord("WingAwakenView_600") + "[ff0000]{0}[-]" + LanguageManager.GetWord("WingAwakenView_700"), itemVo.name, vo.price);
                        // With auto-buy on, the request is sent only after the player confirms the
                        // price; request6 carries the flag so the server can buy the shortfall.
                        ConfirmMgr.Instance.ShowOkCancelAlert2(mesg, "WING_AWAKEN", () =>
                        {
                            requestAwaken();
                        });
                    }
                    else
                    {
                        mesg = LanguageManager.GetWord("WingAwakenView_900") + string.Format("[ff0000]{0}[-]", itemVo.name) + LanguageManager.GetWord("WingAwakenView_1000");// 材料不足xx,请去商城购买  确定  取  
                        // Without auto-buy, accepting opens the mall's item page and no awaken
                        // request is sent.
                        ConfirmMgr.Instance.ShowOkCancelAlert(mesg, LanguageManager.GetWord("ConfirmView.Ok"), () =>
                        {
                            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, 4, null);////材料不足,请去商城购买
                        }, NGUIText.Alignment.Automatic);
                    }
                    return;
                }
            }
            requestAwaken();
        }
        private void requestAwaken()
        {
            // Sends the selected wing id and the current auto-buy flag.
            Singleton<WingControl>.Instance.request6(Singleton<WingView>.Instance.curSeclectGoodsId, ckbAutoBuyItem.value);
        }
    }
}
