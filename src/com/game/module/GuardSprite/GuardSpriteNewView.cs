/*
 * Acts as a tabbed container for four guard sub-panels: sprite, intensify, star and sublimation.
 * Init attaches each sub-view singleton to one of this view's own child objects and closes it,
 * then gives all four tab toggles the same OnTogChange handler. OnTogChange closes every sub-view
 * and opens the one whose toggle just turned on, setting the shared title. The intensify and star
 * tabs need at least one active guard and otherwise switch back to the sprite tab.
 * HandleBeforeCloseView closes every sub-view again, so none stays visible after the container
 * closes.
 */
using System;
using UnityEngine;
using Proto;
using Assets.Scripts.com.game.module.Role;
using com.game.manager;
using com.game.data;
using PCustomDataType;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteNewView : BaseView<GuardSpriteNewView>
    {
        /// <summary>
        /// Tab toggles; all four share OnTogChange, which tells them apart through
        /// UIToggle.current.
        /// </summary>
        UIToggle tog_sprite;
        UIToggle tog_intensify;
        UIToggle tog_star;
        UIToggle tog_sublim;

        /// <summary>
        /// Title label, rewritten with a localized word each time a tab is selected.
        /// </summary>
        UILabel lab_title;

        UIPanel panel;

        public GuardSpriteNewView() { }

        #region base override

        public override string url
        {
            get { return "UI/GuardSprite/GuardSpriteNewView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        #endregion

        public override int panelID
        {
            // The same value is returned by GuardSpriteStarView.panelID.
            get { return 247; }
        }

        protected override void Init()
        {
            panel = this.gameObject.GetComponent<UIPanel>();

            FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };
            tog_sprite = FindInChild<UIToggle>("tab/ckb_sprite");
            tog_intensify = FindInChild<UIToggle>("tab/ckb_inten");
            tog_star = FindInChild<UIToggle>("tab/ckb_star");
            tog_sublim = FindInChild<UIToggle>("tab/ckb_sublimation");
            lab_title = FindInChild<UILabel>("bg/title_bg/title");
            // One chained assignment gives all four toggles the same handler, so any logic added
            // for one tab has to go into OnTogChange's branches.
            tog_sprite.onStateChange = tog_intensify.onStateChange = tog_star.onStateChange = tog_sublim.onStateChange = OnTogChange;

            // Each sub-view's gameObject is set to a child of this view before CloseView, so every
            // panel starts hidden until a tab turns on.
            Singleton<GuardSpriteView>.Instance.gameObject = FindChild("GuardSpriteView");
            Singleton<GuardSpriteView>.Instance.CloseView();

            Singleton<GuardSpriteStrengNewView>.Instance.gameObject = FindChild("GuardSpriteStrengView");
            Singleton<GuardSpriteStrengNewView>.Instance.CloseView();

            Singleton<GuardSpriteStarView>.Instance.gameObject = FindChild("SpriteStar");
            Singleton<GuardSpriteStarView>.Instance.CloseView();

            Singleton<GuardSpriteSublimationView>.Instance.gameObject = FindChild("GuardSublimation");
            Singleton<GuardSpriteSublimationView>.Instance.CloseView();

            // The three later tabs appear only when GameConfig.isFuncOpen reports their function
            // id open; the sprite tab is not gated and stays active.
            tog_intensify.SetActive(GameConfig.isFuncOpen(237));
            tog_star.SetActive(GameConfig.isFuncOpen(247));
            tog_sublim.SetActive(GameConfig.isFuncOpen(255));
        }

        public void OnTogChange(bool state)
        {
            // Calls with state false do nothing, so only the toggle that turned on drives the
            // switch.
            if (state)
            {
                // Closing all four first means at most one sub-view is open after the switch.
                Singleton<GuardSpriteView>.Instance.CloseView();
                Singleton<GuardSpriteStrengNewView>.Instance.CloseView();
                Singleton<GuardSpriteStarView>.Instance.CloseView();
                Singleton<GuardSpriteSublimationView>.Instance.CloseView();

                if (UIToggle.current == tog_sprite)
                {
                    lab_title.text = LanguageManager.GetWord("GuardSpriteNewView_100");
                    Singleton<GuardSpriteView>.Instance.OpenView();
                }
                else if (UIToggle.current == tog_intensify)
                {
                    // With no active guard the intensify panel is not opened; the panels are
                    // already closed, and setting tog_sprite.value moves the selection back to the
                    // sprite tab.
                    if (Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuardSpriteNewView_200"));
                        tog_sprite.value = true;
                        return;
                    }
                    lab_title.text = LanguageManager.GetWord("GuardSpriteNewView_300");
                    Singleton<GuardSpriteStrengNewView>.Instance.OpenView();
                }
                else if (UIToggle.current == tog_star)
                {
                    // Same guard check as the intensify tab, with its own message.
                    if (Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuardSpriteNewView_400"));
                        tog_sprite.value = true;
                        return;
                    }
                    lab_title.text = LanguageManager.GetWord("GuardSpriteNewView_500");
                    Singleton<GuardSpriteStarView>.Instance.OpenView();
                }
                else if (UIToggle.current == tog_sublim)
                {
                    // The sublimation tab has no active-guard check.
                    lab_title.text = LanguageManager.GetWord("GuardSpriteNewView_600");
                    Singleton<GuardSpriteSublimationView>.Instance.OpenView();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            
        }

        /// <summary>
        /// Closes every sub-view, including the one left open by the last tab choice.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuardSpriteView>.Instance.CloseView();
            Singleton<GuardSpriteStrengNewView>.Instance.CloseView();
            Singleton<GuardSpriteStarView>.Instance.CloseView();
            Singleton<GuardSpriteSublimationView>.Instance.CloseView();
        }

        public override void Update()
        {
        }

        #region Notify
        /// <summary>
        /// Subscribes DataUpdatedWithParam; CancelUpdateHandler removes the same delegate, so the
        /// two must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;

        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        #endregion

        #region -- DataUpdateHandler

        /// <summary>
        ///  更新了数据 回调
        /// </summary>
        /// <param name="sender">消息发送者（一般来说就是mode自己）</param>
        /// <param name="code">
        ///     1001 合成更新界面 
        ///     1002 合成选择 
        ///     1003 镶嵌
        /// </param>
        /// <param name="data">数据</param>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {

            switch (code)
            { 
                
                case GuardSpriteMode.UPDATE_GUARD_INFO:
                    break;
                case GuardSpriteMode.UPDATE_GUARD_ACTIVE:
                    break;
                case GuardSpriteMode.UPDATE_GUARD_EQUIPT:
                    break;
            }
        }



        #endregion
    }
}
