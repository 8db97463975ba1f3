/*
 * Base MonoBehaviour for one soul slot: background sprite, icon button, level label and an effect
 * loaded from the soul's config. Init binds a PSoul (or null for an empty slot), reusing the
 * current effect when the soul's effect id is unchanged, otherwise loading it asynchronously.
 * Loaded effects are parented under effectParent, named by effect id, and their particle sizes are
 * scaled to the screen's aspect ratio. Clicking an occupied slot opens the matching tips view.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using Com.Game.Module.Tips;
using UnityEngine;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Soul
{
    class SoulItemBase:MonoBehaviour
    {
        public Button btn;
        private UISprite bg;
        private UILabel txtLv;
        private string url;

        public GameObject effectParent;
        public GameObject effectGo;

        /// <summary>
        /// null means the slot is empty. sysSoul is only refreshed when data is set, so it can
        /// still hold the previous soul's row.
        /// </summary>
        public PCustomDataType.PSoul data;
        public SysSoul sysSoul;

        public void Init(GameObject go,PSoul _data)
        {
            data = _data;
            bg = NGUITools.FindInChild<UISprite>(go, "background");
            btn = NGUITools.FindInChild<Button>(go, "icon");
            if (btn == null)
            {
                // Without an icon child, nothing else is set up, and the slot keeps its previous
                // state and click handler.
                return;
            }
            btn.SetActive(true);
            txtLv        = NGUITools.FindInChild<UILabel>(go, "icon/lv");
            txtLv.text = "";
            effectParent = NGUITools.FindChild(go, "icon/effectParent");

            if (data!=null)
            {
                sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(data.soulId);
                // loadEffect names each instance after its effect id, so an equal name means the
                // right effect is already attached and only needs to be shown.
                if (effectGo==null|| effectGo.name != sysSoul.effect+"")
                {
                    loadEffect(effectParent, sysSoul.effect + "");
                }
                else
                {
                    effectGo.SetActive(true);
                }

                if (sysSoul.type!=SoulMode.SoulExpType)
                {
                    // Experience-type souls have no level text.
                    txtLv.text = "Lv."+data.lvl;
                }
                btn.onClick = onClick;
            }
            else
            {
                if (effectGo!=null)
                {
                    effectGo.SetActive(false);
                }
                btn.onClick = null;
            }
        }

        private void onClick(GameObject go)
        {
            // Experience-type souls open their own tips view.
            if (sysSoul.type==SoulMode.SoulExpType)
            {
                SoulExpTipsView.Instance.openView(data,PopupRule.B_ManualRule);
            }
            else
            {
                SoulTipsView.Instance.openView(data, PopupRule.B_ManualRule);
            }
        }

        private void loadEffect(GameObject parent, string effectId)
        {
            // Clears every child of effectParent, not only effectGo, before a new load starts.
            destoryEffectGo();
            string url = UrlUtils.GetUIEffectUrl(effectId);
            // Remembers the newest requested url. A callback for an older request is dropped, so
            // when loads overlap only the newest effect is kept.
            this.url = url;
            AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
            {
                if (this.url != url)
                {
                    return;
                }
                if (parent == null)
                {
                    return;
                }
                if (effectPrefab != null)
                {
                    // Clears effectParent again right before instantiating, so only this effect
                    // remains under it.
                    destoryEffectGo();

                    // The slot may have been emptied while the load was pending.
                    if (data==null)
                    {
                        return;
                    }
                    GameObject effect = GameObject.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(effect, url);
                    NGUITools.SetLayer(effect, parent.layer);
                    effect.SetActive(false);
                    effect.name = effectId;
                    // The prefab's scale is kept across reparenting and restored after it.
                    Vector3    loc    = effect.transform.localScale;
                    effect.transform.parent      = parent.transform;
                    effect.transform.localPosition = new Vector3(0, 0, 360);
                    effect.transform.localScale    = loc;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                    effectGo = effect;

                    //UI适配相关
                    var scale = Screen.width* 1.0f/ (Screen.height* 1.0f)/ 1.3333334f*0.9f;
                    // The search covers the whole slot, including inactive objects, not only the
                    // new effect.
                    var slist = GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var v in slist)
                    {
                        v.Stop();
                        v.startSize  *= scale;
                        v.startSpeed *= scale;
                        v.Play();
                    }

                    UIRQControl renderOrder = effectGo.AddMissingComponent<UIRQControl>();
                    // The effect is given the slot's background sprite for render ordering.
                    renderOrder.bg = bg;
                }
            }, null, true, true);
        }

        private void destoryEffectGo()
        {
            if (effectParent != null)
            {
                // Unity's Destroy takes effect at the end of the frame, so childCount stays stable
                // while this loop runs.
                for (int i = 0; i < effectParent.transform.childCount; i++)
                {
                    Destroy(effectParent.transform.GetChild(i).gameObject);
                }
            }
            effectGo = null;
        }

        private void OnDestory()
        {
            destoryEffectGo();

            data = null;

            sysSoul = null;
        }
    }
}
