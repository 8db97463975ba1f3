/*
 * Loads asset groups and character models through AssetManager's callback-based LoadAsset and
 * reports completion through callbacks. LoadUnit starts model and texture loads together; the
 * flags and locals its closures share let whichever finishes last build the result. Building
 * instantiates the model unless it came from cache, reloads its shaders, then puts the texture on
 * a skinned mesh's first material.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.game.manager {
    public class BatchLoader {
        //按体系模块化批量加载

        public BatchLoader() {

        }

        static public void Load(List<string> urls, BatchLoadCallback callback) {
            // Every load callback shares this counter, so the batch callback fires once, when the
            // count reaches urls.Count.
            int loadedCount = 0;
            if(urls.Count == 0) {
                // With no urls no load callback would ever run, so completion is reported at once.
                callback();
                return;
            }
            for(int i = 0; i < urls.Count; i++) {
                AssetManager.Instance.LoadAsset<GameObject>(urls[i], (GameObject obj) => {
                    loadedCount++;
                    if(loadedCount == urls.Count) {
                        callback();
                    }
                });
            }
        }

        static public void LoadUnit(string modelUrl, string mapUrl, LoadAssetFinish<GameObject> callback){
            // A null url counts as already loaded, so with mapUrl null the model's arrival alone
            // completes the unit.
            bool modelUrlLoaded = modelUrl == null;
            bool mapUrlLoaded = mapUrl == null;
            bool needInstantiate = true;
            GameObject model = null;
            Texture map = null;
            if(modelUrl != null) {
                // A cached model is used directly rather than copied, which is why needInstantiate
                // is cleared.
                GameObject cache = AssetManager.Instance.TryGetCache(modelUrl);
                if (cache != null)
                {
                    needInstantiate = false;
                    modelUrlLoaded = true;
                    model = cache;
                    // If the map is still loading, its callback does the assembly instead.
                    if(mapUrlLoaded)
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                }
                else
                {
                    AssetManager.Instance.LoadAsset<GameObject>(modelUrl, (GameObject loadedModel) =>
                    {
                        modelUrlLoaded = true;
                        model = loadedModel;
			            if(mapUrlLoaded)
                            callback(ConnectModelAndMap(model, map, needInstantiate));
		            });
                }
            }
            if(mapUrl != null)
                AssetManager.Instance.LoadAsset<UnityEngine.Object>(mapUrl, (UnityEngine.Object loadedAsset) => {
                    mapUrlLoaded = true;
                    map = loadedAsset as Texture;
                    if (modelUrlLoaded)
                        callback(ConnectModelAndMap(model, map, needInstantiate));
                });
        }

        static private GameObject ConnectModelAndMap(GameObject model, Texture map, bool needInstantiate=true) {
            // A failed model load yields null and skips shader and texture work.
            if(model == null) {
                return null;
            }
            if (needInstantiate)
                model = (GameObject)Object.Instantiate(model);
            ModelEffectManager.ReloadShader(model);
            return setModelTexture(model, map);
        }

        static private GameObject setModelTexture(GameObject modelInstance, Texture map)
        {
            // The texture goes on child 1's renderer, falling back to child 0; with fewer than two
            // children the model is returned untouched.
            if(map != null && modelInstance.transform.childCount >= 2)
            {
                GameObject sub = modelInstance.transform.GetChild(1).gameObject;
                SkinnedMeshRenderer smr = sub.GetComponent<SkinnedMeshRenderer>();
                if(smr == null)
                    smr = modelInstance.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
                if (smr != null)
                    smr.materials[0].SetTexture("_MainTex", map);
            }
            return modelInstance;
        }

        //动态加载贴图
        static public void loadModelTexture(GameObject model, string texUrl, LoadAssetFinish<UnityEngine.Object> callback = null)
        {
            AssetManager.Instance.LoadAsset<UnityEngine.Object>(texUrl, (UnityEngine.Object loadedAsset) =>
            {
                // An asset that is not a Texture gives null, which setModelTexture ignores, and
                // the caller still receives that null.
                Texture map = loadedAsset as Texture;
                setModelTexture(model, map);
                if (callback != null)
                    callback(map);
            });
	    }
    }
}
