/*
 * Builds and tears down the Goddess Light scene effects and handles the module-75 network
 * messages. NetListener maps four server commands to the Fun_75_* handlers and also subscribes to
 * MapMode updates. The state message and MapMode code 40010 both rebuild the effects through
 * clearEffect then createBlessArea, but only when no build is pending. createBlessArea starts one
 * asset load plus a ring of effects, whose callbacks count down effectNum and record effect names
 * so clearEffect can remove them later. BeginPray and EndPray each send a request and keep a flag
 * false until the reply or a 2-second timer restores it.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightControl : BaseControl<GoddessLightControl>
    {
        /// <summary>
        /// Holds the GameObject names reported by effectCreateCallBack; clearEffect passes each one
        /// to RemoveEffect and then empties the list.
        /// </summary>
        private List<string> listEffectUrls = new List<string>(); // 特效列表（用于删除）
        /// <summary>
        /// True from the start of createBlessArea until effectNum falls to zero, and blocks both
        /// rebuild paths meanwhile.
        /// </summary>
        private bool isCreateEffect; // 是否正在创建特效
        /// <summary>
        /// Effects requested but not yet reported back through effectCreateCallBack.
        /// </summary>
        private int effectNum; // 特效数量
        /// <summary>
        /// Instantiated copy of the separately loaded asset, parented under the map's far layer and
        /// destroyed by clearEffect.
        /// </summary>
        private GameObject effectGoddess;
        /// <summary>
        /// Cleared by BeginPray and set again by the success reply or by resetGodnessBeginTag;
        /// while it is false, BeginPray sends nothing.
        /// </summary>
        private bool isBeginMsgReceived = true; //上次接受到开始祈愿协议标记
        /// <summary>
        /// The same guard for EndPray, restored by the stop reply or by resetGodnessEndTag.
        /// </summary>
        private bool isEndMsgReceived = true;//上次接受到结束祈愿协议标记

        #region 注册服务器事件
        protected override void NetListener()
        {
            AppNet.main.addCMD("19201", Fun_75_1);
            AppNet.main.addCMD("19202", Fun_75_2);
            AppNet.main.addCMD("19203", Fun_75_3);
            AppNet.main.addCMD("19204", Fun_75_4);
            // MapMode updates arrive through DataUpdate, which acts only when the sender is the
            // MapMode instance.
            Singleton<MapMode>.Instance.dataUpdated += DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance)
            {
                switch (code)
                {
                    case 40010:// 功能开关
                    // Skipping while a build is pending keeps a second set of effects from being
                    // requested on top of one whose callbacks have not all arrived.
                    if (!isCreateEffect)
                        {
                            clearEffect();
                            createBlessArea();
                        }
                        break;
                }
            }
        }
        private void createBlessArea()
        {
            // The loops place markers every 3 units around the square from (20, 25) to (35, 40) in
            // x and z. x = 20 and x = 35 each get z = 25, 28, 31, 34, 37 (5 each), z = 25 gets x =
            // 23, 26, 29, 32 (4), and z = 40 gets x = 20 to 32 (5). The single call after the
            // loops fills the corner (35, 40), for 20 effects in all.
            var between = 3;
            // When the mode says no effect should be shown, the else branch only clears what
            // already exists.
            if (Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                isCreateEffect = true;
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20059"), this.effectLoadComplete, null, true, true, false);
                var x = 25;
                for (x = 25; x < 40; )
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(20, 0, x), false, null, true, 0, 0, effectCreateCallBack);
                    x += between;
                }
                x = 25;
                for (x = 25; x < 40; )
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(35, 0, x), false, null, true, 0, 0, effectCreateCallBack);
                    x += between;
                }
                x = 20 + between;
                for (x = 20 + between; x < 35; )
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(x, 0, 25), false, null, true, 0, 0, effectCreateCallBack);
                    x += between;
                }
                x = 20;
                for (x = 20; x < 35; )
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect("20060", new Vector3(x, 0, 40), false, null, true, 0, 0, effectCreateCallBack);
                    x += between;
                }
                EffectMgr.Instance.CreateMainEffect("20060", new Vector3(35, 0, 40), false, null, true, 0, 0, effectCreateCallBack);
                effectNum++;
            }
            else
            {
                clearEffect();
            }
        }

        void effectLoadComplete(GameObject go)
        {
            if(go != null)
            {
                // The load completes later, so the mode is checked again; if the effect is no
                // longer wanted, the loaded object is destroyed instead of copied.
                if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
                {
                    UnityEngine.MonoBehaviour.Destroy(go);
                }else
                {
                    effectGoddess = MonoBehaviour.Instantiate<GameObject>(go);
                    // The copy sits at the far layer's origin with no rotation, so its placement
                    // comes from the asset itself.
                    effectGoddess.transform.parent = MapParser.Instance.FarLayer1.transform;
                    effectGoddess.transform.localPosition = Vector3.zero;
                    effectGoddess.transform.localEulerAngles = Vector3.zero;
                }
            }
        }
        void clearEffect()
        {
            foreach (string url in listEffectUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }
            if(effectGoddess != null)
            {
                UnityEngine.MonoBehaviour.Destroy(effectGoddess);
            }
            listEffectUrls.Clear();
        }
        void effectCreateCallBack(GameObject effectObj)
        {
            // Each reported creation counts down; reaching zero lets DataUpdate and Fun_75_1
            // rebuild again.
            effectNum--;
            if (effectNum <= 0)
            {
                isCreateEffect = false;
            }
            // A null result still counts toward effectNum but leaves nothing to remove.
            if (effectObj != null) {
                listEffectUrls.Add(effectObj.name);
            }
            // If the display was switched off while creations were pending, everything made so far
            // is cleared as each callback arrives.
            if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                clearEffect();
            }
        }
        /// <summary>
        /// 活动状态
        /// </summary>
        private void Fun_75_1(INetData receiveData)
        {
            GoddnessLightActivityStateMsg_75_1 t_value = new GoddnessLightActivityStateMsg_75_1();
            t_value.read(receiveData.GetMemoryStream());
            // The mode is updated first so that createBlessArea and the callbacks read the new
            // state through NeedShowEffectId.
            Singleton<GoddessLightMode>.Instance.UpdateState(t_value.type, t_value.restTime);
            if (!isCreateEffect)
            {
                clearEffect();
                createBlessArea();
            }
        }

        /// <summary>
        /// 祈愿面板信息
        /// </summary>
        private void Fun_75_2(INetData receiveData)
        {
            GoddnessLightInfoMsg_75_2 t_value = new GoddnessLightInfoMsg_75_2();
            t_value.read(receiveData.GetMemoryStream());
            Singleton<GoddessLightMode>.Instance.UpdateInfo(t_value.type, t_value.restTime, t_value.awardExp, t_value.blessState, t_value.coupleAddition);

        }

        /// <summary>
        /// 开始祈愿返回
        /// </summary>
        private void Fun_75_3(INetData receiveData)
        {
            GoddnessLightStartBlessMsg_75_3 t_value = new GoddnessLightStartBlessMsg_75_3();
            t_value.read(receiveData.GetMemoryStream());
            // A zero code reopens BeginPray and cancels the timers named after
            // resetGodnessBeginTag. Any other code only shows the error, so the flag stays false
            // until the 2-second timer restores it.
            if (t_value.code == 0)
            {
                isBeginMsgReceived = true;
                vp_Timer.CancelAll("resetGodnessBeginTag");
            }
            else
            {
                ErrorCodeManager.ShowError(t_value.code);
            }

        }

        /// <summary>
        /// 结束祈愿返回
        /// </summary>
        private void Fun_75_4(INetData receiveData)
        {
            GoddnessLightStopBlessMsg_75_4 t_value = new GoddnessLightStopBlessMsg_75_4();
            t_value.read(receiveData.GetMemoryStream());
            // Same handling as Fun_75_3, applied to the end request and its reset timer.
            if (t_value.code == 0)
            {
                isEndMsgReceived = true;
                vp_Timer.CancelAll("resetGodnessEndTag");
            }
            else
            {
                ErrorCodeManager.ShowError(t_value.code);
            }
        }
        #endregion

        #region 发送服务器事件

        public void BeginPray()
        {
            // Returns while an earlier begin request is unanswered and its 2-second timer has not
            // yet run.
            if (!isBeginMsgReceived)
            {
                return;
            }
            isBeginMsgReceived = false;
            MemoryStream ms = new MemoryStream();
            Proto.Module_75.write_75_3(ms);
            AppNet.gameNet.send(ms, 75, 3);
            // Fallback that reopens BeginPray after 2 seconds if no successful reply arrives.
            vp_Timer.In(2.0f, resetGodnessBeginTag, null);
        }

        private void resetGodnessBeginTag()
        {
            isBeginMsgReceived = true;
        }

        public void EndPray()
        {
            // Same guard and 2-second fallback as BeginPray, using isEndMsgReceived.
            if (!isEndMsgReceived)
            {
                return;
            }
            isEndMsgReceived = false;
            MemoryStream ms = new MemoryStream();
            Proto.Module_75.write_75_4(ms);
            AppNet.gameNet.send(ms, 75, 4);
            vp_Timer.In(2.0f, resetGodnessEndTag, null);
        }

        private void resetGodnessEndTag()
        {
            isEndMsgReceived = true;
        }
        #endregion
    }
}
