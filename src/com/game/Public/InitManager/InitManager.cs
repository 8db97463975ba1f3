/*
 * Startup entry that, on Start, runs a coroutine waiting one frame before each step:
 * ModelEffectManager setup, HOTween initialization, then adding the FPS component.
 */
using com.game.manager;
using com.game.utils;
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

namespace com.game.Public.InitManager
{
	//项目启动脚本入口
	public class InitManager : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(Init());
        }

		void Update()
		{

		}

        private IEnumerator Init()
		{
            yield return 0;
            ModelEffectManager.Init();
			yield return 0;
            HOTween.Init(true, true, true);//初始化hotween
			yield return 0;
			gameObject.AddComponent<FPS>();//添加FPS到界面上
		}
	}
}
