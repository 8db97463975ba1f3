/*
 * Shows one trump inside the main interface: its name, seven star slots (all hidden here), four
 * skill icons and a 3D pet model. The model is loaded only once the panel's tween sits at its
 * forward position, either directly in SetView or in tweenPlayForwardEnd after PlayForward. The
 * load callback unsubscribes itself, and only the first display returned is kept. clear disposes
 * the model and drops the vo.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 主界面内的宠物展示
    /// </summary>
    class TrumpPicView
    {
        /// <summary>
        /// 父物体
        /// </summary>
        public GameObject gameObject;

        /// <summary>
        /// Set by SetView; its ModelLoadCallBack delivers the loaded model.
        /// </summary>
        public TrumpVo currentTrumpVo;
        
        private PetDisplay petDisplay;

        private TweenPlay tweenPlay;
        private UIWidgetContainer modelContianer;
        
        public void initView(GameObject go)
        {
            this.gameObject = go;
            tweenPlay = NGUITools.FindInChild<TweenPlay>(this.gameObject, string.Empty);

            modelContianer = NGUITools.FindInChild<UIWidgetContainer>(this.gameObject, "modelContianer");
            modelContianer.onClick = onModelTouch;
        }
        
        public void SetView(TrumpVo trump)
        {
            currentTrumpVo = trump;

            //一些ui刷新
            NGUITools.FindInChild<UILabel>(this.gameObject,"txtname").text = TrumpLogic.GetPetName(trump.pTrump.quality,trump.Name,true);
            List<GameObject> starlist = new List<GameObject>();
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/1"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/2"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/3"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/4"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/5"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/6"));
            starlist.Add(NGUITools.FindChild(this.gameObject, "stars/7"));
            for (int i = 0; i < starlist.Count;i++ )
            {
                starlist[i].SetActive(false);
            }

            List<GameObject> skillist = new List<GameObject>();
            skillist.Add(NGUITools.FindChild(this.gameObject, "jineng/1"));
            skillist.Add(NGUITools.FindChild(this.gameObject, "jineng/2"));
            skillist.Add(NGUITools.FindChild(this.gameObject, "jineng/3"));
            skillist.Add(NGUITools.FindChild(this.gameObject, "jineng/4"));
            for (int i = 0; i < skillist.Count; i++)
            {
                UISprite s_icon = NGUITools.FindInChild<UISprite>(skillist[i], "icon");
                // Slot 0 shows the talent skill; slots 1 to 3 show normalSkillList entries 0 to 2,
                // so that list needs at least three entries.
                if (i == 0)
                {
                    SysSkillBaseVo info = BaseDataMgr.instance.GetSysSkillBaseVo(currentTrumpVo.talentSkill);
                    s_icon.SetItemIcon(info.icon);
                }
                else
                {
                    s_icon.SetItemIcon(trump.normalSkillList[i - 1].skillInfo.icon);
                }
            }
            
            modelContianer.SetActive(false);

            // The model is loaded here only when the panel already rests at its TweenPosition
            // target; otherwise tweenPlayForwardEnd loads it after the forward tween.
            if (gameObject.transform.localPosition == gameObject.GetComponent<TweenPosition>().to)
            {
                //load model
                loadTrumpModel();
                modelContianer.SetActive(true);
            }
        }

        private void loadTrumpModel()
        {
            // Creation is skipped while a model with a live GoBase exists, so repeated calls do
            // not spawn duplicates.
            if (petDisplay == null || petDisplay.GoBase == null)
            {
                currentTrumpVo.ModelLoadCallBack += onTrumpModelLoadBack;
                PetDisplay.CreatePet(currentTrumpVo);
            }
        }

        private void onTrumpModelLoadBack(com.u3d.bases.display.BaseDisplay go)
        {
            currentTrumpVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            // Only the first returned display is kept and parented; later callbacks are ignored.
            if(petDisplay==null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }
        private void setModel(){
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            // Places and scales the model into the NGUI container and moves it to the layer named
            // "Mode". Its own collider is disabled, and taps are handled through
            // modelContianer.onClick.
            petDisplay.GoBase.transform.localPosition = new Vector3(25, -120, 0);
            petDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        private void onModelTouch(GameObject go)
        {
            petDisplay.Controller.ACTControler.SetState(30);
        }
        
        public void PlayForward()
        {
            tweenPlay.PlayForward();
            // NGUI's third argument makes the handler one-shot, so it is re-added on every
            // PlayForward and fires once per forward play.
            EventDelegate.Add(tweenPlay.OnEnd,tweenPlayForwardEnd, true);
        }
        public void PlayReverse()
        {
            // The model is hidden before the reverse tween so it does not show while the panel
            // moves back.
            modelContianer.SetActive(false);
            tweenPlay.PlayReverse();
        }

        void tweenPlayForwardEnd()
        {
            if (petDisplay != null) modelContianer.SetActive(true);
            else
            {
                loadTrumpModel();
                modelContianer.SetActive(true);
            }
        }
        public void clear()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            currentTrumpVo = null;
        }
    }
}
