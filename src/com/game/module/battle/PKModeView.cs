/*
 * Lets the player pick PK mode 1 or 2 from a dropdown and shows the current mode. Clicking the
 * mode label toggles the tips panel. Choosing an item calls RoleMode.SetPKMode and closes the
 * panel. The label and highlight refresh when the view opens and when RoleMode reports code 8888.
 * TryOpen shows the view only on maps whose choice_pk is nonzero.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.battle
{
    public class PKModeView : BaseView<PKModeView>, BattleViewNode
    {
        private UIWidgetContainer btnMode;
        private UIWidgetContainer btnhp;
        private UIWidgetContainer btnGongHui;
        private GameObject tips;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        private UILabel labMode;

        private GameObject select;

        protected override void Init()
        {
            tips = FindChild("tips");
            tips.SetActive(false);
            // The same lab_mode child serves as both the toggle button and the mode label.
            btnMode = FindInChild<UIWidgetContainer>("lab_mode");
            btnMode.onClick = OnOpenMode;
            labMode = FindInChild<UILabel>("lab_mode");
            select = FindChild("tips/select");
            btnhp = FindInChild<UIWidgetContainer>("tips/grid/item1");
            // Item 1 sets mode 1 and item 2 sets mode 2; the label updates only after RoleMode
            // reports the change.
            btnhp.onClick = OnHePing;
            btnGongHui = FindInChild<UIWidgetContainer>("tips/grid/item2");
            btnGongHui.onClick = OnGongHui;
        }

        protected override void HandleAfterOpenView()
        {
            SetModeText();
        }

        void OnOpenMode(GameObject obj)
        {
            tips.SetActive(!tips.activeSelf);
        }

        void OnHePing(GameObject obj)
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.SetPKMode(1);
            tips.SetActive(false);
        }

        void OnGongHui(GameObject obj)
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.SetPKMode(2);
            tips.SetActive(false);
        }

        public void SetModeText()
        {
            int pkMode = (int) com.game.vo.MeVo.instance.pkMode;
            if (pkMode == 1)
            {
                // The highlight is moved in world space onto the chosen item.
                select.transform.position = btnhp.transform.position;
                labMode.text = LanguageManager.GetWord("PKModeView_100");
            }
            else if (pkMode == 2)
            {
                select.transform.position = btnGongHui.transform.position;
                labMode.text = LanguageManager.GetWord("PKModeView_200");
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // On maps where PK choice is off, the view is closed and the caller is told it was not
            // opened.
            if (com.game.MapParser.Instance.MapVo.choice_pk == 0)
            {
                CloseView();
                return false;
            }

            OpenView();
            return true;

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }


        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            if (code == 8888)
            {
                SetModeText();
            }
        }
    }
}
