/*
 * Battle-screen MP bottle slot. It shows item 900031 with the player's bottle count. A click
 * either uses a bottle under a 3-second cooldown or, with none left, opens a quick-buy window.
 * Show hides the slot below level 8 or in a brave duel. MeVo update code 15 refreshes the count.
 * Update advances the cooldown, its countdown label and its shade.
 */
using UnityEngine;
using com.game.Public.core;
using com.game.data;
using com.game.module.SkillViewNew;
using com.game.manager;
using com.game.consts;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;


namespace com.game.module.battle.view
{
    public class BattleMpBottle : SimpleView
    {
        GameObject CD_Go;
        UILabel lab_cd;
        UISprite cd_shade;
        ItemContainer mpItem;
        CDAction useCD;
        SysItemVo mpItemVo;
        int cdTime;

        protected override void Init()
        {
            CD_Go = FindChild("CD");
            CD_Go.SetActive(false);
            cd_shade = NGUITools.FindInChild<UISprite>(CD_Go, "CD_shade");
            lab_cd = FindInChild<UILabel>("CD/lab_cd");
            mpItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(900031);
            mpItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            mpItem.setTipsActive(false);
            mpItem.setGoods((uint)mpItemVo.id, 0);

            mpItem.updateGoodsSprite();

            useCD = new CDAction(3f);
            mpItem.onClick = OnUseMp;

            UpdateNum();
        }

        public override void Show()
        {
            if (MeVo.instance.Level >= 8 && !MapParser.Instance.isBraveDuel) base.Show();
            else Hide();
        }


        protected override void OnRegiest()
        {
            MeVo.instance.DataUpdated += OnDataUpdate;
        }

        protected override void OnRemove()
        {
            MeVo.instance.DataUpdated -= OnDataUpdate;
        }

        void OnDataUpdate(object sender, int code)
        {
            if (code == 15)
            {
                UpdateNum();
            }
        }

        void OnUseMp(GameObject go)
        {
            // Clicks during the cooldown do nothing.
            if (useCD.IsCD)
            {
                return;
            }
            // At full MP the player gets a message, and no request is sent and no cooldown starts.
            if (MeVo.instance.CurMp == MeVo.instance.Mp)
            {
                Public.Message.MessageManager.Show(LanguageManager.GetWord("BattleMpBottle_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (MeVo.instance.MpBottle > 0)
            {
                // The cooldown starts right after the request and does not wait for a reply.
                com.game.module.test.Singleton<Com.Game.Module.Role.SkillControl>.Instance.ReqUseMpBottle(1);
                // Reassigned on every use; when the cooldown ends it hides the overlay and clears
                // the label.
                useCD.CDHandler = (e) =>
                {
                    CD_Go.SetActive(false);
                    lab_cd.text = string.Empty;
                };
                // Starts full and is drained by CDRate in Update.
                cd_shade.fillAmount = 1;
                CD_Go.SetActive(true);
                useCD.Start();
            }
            else
            {
                // The diamond price is the first diam entry of price record 4711.
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4711);

                QuickBuyVo quickBuyVo = new QuickBuyVo(LanguageManager.GetWord("BattleMpBottle_200") + mpItemVo.name, (int)priceVo.diam[0], 10, 10, 100,
                StoreShopConst.MoneyType.Diam_Bind_First, mpItemVo.desc);
                Singleton<QuickBuyWindow>.Instance.OpenView(quickBuyVo, (o) =>
                {
                    // Buys the quantity picked in the quick-buy window.
                    com.game.module.test.Singleton<Com.Game.Module.Role.SkillControl>.Instance.ReqBuyMpBottle(o.num);
                }
                    );
            }
        }

        private void UpdateNum()
        {
            mpItem.setItemCount(MeVo.instance.MpBottle);
        }

        public void Update()
        {

            if (useCD.IsCD)
            {
                useCD.Loop();
                // Whole seconds left, for example (int)3 - (int)1.4 = 2. cdTime caches the last
                // shown value so the label is only rewritten when it changes.
                int time = (int)useCD.CDTime - (int)useCD.progressTime;
                if (time != cdTime)
                {
                    lab_cd.text =time.ToString();
                    cdTime = time;
                }
                cd_shade.fillAmount = useCD.CDRate;
            }
        }
    }
}
