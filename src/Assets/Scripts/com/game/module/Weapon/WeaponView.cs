/*
 * Hosts the weapon window: a list of the player's job weapons on the right, and four tab toggles
 * that switch between four sub-panels sharing the WeaponSubView interface. OnSubViewChange shows
 * one panel, hides the rest, points subView at it and then builds the list, which selects its
 * first row. The selected weapon reaches the active panel through updateInfo, which also stores it
 * in curSelectVo so a tab switch can replay it. WeaponModel and GoodsMode events are subscribed in
 * RegisterUpdateHandler and removed in CancelUpdateHandler. They refresh list rows, the selected
 * weapon or the active panel's materials.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Weapon
{
    public class WeaponView : BaseView<WeaponView>
    {
        private UIToggle huanwuToggle;
        private UIToggle duanzaoToggle;
        private UIToggle lianhunToggle;
        private UIToggle shiwuToggle;

        private WeaponSubViewType subViewType;
        private WeaponHuanWu huanwuPanel;
        private WeaponDuanZao duanzaoPanel;
        private WeaponRefine refinePanel;
        private WeaponShiWu shiwuPanel;

        /// <summary>
        /// Pool of list rows reused across rebuilds. updateList only adds to it, and Destroy clears
        /// it.
        /// </summary>
        private List<WeaponItem> cacheList = new List<WeaponItem>();

        private GameObject item;
        /// <summary>
        /// Maps weapon id to its row for the current job. It is null until the first updateList and
        /// after Destroy, and updateList's skip check depends on that.
        /// </summary>
        private Dictionary<uint, WeaponItem> items;
        private UIGrid grid;

        /// <summary>
        /// The job the list was last built for. A rebuild is skipped while the player's job still
        /// equals it.
        /// </summary>
        private byte curJob;
        private WeaponSubView subView;
        /// <summary>
        /// Last weapon sent to subView, replayed into a newly shown panel on a tab switch.
        /// </summary>
        private SysWeaponChangeVo curSelectVo;

        private UILabel title;
        private UISprite hhhd_huanwu;
        /// <summary>
        /// Next Time.time at which the tip sprite's visibility is rechecked.
        /// </summary>
        private float nextShowTipsTime;

        private Button btnRule;
        
        public override string url
        {
            get { return "UI/Weapon/WeaponView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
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
            FindInChild<Button>("btn_close").onClick = cow;//关闭按钮

            btnRule = FindInChild<Button>("rules");
            btnRule.onClick = onRuleClick;

            huanwuToggle = FindInChild<UIToggle>("left/ckb_huanwu");
            hhhd_huanwu = FindInChild<UISprite>("left/ckb_huanwu/tips");
            duanzaoToggle = FindInChild<UIToggle>("left/ckb_duanzao");
            lianhunToggle = FindInChild<UIToggle>("left/ckb_lianhun");
            shiwuToggle = FindInChild<UIToggle>("left/ckb_shiwu");

            title = FindInChild<UILabel>("bg/title_bg/title");

            // All four toggles share one handler. OnSubViewChange tells them apart through
            // UIToggle.current.
            huanwuToggle.onStateChange = duanzaoToggle.onStateChange = lianhunToggle.onStateChange = shiwuToggle.onStateChange = OnSubViewChange;

            huanwuPanel = new WeaponHuanWu();
            duanzaoPanel = new WeaponDuanZao();
            refinePanel = new WeaponRefine();
            shiwuPanel = new WeaponShiWu();
            huanwuPanel.buildView(FindChild("huanwu"));
            duanzaoPanel.buildView(FindChild("duanzao"));
            refinePanel.buildView(FindChild("lianhun"));
            shiwuPanel.buildView(FindChild("shiwu"));
            
            // The template row is hidden, and rows are cloned from it.
            item = NGUITools.FindChild(gameObject, "rightList/grid/item");
            item.SetActive(false);
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "rightList/grid");
            // After each grid reposition the scroll view resets its position.
            grid.onReposition = NGUITools.FindInChild<UIScrollView>(gameObject, "rightList").ResetPosition;

            // This toggle is shown only when GameConfig.isFuncOpen(233) is true.
            lianhunToggle.SetActive(GameConfig.isFuncOpen(233));
        }
        
        /// <summary>
        /// Opens the rules of whichever panel the last toggle selected.
        /// </summary>
        private void onRuleClick(GameObject go)
        {
            subView.popRules();
        }
        
        public override void Update()
        {
            // Throttles the tip check to once a second. For example, a check at 10.2 s sets the
            // next one to 11.2 s.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                NGUITools.SetActive(hhhd_huanwu, Singleton<WeaponModel>.Instance.showActiveTips);
            }

            // Only the visible panel is ticked.
            if (subViewType == WeaponSubViewType.lianhun)
            {
                refinePanel.Update();
            }
            if (subViewType == WeaponSubViewType.shiwu)
            {
                shiwuPanel.Update();
            }
        }

        /// <summary>
        /// Each panel releases its model, the row pool is emptied and items is cleared before the
        /// base teardown.
        /// </summary>
        public override void Destroy()
        {
            huanwuPanel.destoryModel();
            duanzaoPanel.destoryModel();
            refinePanel.destoryModel();
            shiwuPanel.destoryModel();
            cacheList.Clear();
            // With items null, the next updateList rebuilds even if the job is unchanged.
            items = null;
            base.Destroy();
        }

        protected override void HandleAfterOpenView()
        {

        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WeaponModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<WeaponModel>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += GoodsDataUpDated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WeaponModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<WeaponModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= GoodsDataUpDated;
        }
        private void GoodsDataUpDated(object sender, int code)
        {
            // Only the GoodsMode goods-update code reaches the active panel.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                subView.updateMaterial();
            }
        }

        private void DataUpdated(object sender, int code)
        {
            // Code 1 refreshes every row and sends the selected row's weapon to the active panel
            // again.
            if (code == 1)
            {
                foreach (WeaponItem item in items.Values)
                {
                    item.update();
                    if (item.isSelected())
                    {
                        updateInfo(item.getVo());
                    }
                }
            }
            
        }
       
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 0)
            {
                // param must be a boxed uint, since unboxing any other type throws
                // InvalidCastException. An id not in items is ignored.
                uint weaponId = (uint)param;
                foreach (uint id in items.Keys)
                {
                    if (id == weaponId)
                    {
                        updateInfo(items[id].getVo());
                    }
                }
            } 
            
        }

        private void updateInfo(SysWeaponChangeVo vo)
        {
            curSelectVo = vo;
            subView.updateInfo(vo);

        }

        /// <summary>
        /// Rebuilds the weapon list for the player's job by reusing pooled rows, then selects the
        /// first row.
        /// </summary>
        private void updateList()
        {
            byte job = MeVo.instance.job;
            if (job == curJob && items != null)
            {
                return;
            }
            curJob = job;
            //列表数据
            List<SysWeaponChangeVo> jobWeapons = Singleton<WeaponModel>.Instance.getWeaponListByJob(job);
            items = new Dictionary<uint, WeaponItem>();
            int len = jobWeapons.Count;
            int cacheLen = cacheList.Count;
            WeaponItem tmpItem = null;
            //缓存创建
            for (int i = 0; i < len; i++)
            {
                // Row i reuses pooled row i when one exists; otherwise a new clone is added.
                // Example: with 5 pooled rows and 7 weapons, rows 0–4 are reused and 2 are
                // created.
                if (cacheLen> i)
                {
                    //复用
                    tmpItem = cacheList[i];
                }
                else
                {
                    GameObject newItem = NGUITools.AddChild(item.transform.parent.gameObject, item);
                    tmpItem = new WeaponItem(newItem);
                    cacheList.Add(tmpItem);
                }
                 
            }
            // cacheLen is the pool size from before this call, so every previously pooled row is
            // hidden here. Rows needed for this job are shown again in the next loop, and surplus
            // rows stay hidden.
            for(int j = 0; j<cacheLen; j++)
            {
                cacheList[j].setActive(false);
            }

            //数据 list -> cache
                WeaponItem firstItem = null;
            // Rows 0..len-1 are bound in list order. If two weapons share an id, the later one's
            // row replaces the earlier one in items.
            for (int i = 0; i < len; i++)
            {
                SysWeaponChangeVo vo = jobWeapons[i];
                tmpItem = cacheList[i];
                items[vo.id] = tmpItem;
                tmpItem.setActive(true);
                tmpItem.setVo(vo);
                if (firstItem == null) firstItem = tmpItem;
            }

            // A job with no weapons leaves nothing selected.
            if (firstItem != null)
            {
                firstItem.selectItem();
            }

            grid.Reposition();
        }

        /// <summary>
        /// 唤武/炼魂/拾悟切换
        /// </summary>
        /// <param name="state"></param>
        private void OnSubViewChange(bool state)
        {
            // Switching tabs fires this for the toggle being turned off as well, and those calls
            // are ignored.
            if (!state) return;
            if (UIToggle.current == huanwuToggle)
            {
                subViewType = WeaponSubViewType.huanwu;
                duanzaoPanel.Hide();
                refinePanel.Hide();
                shiwuPanel.Hide();
                huanwuPanel.Show();
                subView = huanwuPanel;
                title.text = LanguageManager.GetWord("WeaponView_700");
            }
            else if (UIToggle.current == duanzaoToggle)
            {
                subViewType = WeaponSubViewType.duanzao;
                duanzaoPanel.Show();
                huanwuPanel.Hide();
                refinePanel.Hide();
                shiwuPanel.Hide();
                subView = duanzaoPanel;
                title.text = LanguageManager.GetWord("WeaponView_800");
            }
            else if (UIToggle.current == lianhunToggle)
            {
                subViewType = WeaponSubViewType.lianhun;
                refinePanel.Show();
                huanwuPanel.Hide();
                duanzaoPanel.Hide();
                shiwuPanel.Hide();
                subView = refinePanel;
                title.text = LanguageManager.GetWord("WeaponView_900");
            }
            else if (UIToggle.current == shiwuToggle)
            {
                subViewType = WeaponSubViewType.shiwu;
                refinePanel.Hide();
                huanwuPanel.Hide();
                duanzaoPanel.Hide();
                shiwuPanel.Show();
                subView = shiwuPanel;
                title.text = LanguageManager.GetWord("WeaponView_900");
            }

            // Replays the last selection into the newly shown panel before updateList. On the
            // first switch curSelectVo is null, and the list's first-row selection supplies the
            // weapon instead.
            if (curSelectVo != null)
            {
                updateInfo(curSelectVo);
            }
            updateList();
        }
        /// <summary>
        /// Close-button handler.
        /// </summary>
        private void cow(GameObject e)
        {
            CloseView();
        }
    }
}
