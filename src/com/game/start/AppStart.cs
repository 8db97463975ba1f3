using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.InitManager;
using UnityEngine;

namespace com.game.start
{
    /// <summary>
    /// The start component of the first scene: reads the settings, puts the dispatcher (Main) and
    /// InitManager on its object, makes the main camera, loads the config tables, builds the
    /// controllers, hands the map's registry (AppMap) to MapParser and opens the login screen; each frame it runs the map managers, the buffs' clock and the player's place checks (transfer points, the goddess's light).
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
            AppMap.Instance.ToString();
            AppFacde.instance.Init();
            Singleton<LoginView>.Instance.OpenView();
        }

        private void Update()
        {
            Singleton<NpcMgr>.Instance.execute();
            Singleton<ElfMgr>.Instance.execute();
            Singleton<MapElemsMgr>.Instance.execute();
            TrapSpawnMgr.instance.execute();
            CrystalShieldMgr.instance.execute();
            Singleton<Com.Game.Module.Buff.BuffMode>.Instance.Update();
            com.u3d.bases.display.controler.ClickEventHandler.Update();
        }
    }
}
