/*
 * Plain helper (not a component) that shows one SysSoulColor entry: monster head icon, price with
 * a fixed goods icon, and a highlight effect. The constructor fills the UI, names the object after
 * the entry's color, and starts one asynchronous effect load. The effect is attached inactive;
 * showEffect restarts it, HideEffect hides it, and setLight grays the head icon.
 */
using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.manager;
using com.game.module.effect;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Soul
{
    class SoulMonsterItem
    {

        public GameObject effectGo;

        public GameObject go;

        public SysSoulColor data;

        UISprite icon;

        public SoulMonsterItem(GameObject _go,SysSoulColor _data)
        {
            go = _go;
            data = _data;
            var      tr = go.transform;
            icon = NGUITools.FindInChild<UISprite>(tr.gameObject, "icon");
            UISprite costIcon = NGUITools.FindInChild<UISprite>(tr.gameObject, "price/icon");
            UILabel txtPrice = NGUITools.FindInChild<UILabel>(tr.gameObject, "price");
            costIcon.SetItemIcon(BaseDataMgr.instance.getGoodsVo(900032).icon);
            icon.atlas = AtlasManager.Instance.GetAtlas("MonsterHeadAtlas");
            icon.spriteName = data.icon+"";
            txtPrice.text  = data.cost+"";

            // The object is named after the entry's color so it can be matched to that color.
            go.name = data.color+"";

            // Field initializers run before the constructor body, so isLoadingEffect is still
            // false here and one load always starts.
            if (effectGo==null&& !isLoadingEffect)
            {
                loadEffect(go, "30078");
                isLoadingEffect = true;
            }
        }

        public void setLight(bool isLight)
        {
            icon.IsGray = !isLight;
        }

        public void showEffect()
        {
            if (effectGo!=null)
            {
                effectGo.SetActive(false);
                // Turning the effect off and on again restarts it.
                effectGo.SetActive(true);
            }
        }

        public void HideEffect()
        {
            if (effectGo != null)
            {
                effectGo.SetActive(false);
            }
        }

        /// <summary>
        /// Stays true only while a load is pending and is reset only after a successful attach.
        /// </summary>
        private bool isLoadingEffect = false;

        private void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
            {
                if (parent == null)
                {
                    return;
                }
                if (effectPrefab != null)
                {
                    if (data == null)
                    {
                        return;
                    }

                    GameObject effect = GameObject.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(effect, url);
                    // Added inactive; it stays hidden until showEffect is called.
                    effect.SetActive(false);
                    effect.name = effectId;
                    // The prefab's scale is kept across reparenting and restored after it.
                    Vector3    loc    = effect.transform.localScale;
                    effect.transform.parent      = parent.transform;
                    effect.transform.localPosition = new Vector3(0, 0, 0);
                    effect.transform.localScale    = loc;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effectGo = effect;
                    isLoadingEffect                   = false;
                }
            }, null, true, true);
        }
    }
}
