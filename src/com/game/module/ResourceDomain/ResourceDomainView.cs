/*
 * Drives the main resource-domain screen: it builds one ResourceTowerItem per tower slot under
 * Panel1/right and wires the worker counter and the level-reward button. It also attaches the
 * tower-details and level-reward sub-views to this prefab's Panel2 and Panel3 objects. While open,
 * ResourceDomainMode's dataUpdated events redraw it: code 0 rebinds every tower, code 10 refreshes
 * only the countdown text, and code 3 redraws the worker count. Update polls the mode each frame
 * to show or hide the reward tip. Closing this view also closes both sub-views.
 */
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.cmd;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.vo;


namespace com.game.module.ResourceDomain
{
    class ResourceDomainView : BaseView<ResourceDomainView>
    {
        private Button btnWorkerAdd;
        private UILabel txtWorerNum;

        private UISprite lvRewardTips;

        private ResourceTowerItem[] towerGoArr;//塔

        public ResourceDomainView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/ResourceDomain/ResourceDomainView.assetbundle";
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
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 191;
            }
        }

        public void OpenView(bool waitingData = true)
        {
            base.OpenView();
        }

        protected override void Init()
        {
            FindChild("Panel1").SetActive(true);
            this.FindInChild<Button>("Panel1/rule").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            this.FindInChild<Button>("Panel1/btn_close").onClick = (o) =>
            {
                CloseView();
            };

            Transform right = FindChild("Panel1/right").transform;
            // One slot per configured domain; only as many as the "right" container has children
            // get a component, so with fewer children the tail entries stay null and the loops
            // over towerGoArr skip them.
            towerGoArr = new ResourceTowerItem[Singleton<ResourceDomainMode>.Instance.SysDomainCount];
            for (int i = 0; i < System.Math.Min(right.childCount, towerGoArr.Length); i++)
            {
                towerGoArr[i] = right.GetChild(i).gameObject.AddMissingComponent<ResourceTowerItem>();
                // ResourceTowerItem.SetData parses this name as a uint to look up its domain info,
                // so the name must stay numeric; slot 0 becomes "1", slot 1 becomes "2", and so
                // on.
                towerGoArr[i].gameObject.name = (i+1).ToString() ;
                towerGoArr[i].Init();
            }

            btnWorkerAdd = this.FindInChild<Button>("Panel1/left/worker/add");
            txtWorerNum = this.FindInChild<UILabel>("Panel1/left/worker/txt");
            btnWorkerAdd.onClick = OnWorkerAddClick;

            lvRewardTips = this.FindInChild<UISprite>("Panel1/left/lvReward/tips");
            NGUITools.SetActive(lvRewardTips, false);
            UISprite icon = this.FindInChild<UISprite>("Panel1/left/lvReward/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas(AtlasName.CommonIcon.ToString());
            icon.spriteName = "900115";
            this.FindInChild<Button>("Panel1/left/lvReward").onClick = (e) =>
            {
                Singleton<ResourceDomainLvRewardView>.Instance.OpenView();
            };


            //塔详细界面
            Singleton<ResourceTowerDetailsView>.Instance.gameObject = FindChild("Panel2");
            Singleton<ResourceTowerDetailsView>.Instance.gameObject.SetActive(false);

            //等级奖励界面
            Singleton<ResourceDomainLvRewardView>.Instance.gameObject = FindChild("Panel3");
            Singleton<ResourceDomainLvRewardView>.Instance.gameObject.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance)
            {
                if (code == 0)
                {
                    
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceDomainMode>.Instance)
            {
                if (code == 0)
                {
                    ShowAllTower();
                }
                else if (code == 10)
                {
                    // Code 10 only redraws the remaining-time text from each slot's current data,
                    // without calling SetData again.
                    for (int i = 0; i < towerGoArr.Length; i++)
                    {
                        if (towerGoArr[i] != null)
                            towerGoArr[i].UpdateTime();
                    }
                }
                else if (code == 3)
                {
                    ShowWorker();
                }
            }
        }

        /// <summary>界面打开时做的操作</summary>
        protected override void HandleAfterOpenView()
        {
            ShowWorker();
            ShowAllTower();
        }
        
        /// <summary>
        /// Pairs mode list entry i with slot i. A slot with no matching entry keeps whatever it
        /// showed before; for example, with 5 slots and 3 entries, slots 3 and 4 are left
        /// unchanged.
        /// </summary>
        private void ShowAllTower()
        {
            for (int i = 0; i < towerGoArr.Length; i++)
            {
                //参数和数组一一对应
                if (i < Singleton<ResourceDomainMode>.Instance.list.Count && towerGoArr[i] != null)
                {
                    towerGoArr[i].SetData(Singleton<ResourceDomainMode>.Instance.list[i]);
                }
            }
        }

        private void ShowWorker()
        {
            // Renders the worker count as used over total, for example workerNum 2 and
            // totalWorkerNum 5 give "2/5".
            txtWorerNum.text = string.Format("{0}/{1}", Singleton<ResourceDomainMode>.Instance.workerNum, Singleton<ResourceDomainMode>.Instance.totalWorkerNum);
        }

        private void OnWorkerAddClick(GameObject go)
        {
            // Only sends the request; the label changes when the mode raises code 3 or the view is
            // opened again.
            Singleton<ResourceDomainControl>.Instance.BuyWorker(0, 0);
        }

        /// <summary>
        /// The sub-views live inside this view's objects, so their Clear is forwarded from here.
        /// </summary>
        public override void Clear()
        {
            Singleton<ResourceTowerDetailsView>.Instance.Clear();
            Singleton<ResourceDomainLvRewardView>.Instance.Clear();
        }

        /// <summary>
        /// Closes both sub-views so neither is left open after the screen that hosts them is gone.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<ResourceTowerDetailsView>.Instance.CloseView();
            Singleton<ResourceDomainLvRewardView>.Instance.CloseView();
        }

        public override void Update()
        {
            // The tip's visibility is polled every frame instead of being driven by an event, so
            // it follows LvRewardTips with at most one frame of delay.
            NGUITools.SetActive(lvRewardTips, Singleton<ResourceDomainMode>.Instance.LvRewardTips);
        }
    }
}
