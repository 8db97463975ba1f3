/*
 * Displays the blessing event panel: the bonus from each source, total experience and remaining
 * blessing time, all read from the GoddessLightMode singleton. While registered, it listens to the
 * mode's dataUpdated event, refreshing the bonus labels on UPDATE_INFO and the experience label on
 * UPDATE_EXP. On opening it refreshes everything and starts a per-second time refresh. After 60
 * seconds it sends the player to the event area and closes; closing cancels both timers. The pray
 * button either reports why nothing can be done or walks the player to the area, then closes the
 * panel.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.u3d.bases.loader;
using System;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightView : BaseView<GoddessLightView>
    {
        private UILabel labelAddGodness;
        private UILabel labelAddPet;
        private UILabel labelAddMount;
        private UILabel labelAddCouple;
        private UILabel labelAddLv;
        private UILabel labelTime;
        private UILabel labelExp;

        public override string url
        {
            get { return "UI/GodnessLight/GodnessLightView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 161; }
        }

        protected override void Init()
        {
            labelAddGodness = FindInChild<UILabel>("addGodness");
            labelAddPet = FindInChild<UILabel>("addPet");
            labelAddMount = FindInChild<UILabel>("addMount");
            labelAddCouple = FindInChild<UILabel>("addCouple");
            labelAddLv = FindInChild<UILabel>("addLv");
            labelTime = FindInChild<UILabel>("time");
            // The time label starts inactive; updateGoldnessLeftTime1 still writes its text.
            NGUITools.SetActive(labelTime, false);
            labelExp = FindInChild<UILabel>("exp");

            FindInChild<Button>("btnClose").onClick = (UnityEngine.GameObject o) =>
            {
                CloseView();
            };
            FindInChild<Button>("btnPray").onClick = onPray;
            // The rule link opens the shared rules window keyed by this panel's panelID.
            FindInChild<UIWidgetContainer>("rule").onClick = (UnityEngine.GameObject o) =>
             {
                 RulesView.instance.ShowWindow(panelID,null);
             };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        { 
            // Events from any other sender are ignored, as are the UPDATE_STATE and
            // UPDATE_BLESS_STATE codes.
            if (sender == Singleton<GoddessLightMode>.Instance)
            {
                if (code == GoddessLightMode.UPDATE_EXP)
                {
                        this.updateExp();
                }
                else if (code == GoddessLightMode.UPDATE_INFO)
                {
                    updateAddInfo();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.updateAddInfo();
            this.updateExp();
            this.updateGoldnessLeftTime1();

            // Both timers are cancelled by method name in HandleBeforeCloseView, so the names
            // there must match these callbacks.
            vp_Timer.In(1, updateGoldnessLeftTime1, 1000000000, null);
            vp_Timer.In(60, godnessLightGoArea);
        }

        private void godnessLightGoArea()
        {
            Singleton<GoddessLightMode>.Instance.GoArea();
            CloseView();
        }
      

        private void updateAddInfo()
        {
            // Each label shows 0 when the player lacks that source, otherwise the value from
            // GetAdd for the current event type.
            this.labelAddGodness.text = (Singleton<GoddessLightMode>.Instance.HasGodnessAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Godness) : 0).ToString();
            labelAddMount.text = (Singleton<GoddessLightMode>.Instance.HasMountAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Mount) : 0).ToString();
            labelAddPet.text = (Singleton<GoddessLightMode>.Instance.HasLegendPetAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.LegendPet) : 0).ToString();
            labelAddCouple.text = (Singleton<GoddessLightMode>.Instance.HasCoupleAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Couple) : 0).ToString();
            labelAddLv.text = (Singleton<GoddessLightMode>.Instance.HasLvAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Lv) : 0).ToString();
        }

        private void updateExp()
        {
            this.labelExp.text = LanguageManager.GetWord("GoddessLightView_100") + Singleton<GoddessLightMode>.Instance.exp;
        }

        private void updateGoldnessLeftTime1()
        {
            // A Special event shows no countdown; otherwise blessLeftTime is formatted as minutes
            // and seconds.
            if (Singleton<GoddessLightMode>.Instance.type != GoddessLightMode.Type.Special)
            {
                labelTime.text = LanguageManager.GetWord("GoddessLightView_200") + TimeUtil.GetTimeMmss((int)Singleton<GoddessLightMode>.Instance.blessLeftTime);
            }
            else 
            {
                labelTime.text = String.Empty;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("updateGoldnessLeftTime1");
            vp_Timer.CancelAll("godnessLightGoArea");
        }

        private void onPray(UnityEngine.GameObject go)
        {
            // Checks run in order. An active blessing or an event that has not begun each show a
            // message; otherwise a player outside the area is sent there. The panel closes in
            // every case.
            if (Singleton<GoddessLightMode>.Instance.IsBlessBegin())
            {
                MessageManager.Show(LanguageManager.GetWord("GoddessLightView_300"));
            }
            else if (!Singleton<GoddessLightMode>.Instance.IsBegin())
            {
                MessageManager.Show(LanguageManager.GetWord("GoddessLightView_400"));
            }
            else if (!Singleton<GoddessLightMode>.Instance.IsInArea())
            {
                Singleton<GoddessLightMode>.Instance.GoArea();
            }
            CloseView();
        }
        
    }
}
