using Assets.Scripts.com.game.module.Joystick;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// The main screen in the world. Its parts are views of their own that get their objects
    /// from this prefab's children; opening or closing the main screen opens or closes the parts
    /// that always show (the function and activity lists open on demand).
    /// </summary>
    public class MainView : BaseView<MainView>
    {
        public Button btnQuit;
        private GameObject roleMenu;

        public override string url
        {
            get { return "UI/Main/MainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.BaseLayer; }
        }

        protected override void Init()
        {
            btnQuit = FindInChild<Button>("btn_quit");
            roleMenu = FindChild("roleMenu");
            Singleton<MainTopLeftView>.Instance.gameObject = FindChild("topleft");
            Singleton<MainTopView>.Instance.gameObject = FindChild("top");
            Singleton<MainTopRightView>.Instance.gameObject = FindChild("topright");
            Singleton<MainLeftView>.Instance.gameObject = FindChild("left");
            Singleton<MainBottomView>.Instance.gameObject = FindChild("bottom");
            Singleton<MainBottomRightView>.Instance.gameObject = FindChild("bottomright");
            Singleton<MainFunctionView>.Instance.gameObject = FindChild("function");
            Singleton<MainActivityListView>.Instance.gameObject = FindChild("activitylist");
            Singleton<MainTopGongNengView>.Instance.gameObject = FindChild("gongneng");
            // The wedding's and the party's parts, shown on their maps only (they hide themselves elsewhere).
            Singleton<com.game.module.marry.MarryMainUI>.Instance.gameObject = FindChild("MarryMainUI");
            Singleton<com.game.module.Party.PartyMainUI>.Instance.gameObject = FindChild("PartyMainUI");
        }

        protected override void HandleAfterOpenView()
        {
            // The city's joystick, under the bottom-left corner as LoveMainView places it.
            Singleton<JoystickView>.Instance.OpenView(FindChild("bottomleft").transform, new Vector3(150, 100));
            // The function list first: MainTopRightView hides its buttons when it opens.
            Singleton<MainFunctionView>.Instance.OpenView();
            Singleton<MainTopLeftView>.Instance.OpenView();
            Singleton<MainTopView>.Instance.OpenView();
            Singleton<MainTopRightView>.Instance.OpenView();
            Singleton<MainLeftView>.Instance.OpenView();
            Singleton<MainBottomView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.OpenView();
            Singleton<com.game.module.marry.MarryMainUI>.Instance.OpenView();
            Singleton<com.game.module.Party.PartyMainUI>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<JoystickView>.Instance.CloseView();
            Singleton<MainTopLeftView>.Instance.CloseView();
            Singleton<MainTopView>.Instance.CloseView();
            Singleton<MainTopRightView>.Instance.CloseView();
            Singleton<MainLeftView>.Instance.CloseView();
            Singleton<MainBottomView>.Instance.CloseView();
            Singleton<MainBottomRightView>.Instance.CloseView();
            Singleton<MainFunctionView>.Instance.CloseView();
            Singleton<MainActivityListView>.Instance.CloseView();
            Singleton<MainTopGongNengView>.Instance.CloseView();
            Singleton<com.game.module.marry.MarryMainUI>.Instance.CloseView();
            Singleton<com.game.module.Party.PartyMainUI>.Instance.CloseView();
        }

        /// <summary>Hides the menu of actions on another player.</summary>
        public void CloseRoleMenu()
        {
            if (roleMenu != null)
            {
                roleMenu.SetActive(false);
            }
        }

        /// <summary>Dresses a function button: its background, its pressed look and its name image.</summary>
        public void SetFuncIcon(Button btn, string bgSprite, string pressedSprite, string nameSprite)
        {
            btn.background.spriteName = bgSprite;
            btn.highLight.spriteName = pressedSprite;
            btn.FindInChild<UISprite>("name").spriteName = nameSprite;
        }
    }
}
