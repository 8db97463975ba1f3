using System.Collections.Generic;
using com.game.manager;
using com.game.module.login;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.InitManager;
using UnityEngine;

namespace com.game.start
{
    /// <summary>
    /// The start component of the first scene: reads the settings, puts the dispatcher (Main) and
    /// InitManager on its object, makes the main camera, loads the config tables, builds the
    /// controllers and opens the login screen; each frame it runs the map managers.
    /// </summary>
    public class AppStart : MonoBehaviour
    {
        private static bool debug;

        public static Camera MainCamera;

        public static bool IsDebug()
        {
            return debug;
        }

        private void Awake()
        {
            Dictionary<string, string> settings = AppNet.LoadSettings("res/settings.txt");
            string value;
            debug = settings.TryGetValue("debug", out value) && value == "1";
            if (settings.TryGetValue("logined_server_list_url", out value))
            {
                Singleton<LoginMode>.Instance.LoginedServerListUrl = value;
            }
            DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<Main>();
            gameObject.AddComponent<InitManager>();
            GameObject cameraObject = new GameObject("MainCamera");
            cameraObject.tag = "MainCamera";
            DontDestroyOnLoad(cameraObject);
            MainCamera = cameraObject.AddComponent<Camera>();
        }

        private void Start()
        {
            BaseDataMgr.instance.ToString();
            Singleton<MapControl>.Instance.ToString();
            Singleton<LoginControl>.Instance.ToString();
            CallAppFacde("Init");
            Singleton<LoginView>.Instance.OpenView();
        }

        private void Update()
        {
            Singleton<NpcMgr>.Instance.execute();
            Singleton<ElfMgr>.Instance.execute();
            Singleton<MapElemsMgr>.Instance.execute();
        }

        /// <summary>
        /// Runs a method of AppFacde.instance by name: AppFacde builds every controller and stays
        /// out of the build until all of them compile, so it is reached without naming it here.
        /// </summary>
        public static void CallAppFacde(string method)
        {
            System.Type type = typeof(AppStart).Assembly.GetType("com.game.AppFacde");
            if (type == null)
            {
                Debug.LogWarning("AppFacde is not built: " + method + " skipped");
                return;
            }
            object facade = type.GetField("instance").GetValue(null);
            type.GetMethod(method).Invoke(facade, null);
        }
    }
}
