/*
 * Shows a welcome screen that closes when either its mask or its go button is clicked, logging
 * newbie step 10040 first. On open it loads two UI effects and attaches them under fixed children.
 * The first close starts the main task through TaskNavigator, and every close calls the callback
 * passed to OpenView(Action), if one was given.
 */
using System;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Assets.Scripts.com.game.module.Task;

namespace com.game.module.main
{
    class WelcomeView : BaseView<WelcomeView>
    {
        private GameObject effectGo;

        /// <summary>
        /// Stored by OpenView(Action) and called in HandleBeforeCloseView on every close; it is not
        /// cleared after the call.
        /// </summary>
        private Action callBack=null;

        public override string url
        {
            get
            {
                return "UI/Main/WelcomeView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.LowLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        public void OpenView(Action CloseCallBack)
        {
            callBack = CloseCallBack;
            base.OpenView();
        }

        /// <summary>
        /// Makes the main task start only on the first close of this view instance.
        /// </summary>
        private bool first = true;

        protected override void Init()
        {
            UIWidgetContainer cName = FindInChild<UIWidgetContainer>("mask");
            UIWidgetContainer btn_go = FindInChild<Button>("btn_go");

            // One delegate is shared by the mask and the button, so both close the view the same
            // way.
            btn_go.onClick = cName.onClick = delegate(GameObject e)
                                                
            {
                com.net.debug.StatisLog.SendNewbieStep(10040);

				CloseView();
			};
        }

        protected override void HandleAfterOpenView()
        {
            loadEffect(FindChild("bg/neikuang"), "30074");

            loadEffect(FindChild("btn_go"), "30075");
        }
        
        protected override void HandleBeforeCloseView()
        {
            if(this.first)
            {
                this.first = false;
                Singleton<TaskNavigator>.Instance.OnClickTask(com.game.module.Task.TaskType.Main);
            }
            if (callBack != null)
            {
                callBack();
            }
        }

        private void loadEffect(GameObject parent, string effectId)
        {
            String url = com.game.utils.UrlUtils.GetUIEffectUrl(effectId);
            // Loading is asynchronous; the callback returns early if parent has become null by the
            // time it runs.
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
            {
                if (parent == null) return;
                if (prefab != null)
                {
                    // Removes an earlier effect with the same name under parent so reopening the
                    // view does not stack copies.
                    effectGo = NGUITools.FindChild(parent, effectId);
                    if (effectGo != null)
                    {
                        GameObject.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject go = GameObject.Instantiate(prefab) as GameObject;
                    com.game.module.effect.CommonEffectControler.DoGameObject(go, url);
                    // Effects under a parent on the NGUI layer go to Viewport; parents on any
                    // other layer put them on TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The object stays inactive while it is renamed, reparented and reset, and is
                    // activated only at the end; its original local scale is saved before
                    // parenting and restored afterwards.
                    go.SetActive(false);
                    go.name = effectId;
                    Vector3 vecScale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = vecScale;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            });
        }
    }
}
