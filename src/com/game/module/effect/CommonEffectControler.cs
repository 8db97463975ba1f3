/*
 * Keeps an effect's asset URL retained while its GameObject lives and releases it afterwards.
 * DoGameObject reloads shaders, adds this component and sets url, which retains the URL and
 * registers a TempVo in a static list. IntervalUpdate, called from outside, releases and drops
 * entries whose component has been destroyed.
 */
using System.Collections.Generic;
using com.game.manager;

namespace com.game.module.effect
{
    using UnityEngine;

    public class CommonEffectControler : MonoBehaviour
    {
        private static List<TempVo> controlers = new List<TempVo>();
        private string _url;

        private void Awake()
        {
        }

        public static void DoGameObject(GameObject effectObject, string url)
        {
            ModelEffectManager.ReloadShader(effectObject);
            CommonEffectControler controler = NGUITools.AddMissingComponent<CommonEffectControler>(effectObject);
            controler.url = url;
        }

        public static void IntervalUpdate()
        {
            // Walks backwards so removing an entry does not skip the next one.
            for (int i = controlers.Count - 1; i >= 0; i--)
            {
                // Unity's == reports a destroyed component as null.
                if (controlers[i].controler == null)
                {
                    AssetManager.Instance.releaseUrl(controlers[i].url, false);
                    controlers.Remove(controlers[i]);
                }
            }
        }

        private void OnDestroy()
        {
        }

        public string url
        {
            get
            {
                return this._url;
            }
            set
            {
                // Each assignment retains once and adds one entry, so each set is matched by one
                // later release.
                this._url = value;
                AssetManager.Instance.retainUrl(this.url);
                controlers.Add(new TempVo
                {
                    controler = this,
                    url = this._url
                });
            }
        }
    }
}
