/*
 * Shows a popup with the details of one tower. OpenView(PResource) stores the tower data, its
 * domain info and the config for its current level, then opens the view. HandleAfterOpenView draws
 * the name, the experience bar and one ResourceTowerRewardItem per starList entry. The caller must
 * set ResPic before opening, because it is read as the tower sprite. The view is not destroyed on
 * close and uses NoneLayer, since its object is Panel2 of the main resource-domain view. On a mode
 * code 0 it reloads its data by resId, closes if the state is 1, and feeds the new data to every
 * reward row.
 */
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.data;
using com.game.Public.Confirm;
using com.game.cmd;


namespace com.game.module.ResourceDomain
{
    class ResourceTowerDetailsView : BaseView<ResourceTowerDetailsView>
    {
        private UISlider slider;
        private UILabel txtName;
        private UILabel txtPrice;
        private UILabel txtExp;
        private UISprite spTower;
        private Button btnRefresh;//刷新

        private PResource data;
        private DomainInfo info;
        private SysResourceDomainLvlVo sysLvVo;
        private ResourceTowerRewardItem[] rewardArr;
        public string ResPic = string.Empty;

        public override bool isDestroy
        {
            get { return false; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool IsShowMoney
        {
            get { return false; }
        }

        protected override void Init()
        {
            //关闭
            this.FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            slider = this.FindInChild<UISlider>("panelBG/left/slider");
            txtExp = this.FindInChild<UILabel>("panelBG/left/slider/num");
            txtName = this.FindInChild<UILabel>("panelBG/left/name");
            spTower = this.FindInChild<UISprite>("panelBG/left/icon");

            txtPrice = this.FindInChild<UILabel>("panelBG/right/refresh/price");
            btnRefresh = this.FindInChild<Button>("panelBG/right/refresh/btn");
            btnRefresh.onClick = OnRefreshClick;
        }

        public void OpenView(PResource _data)
        {
            if (_data == null)
            {
                // A null argument leaves the view closed, and any previously stored data stays in
                // place.
                return;
            }
            data = _data;
            info = Singleton<ResourceDomainMode>.Instance.GetDomainInfo(this.data.resId);
            sysLvVo =BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>((uint)data.lvl);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            spTower.spriteName = ResPic;
            spTower.MakePixelPerfect();
            //如果打开之前data为null,则设置一个默认值为1
            txtName.text = string.Format("{0}Lv.{1}", info.name, data == null ? 1 : data.lvl);
            // The float cast avoids integer division; for example, exp 30 against a level
            // threshold of 120 gives 0.25.
            slider.value = (float)data.exp / (1.0f * sysLvVo.exp);
            txtExp.text = string.Format("{0}/{1}", data.exp, sysLvVo.exp);
            //无下一等级时
            if (BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>((uint)(data.lvl + 1)) == null)
            {
                txtExp.text = LanguageManager.GetWord("ResourceTowerDetailsView_100");
            }
            //奖励数据配置
            UITable table = this.FindInChild<UITable>("panelBG/right/Table");
            // Each starList entry gets one row. Existing table children are reused, further rows
            // are cloned from child 0, and surplus children are hidden. For example, 3 entries
            // with 2 children reuse children 0 and 1 and clone a third row; 1 entry with 2
            // children hides child 1. The table needs at least one child to clone from.
            rewardArr = new ResourceTowerRewardItem[data.starList.Count];
            for (int i = 0; i < rewardArr.Length; i++)
            {
                if (i < table.transform.childCount)
                {
                    rewardArr[i] = table.transform.GetChild(i).gameObject.AddMissingComponent<ResourceTowerRewardItem>();
                }
                else
                {
                    rewardArr[i] = NGUITools.AddChild(table.gameObject, table.transform.GetChild(0).gameObject).AddMissingComponent<ResourceTowerRewardItem>();
                }
                rewardArr[i].gameObject.name = i + "";
                rewardArr[i].gameObject.SetActive(true);
                rewardArr[i].Init();
                rewardArr[i].SetData(data, data.starList[i]);
            }
            for (int i = rewardArr.Length; i < table.transform.childCount; i++)
            {
                table.transform.GetChild(i).gameObject.SetActive(false);
            }
            table.Reposition();
            // The refresh price shown is the first diam value of price entry 4762.
            txtPrice.text = BaseDataMgr.instance.GetDataById<SysPriceVo>(4762u).diam[0] + "";
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated -= DataUpdated;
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
                    // The resource is fetched again by resId, so later reads use the mode's
                    // current object and not the one passed to OpenView.
                    data = Singleton<ResourceDomainMode>.Instance.GetPResource(data.resId);
                    if (this.data.state==1)
                    {
                        CloseView();
                    }
                    // rewardArr was sized when the view opened, so the refreshed starList must
                    // have at least that many entries.
                    for (int i = 0; i < rewardArr.Length; i++)
                    {
                        rewardArr[i].SetData(data, data.starList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Sends Request4 for the tower shown; the popup is redrawn only by the code 0 handler in
        /// DataUpdated.
        /// </summary>
        private void OnRefreshClick(GameObject go)
        {
            Singleton<ResourceDomainControl>.Instance.Request4(data.resId);
        }
    }
}
