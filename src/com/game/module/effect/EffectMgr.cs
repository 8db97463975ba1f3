using System.Collections;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.utils;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Makes the UI, main (scene) and skill effects from their bundles, keeps the live ones, and
    /// pools ended NeedCache effects by url for reuse. An id that is already a bundle url (some
    /// callers pass one) is used as it is.
    /// </summary>
    public class EffectMgr
    {
        public static EffectMgr Instance = new EffectMgr();
        /// <summary>The hit spark of ShowBeAttackedEffect.</summary>
        private const string BeAttackedEffectId = "20001";
        private readonly List<EffectControler> uiEffects = new List<EffectControler>();
        private readonly List<EffectControler> effects = new List<EffectControler>();
        private readonly Dictionary<string, List<EffectControler>> pool = new Dictionary<string, List<EffectControler>>();

        private static string Url(string id, string url)
        {
            return id.EndsWith(".assetbundle") ? id : url;
        }

        public void CreateUIEffect(string id, Vector3 pos = default(Vector3), Effect.EffectCallback finishCallback = null, bool autoDestroy = true, Effect.EffectCreateCallback handle = null,
            bool needCache = false, bool isLoop = false, bool needRotation = false, bool hide = false)
        {
            Create(new Effect { Id = id, URL = Url(id, UrlUtils.GetUIEffectUrl(id)), BasePosition = pos, PlayedCallback = finishCallback, AutoDestroy = autoDestroy,
                CreatedCallback = handle, NeedCache = needCache, IsLoop = isLoop, NeedRotationForMain = needRotation }, uiEffects, hide);
        }

        /// <summary>
        /// lastTime, when above 0, is how long it plays before finishCallback.
        /// </summary>
        public void CreateMainEffect(string id, Vector3 pos, bool autoDestroy = true, Effect.EffectCallback finishCallback = null, bool needCache = true, float lastTime = 0f,
            float delayTime = 0f, Effect.EffectCreateCallback loadFinishCallback = null, bool isLoop = false, bool show = true)
        {
            Create(new Effect { Id = id, URL = Url(id, UrlUtils.GetMainEffectUrl(id)), BasePosition = pos, AutoDestroy = autoDestroy, PlayedCallback = finishCallback,
                NeedCache = needCache, LastTime = lastTime, DelayTime = delayTime, CreatedCallback = loadFinishCallback, IsLoop = isLoop }, effects, !show);
        }

        /// <summary>
        /// Keeps the effect at target plus offset; it turns with the target unless keepRotation.
        /// </summary>
        public void CreateMainFollowEffect(string id, GameObject target, Vector3 offset, bool autoDestroy = true, Effect.EffectCallback finishCallback = null,
            Effect.EffectCreateCallback createdCallback = null, bool needCache = true, bool isLoop = false, bool keepRotation = false)
        {
            Create(new Effect { Id = id, URL = Url(id, UrlUtils.GetMainEffectUrl(id)), Target = target, Offset = offset, IsFollow = true, AutoDestroy = autoDestroy,
                PlayedCallback = finishCallback, CreatedCallback = createdCallback, NeedCache = needCache, IsLoop = isLoop, NeedRotationForMain = !keepRotation }, effects, false);
        }

        /// <summary>
        /// Untracked (track false), the effect is the caller's to clear: Clear, RemoveEffect and
        /// ClearFoTarget pass it by.
        /// </summary>
        public void CreateSkillEffect(Effect effect, bool track = true)
        {
            Create(effect, track ? effects : null, false);
        }

        /// <summary>The actionVo does not change the spark.</summary>
        public void ShowBeAttackedEffect(ActionVo actionVo, Vector3 pos, Quaternion rotation, float zoom, Effect.EffectCreateCallback callback)
        {
            Create(new Effect { Id = BeAttackedEffectId, URL = UrlUtils.GetMainEffectUrl(BeAttackedEffectId), BasePosition = pos, EulerAngles = rotation.eulerAngles,
                Zoom = zoom, NeedCache = true, CreatedCallback = callback }, effects, false);
        }

        /// <summary>Loads an effect's bundle into the asset cache ahead of use.</summary>
        public void CacheEffect(string url, LoadAssetFinish<GameObject> callback)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, callback);
        }

        /// <summary>The index-th live main effect of the id, or null.</summary>
        public GameObject GetMainEffectGameObject(string id, int index = 0)
        {
            foreach (EffectControler ctrl in Live(effects))
                if (ctrl.Effect.Id == id && index-- == 0)
                    return ctrl.gameObject;
            return null;
        }

        /// <summary>Ends every live effect named id (an effect is named by its id).</summary>
        public void RemoveEffect(string id, bool destroy)
        {
            foreach (EffectControler ctrl in Live(uiEffects))
                if (ctrl.name == id)
                    ctrl.Clear(destroy);
            foreach (EffectControler ctrl in Live(effects))
                if (ctrl.name == id)
                    ctrl.Clear(destroy);
        }

        public void RemoveAllUIEffect()
        {
            foreach (EffectControler ctrl in Live(uiEffects))
                ctrl.Clear(true);
        }

        /// <summary>Ends the effects of a skill controller.</summary>
        public void Clear(SkillController skillController)
        {
            foreach (EffectControler ctrl in Live(effects))
                if (ctrl.Effect.SkillController == skillController)
                    ctrl.Clear();
        }

        /// <summary>Ends the effects placed on target.</summary>
        public void ClearFoTarget(GameObject target)
        {
            foreach (EffectControler ctrl in Live(effects))
                if (ctrl.Effect.Target == target)
                    ctrl.Clear();
        }

        private static EffectControler[] Live(List<EffectControler> list)
        {
            list.RemoveAll(ctrl => ctrl == null);
            return list.ToArray();
        }

        private void Create(Effect effect, List<EffectControler> list, bool hide)
        {
            AssetManager.Instance.StartCoroutine(Make(effect, list, hide));
        }

        private IEnumerator Make(Effect effect, List<EffectControler> list, bool hide)
        {
            if (effect.DelayTime > 0)
                yield return new WaitForSeconds(effect.DelayTime);
            List<EffectControler> pooled;
            if (pool.TryGetValue(effect.URL, out pooled) && Live(pooled).Length > 0)
            {
                EffectControler ctrl = pooled[pooled.Count - 1];
                pooled.RemoveAt(pooled.Count - 1);
                Play(ctrl, effect, list, hide);
                yield break;
            }
            AssetManager.Instance.LoadAsset<GameObject>(effect.URL, prefab =>
            {
                if (prefab == null)
                {
                    if (effect.CreatedCallback != null)
                        effect.CreatedCallback(null);
                    return;
                }
                GameObject effectObject = (GameObject)Object.Instantiate(prefab);
                ModelEffectManager.ReloadShader(effectObject);
                EffectControler ctrl = effectObject.GetComponent<EffectControler>();
                if (ctrl == null) ctrl = effectObject.AddComponent<EffectControler>();
                Play(ctrl, effect, list, hide);
            });
        }

        private void Play(EffectControler ctrl, Effect effect, List<EffectControler> list, bool hide)
        {
            if (effect.Id != null)
                ctrl.name = effect.Id;
            ctrl.Effect = effect;
            ctrl.SetLoop(effect.IsLoop);
            Place(ctrl.transform, effect);
            ctrl.Show();
            if (hide)
                ctrl.gameObject.SetActive(false);
            if (list != null)
                list.Add(ctrl);
            if (effect.CreatedCallback != null)
                effect.CreatedCallback(ctrl.gameObject);
        }

        /// <summary>
        /// On the target (plus Offset, in its turn when NeedRotationForMain), else at BasePosition
        /// plus Offset; EulerAngles turns it further and Zoom scales it.
        /// </summary>
        internal static void Place(Transform transform, Effect effect)
        {
            Quaternion turn = Quaternion.Euler(effect.EulerAngles);
            if (effect.Target != null)
            {
                transform.position = effect.Target.transform.position + effect.Offset;
                transform.rotation = effect.NeedRotationForMain ? effect.Target.transform.rotation * turn : turn;
            }
            else
            {
                transform.position = effect.BasePosition + effect.Offset;
                transform.rotation = turn;
            }
            transform.localScale = Vector3.one * effect.Zoom;
        }

        /// <summary>
        /// Stops tracking an ended effect; a NeedCache one is kept, hidden, for the next of its url.
        /// </summary>
        internal void Remove(EffectControler ctrl, bool destroy)
        {
            uiEffects.Remove(ctrl);
            effects.Remove(ctrl);
            if (!destroy && ctrl.Effect != null && ctrl.Effect.NeedCache)
            {
                List<EffectControler> pooled;
                if (!pool.TryGetValue(ctrl.Effect.URL, out pooled))
                    pool[ctrl.Effect.URL] = pooled = new List<EffectControler>();
                pooled.Add(ctrl);
                ctrl.Effect = null;
                ctrl.gameObject.SetActive(false);
                return;
            }
            Object.Destroy(ctrl.gameObject);
        }
    }
}
