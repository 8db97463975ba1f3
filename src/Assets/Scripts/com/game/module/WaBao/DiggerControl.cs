/*
 * Receives the server replies for the treasure-digging commands and turns each into model updates
 * or on-screen feedback. NetListener binds seven command keys to Fun_67_1 to Fun_67_7, and each
 * handler first decodes its message from the data stream. Four of them (2, 3, 4 and 6) show the
 * error and stop when code is nonzero. Position info, dig results and box counters go to
 * DiggerModle. Rewards are queued on CommonNewItemsAlertView and then displayed with addComplete.
 * The tree-shake reply also plays a UI effect that destroyEffect removes four seconds later.
 */
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;

using Proto;
using System;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerControl :BaseControl<DiggerControl>
    {
      
        protected override void NetListener()
        {
            global::com.game.AppNet.main.addCMD("17153", Fun_67_1);
            global::com.game.AppNet.main.addCMD("17154", Fun_67_2);
            global::com.game.AppNet.main.addCMD("17155", Fun_67_3);
            global::com.game.AppNet.main.addCMD("17156", Fun_67_4);
            global::com.game.AppNet.main.addCMD("17157", Fun_67_5);
            global::com.game.AppNet.main.addCMD("17158", Fun_67_6);
            global::com.game.AppNet.main.addCMD("17159", Fun_67_7);
        }
        private void Fun_67_7(INetData receiveData)
        {
            DiggerJoinMysteryRewardMsg_67_7 diggerMes = new DiggerJoinMysteryRewardMsg_67_7();
            diggerMes.read(receiveData.GetMemoryStream());
            // Once times reaches maxTimes, only the limit alert is shown. Otherwise the rewards
            // are queued and the remaining count is reported; example: times 1 of 3 shows 2.
            if (diggerMes.times >= diggerMes.maxTimes)
            {
                ConfirmMgr.Instance.ShowOkAlert(String.Format(LanguageManager.GetWord("DiggerControl_200"),diggerMes.maxTimes),"OK",null);
                return;
            }
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(diggerMes.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            MessageManager.Show(String.Format(LanguageManager.GetWord("DiggerControl_300"),(diggerMes.maxTimes-diggerMes.times)));

        }
        private void Fun_67_6(INetData receiveData)
        {
            DiggerOpenBoxMsg_67_6 diggerMes = new DiggerOpenBoxMsg_67_6();
			diggerMes.read(receiveData.GetMemoryStream());
            if (diggerMes.code == 0)
            {
                // Each reward is a key/value pair passed as goods id and amount; the alert is
                // shown only after all are queued.
                for (int i = 0; i < diggerMes.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(diggerMes.reward[i].key, diggerMes.reward[i].val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
            else
            {
                ErrorCodeManager.ShowError(diggerMes.code);
            }
        }
        private void Fun_67_5(INetData receiveData)
        {
            DiggerOpenBoxTimesMsg_67_5 diggerMes = new DiggerOpenBoxTimesMsg_67_5();
            diggerMes.read(receiveData.GetMemoryStream());
            // Only stores the counters; nothing is redrawn here.
            Singleton<DiggerModle>.Instance.UpdateBoxTimes(diggerMes.times, diggerMes.doubleLimitTimes);
        }

        public void Fun_67_1(INetData data)
        {
            DiggerInfoMsg_67_1 diggerMes = new DiggerInfoMsg_67_1();
            diggerMes.read(data.GetMemoryStream());
            Singleton<DiggerModle>.Instance.GetDiggerInfo(diggerMes);
        }
        public void Fun_67_2(INetData data)
        {
            DiggerDoMsg_67_2 diggerMes = new DiggerDoMsg_67_2();
            diggerMes.read(data.GetMemoryStream());
            if (diggerMes.code != 0)
            {
                
				ErrorCodeManager.ShowError(diggerMes.code);
                return;
            }
            // Only a successful dig reaches the model, which opens DiggerView and builds the
            // result list.
            Singleton<DiggerModle>.Instance.GetListDiggerResult(diggerMes); 
        }
        public void Fun_67_3(INetData data)
        {
            DiggerShakeTreeMsg_67_3 diggerMes = new DiggerShakeTreeMsg_67_3();
            diggerMes.read(data.GetMemoryStream());
            if (diggerMes.code != 0)
            {
				ErrorCodeManager.ShowError(diggerMes.code);
                return;
            }

            // EffectCreatedCallback adjusts the effect once it exists; the same effect id is
            // removed by destroyEffect.
            global::com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30014", UnityEngine.Vector3.zero, null, true, EffectCreatedCallback);

            for(int i=0;i<diggerMes.reward.Count;i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(diggerMes.reward[i].key, diggerMes.reward[i].val);
            }

            Singleton<CommonNewItemsAlertView>.Instance.addComplete();

            // The effect is removed after a four-second delay, independent of when the reward
            // alert closes.
            vp_Timer.In(4, destroyEffect);               
        }
        public void Fun_67_4(INetData data)
        {
            DiggerGetRewardMsg_67_4 diggerMes = new DiggerGetRewardMsg_67_4();
            diggerMes.read(data.GetMemoryStream());
            if (diggerMes.code != 0)
            {             
				ErrorCodeManager.ShowError(diggerMes.code);
                return;
            }
            // The model shows the reward stored from the last dig result.
            Singleton<DiggerModle>.Instance.getRewardAfter();
        }

        public void EffectCreatedCallback(GameObject effectObj)
        {
            // Sets z to 0 and y to 0.3 and moves the effect onto the TopUI layer, so it renders
            // among the top interface elements.
            UnityEngine.Vector3 pos = effectObj.transform.localPosition;
            pos.z = 0;
            pos.y = 0.3f;
            effectObj.transform.localPosition = pos;
            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
        }
        public void destroyEffect()
        {
            global::com.game.module.effect.EffectMgr.Instance.RemoveEffect("30014", true);
        }

    }
}
