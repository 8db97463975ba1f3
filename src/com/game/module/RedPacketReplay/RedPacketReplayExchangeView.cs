/*
 * Lets the player convert in both directions between diamonds and ingots. The amount to convert is
 * adjusted in steps of 100 with plus and minus buttons, and each amount is kept as text in a label
 * that is parsed back whenever it is needed. Converting ingots to diamonds shows 95% of the
 * amount, rounded down; converting diamonds to ingots shows the same amount. Callers must use
 * Open(bool); its flag decides whether the ingot-to-diamond button is enabled. The view refreshes
 * from RoleMode fortune events and RedPacketReplayMode events, and it calls ExchangeCallBack after
 * a successful exchange only if the player now holds at least the minimum number of ingots.
 */
using System;

using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;

using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    class RedPacketReplayExchangeView:BaseView<RedPacketReplayExchangeView>
    {
        #region Properties

        public override string url
        {
            get
            {
                return "UI/RedPacketReplay/IngotExchangeView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        #endregion Properties


        #region Function

        UILabel labelDiam;
        UILabel labelIngot;
        UILabel labelIngotExchanged;
        UILabel labelDiamExchanged;
        UILabel labelDiamHas;
        UILabel labelIngotHas;
        Button btnExchangeIngot;
        Button btnExchangeDiam;

        /// <summary>
        /// Cleared in HandleBeforeCloseView, so a callback lasts for only one opening of the view.
        /// </summary>
        public UIWidgetContainer.VoidDelegate ExchangeCallBack;


        /// <summary>
        /// Set only through Open(bool), and applied to the ingot-to-diamond button whenever the
        /// money display refreshes.
        /// </summary>
        bool canExchangeDiam;

        protected override void Init()
        {
            base.Init();

            labelDiamHas = this.FindInChild<UILabel>("diam");
            labelIngotHas = this.FindInChild<UILabel>("ingot");

            UISprite sIngot1 = this.FindInChild<UISprite>("iconIngot1");
            UISprite sIngot2 = this.FindInChild<UISprite>("iconIngot2");
            UISprite sIngot3 = this.FindInChild<UISprite>("iconIngot3");

            sIngot1.atlas = sIngot2.atlas = sIngot3.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            sIngot1.spriteName = sIngot2.spriteName = sIngot3.spriteName = 900035u.ToString();

            labelIngot = this.FindInChild<UILabel>("ingot2diam/num");
            labelDiam = this.FindInChild<UILabel>("diam2ingot/num");

            labelIngotExchanged = this.FindInChild<UILabel>("ingotNum");
            labelDiamExchanged = this.FindInChild<UILabel>("diamNum");

            this.FindInChild<Button>("ingot2diam/btnR").onClick = onIngot2DiamBtnR;
            this.FindInChild<Button>("ingot2diam/btnA").onClick = onIngot2DiamBtnA;
            this.FindInChild<Button>("diam2ingot/btnR").onClick = onDiam2IngotBtnR;
            this.FindInChild<Button>("diam2ingot/btnA").onClick = onDiam2IngotBtnA;

            btnExchangeDiam = this.FindInChild<Button>("btnExchangeDiam");
            btnExchangeDiam.onClick = onBtnExchangeDiam;
            btnExchangeIngot = this.FindInChild<Button>("btnExchangeIngot");
            btnExchangeIngot.onClick = onBtnExchangeIngot;
            

            this.FindInChild<Button>("btn_close").onClick = (o) => {

                CloseView();

            };


        }

        void onBtnExchangeIngot(GameObject go)
        {
            // Sends the diamond amount currently chosen; UInt32.Parse throws if the label holds
            // anything other than an unsigned integer.
            Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Diam2Ingot, UInt32.Parse(labelDiam.text));
        }

        void onBtnExchangeDiam(GameObject go)
        {
            Singleton<RedPacketReplayControl>.Instance.Exchange(RedPacketReplayControl.ExchangeType.Ingot2Diam, UInt32.Parse(labelIngot.text));            
        }

        #region Register

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();

            Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();

            Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        #endregion Register

        #region Update

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Fortune changes from the role mode and ingot changes from the red packet mode both
            // refresh the same balance display.
            if (sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance)
            {
                if (code == Com.Game.Module.Role.RoleMode.Instance.UPDATE_FORTUNE)
                {
                    updateMoney();
                }
            }
            else if (sender == Singleton<RedPacketReplayMode>.Instance)
            {
                if (code == RedPacketReplayMode.UPDATE_INGOT)
                {
                    updateMoney();
                }
                else if (code == RedPacketReplayMode.UPDATE_EXCHANGE_SUCCESS)
                {

                    // The callback is skipped when the exchange still leaves fewer ingots than
                    // INGOT_LIMIT_MIN.
                    if (ExchangeCallBack != null && Singleton<RedPacketReplayMode>.Instance.Ingot>=RedPacketReplayMode.INGOT_LIMIT_MIN)
                    {
                        ExchangeCallBack.Invoke(null);
                    }
                }
                else if (code == RedPacketReplayMode.UPDATE_INGOT_EXCHANGE_LEFT)
                {
                    // The chosen diamond amount may not exceed either the diamonds owned or the
                    // server's remaining exchange allowance. For example, with 500 diamonds, an
                    // allowance of 300 and a label showing 400, the label drops to 300.
                    UInt64 canAvail = Math.Min(MeVo.instance.diamond, Singleton<RedPacketReplayMode>.Instance.IngotExchangeLeft);
                    if (UInt32.Parse(labelDiam.text) > canAvail)
                    {
                        labelDiam.text = canAvail.ToString();

                        updateExchanged();
                    }
                }
            }

            
        }

        #endregion Update
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            updateMoney();

            updateExchanged();

            // Also applied in updateMoney; this makes the flag take effect on every open.
            btnExchangeDiam.isEnabled = canExchangeDiam;
        }

        void updateExchanged()
        {
            UInt32 ingot = UInt32.Parse(labelIngot.text);
            // For example, 100 ingots show 95 diamonds, because Math.Floor drops the fraction.
            float tax = ingot * (1 - 0.05f);//0.95

            labelDiamExchanged.text = Math.Floor(tax).ToString();

            UInt32 propInList = UInt32.Parse(labelDiam.text);
            // Diamonds convert one to one, so the ingot result is the chosen diamond amount.
            labelIngotExchanged.text = propInList.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            ExchangeCallBack = null;
        }

        void updateMoney()
        {
            labelDiamHas.text = MeVo.instance.diamond.ToString();
            labelIngotHas.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();

            btnExchangeDiam.isEnabled = canExchangeDiam;
            // Diamond-to-ingot conversion is enabled only when the player owns at least
            // INGOT_LIMIT_MIN diamonds.
            btnExchangeIngot.isEnabled = MeVo.instance.diamond >= RedPacketReplayMode.INGOT_LIMIT_MIN;
        }

        #region Handler

        void onDiam2IngotBtnA(GameObject go)
        {
            setLabelInfo(labelDiam, true);
        }

        void onDiam2IngotBtnR(GameObject go)
        {
            setLabelInfo(labelDiam, false);
        }

        void onIngot2DiamBtnA(GameObject go)
        {
            setLabelInfo(labelIngot, true);
        }

        void onIngot2DiamBtnR(GameObject go)
        {
            setLabelInfo(labelIngot, false);
        }

        /// <summary>
        /// Both amount labels share this handler. The diamond label is capped by min(diamonds,
        /// IngotExchangeLeft) and the ingot label by the ingots held. Adding moves up by 100 but
        /// never past that cap; for example, 300 with a cap of 350 becomes 350. Subtracting never
        /// goes below 100; for example, 150 becomes 100.
        /// </summary>
        void setLabelInfo(UILabel label, bool isAdd=true)
        {
            UInt64 canUse = label == labelDiam ? MeVo.instance.diamond : Singleton<RedPacketReplayMode>.Instance.Ingot;//可用结果

            canUse = label == labelDiam ? Math.Min(canUse, Singleton<RedPacketReplayMode>.Instance.IngotExchangeLeft) : canUse;

            UInt32 now = UInt32.Parse(label.text);
            if (isAdd)
            {
                label.text = Math.Min(now + RedPacketReplayMode.INGOT_LIMIT_MIN, canUse).ToString();
            }
            else
            {
                // The int cast keeps now − 100 from wrapping around when now is below 100.
                label.text = Math.Max((int)now - RedPacketReplayMode.INGOT_LIMIT_MIN, RedPacketReplayMode.INGOT_LIMIT_MIN).ToString();
            }

            updateExchanged();
        }

        #endregion Handler

        #region OpenView

        public override void OpenView()
        {
            UnityEngine.Debug.LogError("请用Open(bool)");
        }

        /// <summary>
        /// The flag is stored before base.OpenView, because HandleAfterOpenView reads it during the
        /// open.
        /// </summary>
        public void Open(bool canExchangeDiam=true)
        {
            this.canExchangeDiam = canExchangeDiam;
            base.OpenView();
        }

        #endregion OpenView

        #endregion Function
    }
}
