/*
 * Runs the dig tab: a label with the mode's Remain count, the shovel count shown on the buy
 * button, and three fixed treasure rows named "0" to "2". Opening the view fills all three parts
 * from GuildTreasureMode. The UPDATE_REMAIN, UPDATE_TREASURE and UPDATE_SHOVEL events each redraw
 * only their matching part. The buy and refresh buttons go through confirm dialogs priced from
 * SysPriceVo entries before calling GuildTreasureControl.
 */
using System;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildTreasures
{
    class GuildTreasuresView : BaseView<GuildTreasuresView>
    {

        private UILabel labTime;
        private Button btn_flash;
        private Button btn_buy;
        public GuildTreasuresItem[] itmes;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            // Starts hidden; the main window's treasures toggle makes it visible.
            gameObject.SetActive(false);
            labTime = FindInChild<UILabel>("time");
            btn_flash = FindInChild<Button>("btn_flash");
            btn_flash.onClick = OnFlash;
            btn_buy = FindInChild<Button>("btn_buy");
            btn_buy.onClick = OnBuy;
            // Rows get indexes 1 to 3, which OnDo later sends to TreasureDig.
            itmes = new GuildTreasuresItem[3];
            for (int i = 0; i < itmes.Length; i++)
            {
                itmes[i] = new GuildTreasuresItem(FindChild(i.ToString()), i + 1,GuildTreasuresType.Treasures);
            }
        }

        protected override void HandleAfterOpenView()
        {
            SetRemain();
            SetShovel();
            SetInfo();
        }

        private void SetInfo()
        {
            // When TreasureList has fewer than three entries, the remaining rows keep their
            // previous data, or stay hidden if they were never filled.
            for (int i = 0; i < 3; i++)
            {
                if(i<Singleton<GuildTreasureMode>.Instance.TreasureList.Count)
                    itmes[i].SetData(Singleton<GuildTreasureMode>.Instance.TreasureList[i]);
            }

        }

        private void SetRemain()
        {
            labTime.text = LanguageManager.GetWord("GuildTreasuresView_100") + Singleton<GuildTreasureMode>.Instance.Remain;
        }

        private void SetShovel()
        {
            // Writes the count onto the buy button's own label.
            btn_buy.label.text = Singleton<GuildTreasureMode>.Instance.ShovelCount.ToString();
        }

        private void OnBuy(GameObject go)
        {
            // Every purchase goes through a confirm showing the first diamond price of SysPriceVo
            // 4791.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4791);
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildTreasuresView_200"), priceVo.diam[0]), "GUILD_TREASURES_BUYSHOVEL", () =>
            {
                Singleton<GuildTreasureControl>.Instance.BuyShovel();
                return;
            });
        }

        private void OnFlash(GameObject go)
        {
            // When Remain is 0 or less, the refresh needs a confirm priced from SysPriceVo 4792.
            // Otherwise it is sent directly. Both paths call DelayOpenView with btn_flash right
            // after Flash.
            if (Singleton<GuildTreasureMode>.Instance.Remain <= 0)
            {
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4792);
                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildTreasuresView_300"), priceVo.diam[0]), "GUILD_TREASURES_FLASH", () =>
                {
                    Singleton<GuildTreasureControl>.Instance.Flash();
                    Singleton<WaitingView>.Instance.DelayOpenView(new []{btn_flash});
                    return;
                });
            }
            else
            {
                Singleton<GuildTreasureControl>.Instance.Flash();
                Singleton<WaitingView>.Instance.DelayOpenView(new []{btn_flash});
            }

        }
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Any code other than these three is ignored.
            if (code == GuildTreasureMode.UPDATE_REMAIN)
            {
                SetRemain();
            }
            else if (code == GuildTreasureMode.UPDATE_TREASURE)
            {
                SetInfo();
            }
            else if (code == GuildTreasureMode.UPDATE_SHOVEL)
            {
                SetShovel();
            }
            
        }
    }
}
