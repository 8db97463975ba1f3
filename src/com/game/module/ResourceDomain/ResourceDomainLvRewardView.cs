/*
 * Lists every SysResourceDomainReward entry as a row in a scrolled grid, each showing up to four
 * reward items and a claim button. Rows already under the grid are reused, and extra rows are
 * cloned from the first child. Each GirdItem works out its button state from ResourceDomainMode's
 * claimed list and TotalLv. A click sends Request9 with the row's unikey, and the row refreshes
 * only when the mode later raises code 8 carrying that unikey, which the view hears through the
 * handler added in RegisterUpdateHandler.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.ResourceDomain;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.ResourceDomain
{
    class ResourceDomainLvRewardView : BaseView<ResourceDomainLvRewardView>
    {

        private UIGrid grid;
        private List<GirdItem> GirdItemList = new List<GirdItem>();

        public ResourceDomainLvRewardView() : base()
        {

        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick =
                (o) => { this.CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            var resourceDomainRewardList = BaseDataMgr.instance.GetDataListByType<SysResourceDomainReward>();
            GameObject parent = this.FindChild("scrollview/grid");
            // The first child is the row template, so the grid needs at least one child in the
            // prefab or GetChild(0) throws. Example: with 3 existing children and 5 entries, rows
            // 0–2 are reused and rows 3–4 are cloned from child 0.
            GameObject gridItem = parent.transform.GetChild(0).gameObject;
            for (int i = 0; i < resourceDomainRewardList.Count; i++)
            {
                GameObject go = null;
                if (i < parent.transform.childCount)
                {
                    go = parent.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = parent.AddChild(gridItem);
                }

                GirdItem item = new GirdItem();
                GirdItemList.Add(item);
                item.SetInfo(go, resourceDomainRewardList[i]);
            }

            // Reposition must run after the loop so that newly cloned rows are laid out with the
            // rest.
            grid = parent.GetComponent<UIGrid>();
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            // Other senders can share the same event signature, so only events raised by the mode
            // singleton are handled.
            if (sender == Singleton<ResourceDomainMode>.Instance)
            {
                switch (code)
                {
                    case 8:
                        foreach (var item in GirdItemList)
                        {
                            // param must be a boxed ushort, because unboxing any other type throws
                            // InvalidCastException. The inner break stops at the first row whose
                            // unikey matches.
                            if (item.info.unikey == (ushort)param)
                            {
                                item.updateBtn();
                                break;
                            }
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// Binds one grid row to one reward entry and keeps a reference to both, so it can redraw
        /// its button when a claim event arrives.
        /// </summary>
        class GirdItem
        {
            public GameObject gameObject;
            public SysResourceDomainReward info;

            private UILabel desc;
            private Button btn_get;
            private UISprite ok;

            private List<ItemContainer> itemContainerList = new List<ItemContainer>();

            public void SetInfo(GameObject go, SysResourceDomainReward info)
            {
                gameObject = go;
                this.info = info;

                // Naming the row by unikey makes each row's GameObject tell which reward it shows.
                gameObject.name = info.unikey.ToString();

                InitItems();
            }

            private void InitItems()
            {
                desc = gameObject.FindInChild<UILabel>("desc");
                // unikey is also the level the reward needs, and it fills the localized
                // description format.
                desc.text = string.Format(LanguageManager.GetWord("ResourceDomainLvRewardView_100"), info.unikey);
                btn_get = gameObject.FindInChild<Button>("btn_get");
                btn_get.InitView();
                btn_get.onClick = GetAward;
                ok = gameObject.FindInChild<UISprite>("Ok");
                // There are exactly four slots, "items/0" to "items/3". Each reward entry is an
                // [id, count] pair, entries past the fourth are not shown, and slots past
                // reward.Length are hidden.
                for (int i = 0; i < 4; i++)
                {
                    var item = gameObject.FindChild("items/" + i);
                    if (i < info.reward.Length)
                    {
                        SetItemContainer(item, info.reward[i][0], info.reward[i][1]);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }

                updateBtn();
            }

            /// <summary>
            /// Picks one of three states. If the reward is already claimed, the button and
            /// description are hidden and the Ok sprite is shown. If it is reachable, the button is
            /// enabled. Otherwise it is shown but disabled. Example: with TotalLv 20 and unikey 15
            /// not yet claimed, the button is enabled; with unikey 25 it is disabled.
            /// </summary>
            public void updateBtn()
            {
                bool getted = false;

                if (Singleton<ResourceDomainMode>.Instance.getedLvRewardList.IndexOf((ushort)info.unikey) != -1)
                {
                    getted = true;
                }
                else if (Singleton<ResourceDomainMode>.Instance.TotalLv >= info.unikey)
                {
                    btn_get.label.text = LanguageManager.GetWord("ResourceDomainLvRewardView_200");
                    btn_get.isEnabled = true;
                }
                else
                {
                    btn_get.label.text = LanguageManager.GetWord("ResourceDomainLvRewardView_300");
                    btn_get.isEnabled = false;
                }

                btn_get.SetActive(!getted);
                desc.SetActive(!getted);
                ok.SetActive(getted);
            }

            private void SetItemContainer(GameObject go, uint id, uint count)
            {
                go.SetActive(true);

                // AddMissingComponent reuses the container already on a reused row instead of
                // stacking a second one.
                ItemContainer itemContainer = go.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                itemContainer.setGoods(id);
                itemContainer.setItemCount(count);
                itemContainer.updateGoodsSprite();
                itemContainer.SetActive();
                itemContainerList.Add(itemContainer);
            }

            /// <summary>
            /// Only sends the request; the UI stays unchanged until the code 8 event reaches
            /// dataUpdatedWithParam.
            /// </summary>
            private void GetAward(GameObject obj)
            {
                Singleton<ResourceDomainControl>.Instance.Request9((ushort)info.unikey);
            }
        }
    }
}
