/*
 * Ties a tab's title, toggle, view and panel id together and shows the toggle only while
 * GameConfig reports that panel's function as open; CheckIsOpen runs on construction and can be
 * called again later.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.PrimordialSpirit
{
    public class TabItem
    {
        public string title;
        public UIToggle tabBtn;
        public IView view;
        public int panelId;

        public TabItem(string title,UIToggle tabBtn,IView view,int panelId)
        {
            this.title = title;
            this.tabBtn = tabBtn;
            this.panelId = panelId;
            this.view = view;
            CheckIsOpen();
        }

        public void CheckIsOpen()
        {
            tabBtn.SetActive(GameConfig.isFuncOpen(panelId));
        }
    }
}
