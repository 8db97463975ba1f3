/*
 * Shows a paged list of help entries from guild members, built from
 * ResourceDomainMode.ResourceHelpList. Opening the view requests page 1 and shows WaitingView. A
 * dataUpdated event with code 11 hides the waiting view again, closes this view if the player has
 * no guild, and otherwise appends one row per entry. Each row's send button issues Request11 for
 * that row's role and resource and then hides the row. The "z" object at the end of the grid loads
 * further pages, and it is shown only while pages remain.
 */
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.module.ResourceDomain;
using PCustomDataType;

namespace Com.Game.Module.ResourceDomain
{
    public class ResourceGuildHelpView : BaseView<ResourceGuildHelpView>
    {
        public Button btnClose;

        private GameObject scrHelpItemObj;
        private UIGrid scrHelplistGrid;

        private GameObject scrHelpMore;

        private float nextShowTipsTime;

       

        public ResourceGuildHelpView() { }

        public override string url
        {
            get
            {
                return "UI/ResourceDomain/ResourceGuildHelpView.assetbundle";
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
            get { return false; }
        }
        public override int panelID
        {
            get
            {
                return 235;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
        }
        protected override void Init()
        {
            this.btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = CloseOnClick;
            scrHelplistGrid = this.FindInChild<UIGrid>("helplist/ScrollView/Grid");
            // The "item" child serves as a hidden template that every row is cloned from, so it
            // must stay inactive and must not itself be treated as a row.
            scrHelpItemObj = NGUITools.FindChild(scrHelplistGrid.gameObject, "item");
            scrHelpItemObj.SetActive(false);
            scrHelpMore = FindChild("helplist/ScrollView/Grid/z");
            scrHelpMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Update()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        public override void OpenView()
        {
            base.OpenView();  
        }

        protected override void HandleAfterOpenView()
        {
            // The first page is requested with an explicit 1. AddMoreOnClick calls the same method
            // with no argument to get the following page.
            Singleton<ResourceDomainMode>.Instance.GetMoreResourceHelpInof(1);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();    
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceDomainMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
        }


        /// <summary>
        /// There is no sender check, so a code 11 from this dataUpdated event is acted on whatever
        /// its origin; every other code is ignored.
        /// </summary>
        private void UpdateGuildIdChangedHandle(object sender, int type)
        {
            if (type == 11)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                // A guildId of 0 closes the view before any rows are built.
                if (MeVo.instance.guildId == 0)
                {
                    CloseView();
                    return;
                }
                if (IsOpened)
                {
                    UpdateResourceHelpList();
                }
            }
        }

        private void UpdateResourceHelpList()
        {
            if (Singleton<ResourceDomainMode>.Instance.ResourceHelpList==null)
            {
                return;
            }
            // Each value in ResourceHelpList holds several entries, and every entry gets its own
            // row. Existing rows are never removed, so each new page is added after the rows
            // already shown.
            foreach (var item in Singleton<ResourceDomainMode>.Instance.ResourceHelpList)
            {
                foreach (var helpRes in item.Value)
                {
                    GameObject helpRow = NGUITools.AddChild(scrHelplistGrid.gameObject, scrHelpItemObj);
                    helpRow.SetActive(true);
                    NGUITools.FindInChild<UILabel>(helpRow, "labname").text = helpRes.name;
                    // The localized format is filled with the entry's star, its domain's name
                    // looked up by resId, and its level, in that order.
                    NGUITools.FindInChild<UILabel>(helpRow, "resname").text =
                        string.Format(LanguageManager.GetWord("ResourceGuildHelpView_100"),
                                      helpRes.star, Singleton<ResourceDomainMode>.Instance.GetDomainInfo(helpRes.resId).name, helpRes.lvl); 
                    //协助的玩家id
                    ulong roleId = helpRes.roleId;
                    // Copied into locals so that each row's click handler keeps its own role and
                    // resource ids.
                    byte resId = helpRes.resId;
                    NGUITools.FindInChild<Button>(helpRow, "btn_send").onClick = o =>
                    {
                        //自己不可进行求助
                        if (MeVo.instance.Id == roleId) return;
                        // The row is only deactivated, not destroyed, and the grid is repositioned
                        // so the remaining rows close the gap.
                        Singleton<ResourceDomainControl>.Instance.Request11(roleId, resId);
                        helpRow.SetActive(false);
                        scrHelplistGrid.Reposition();
                    };
                }
            }
            // The "more" entry is shown while the current page is below the maximum: page 2 of 3
            // shows it, page 3 of 3 hides it.
            scrHelpMore.SetActive(Singleton<ResourceDomainMode>.Instance.RHelpNowPage <
                                                Singleton<ResourceDomainMode>.Instance.RHelpMaxPage);
            // The consumed entries are cleared so that the next code 11 adds only newly fetched
            // ones, not rows that are already on screen.
            Singleton<ResourceDomainMode>.Instance.ResourceHelpList.Clear();
            scrHelplistGrid.Reposition();
        }

        public void AddMoreOnClick(GameObject g)
        {
            Singleton<ResourceDomainMode>.Instance.GetMoreResourceHelpInof();
        }
    }
}
