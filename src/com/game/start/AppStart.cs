using System;
using System.Collections.Generic;
using System.Reflection;
using com.game.manager;
using com.game.module.login;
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
            Part("com.game.module.map.MapControl");
            Singleton<LoginControl>.Instance.ToString();
            Call("com.game.AppFacde", "Init");
            Singleton<LoginView>.Instance.OpenView();
        }

        private void Update()
        {
            Call("com.game.module.map.NpcMgr", "execute");
            Call("com.game.module.map.ElfMgr", "execute");
            Call("com.game.module.map.MapElemsMgr", "execute");
        }

        /// <summary>
        /// The instance (its static instance, or Singleton Instance) of a class that stays out of the
        /// build until everything it uses compiles: AppFacde, and the world's MeVo, MapControl and
        /// map managers; null while it is out. Reached by name, the start and the login compile now
        /// and do the same once it is in.
        /// </summary>
        public static object Part(string typeName)
        {
            Type type = typeof(AppStart).Assembly.GetType(typeName);
            if (type == null)
            {
                return null;
            }
            BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            FieldInfo field = type.GetField("instance", flags);
            return field != null ? field.GetValue(null) : type.GetProperty("Instance", flags).GetValue(null, null);
        }

        public static void Call(string typeName, string method)
        {
            object part = Part(typeName);
            if (part != null)
            {
                part.GetType().GetMethod(method, Type.EmptyTypes).Invoke(part, null);
            }
        }

        /// <summary>Sets a field or property of a Part, converting the value to its type.</summary>
        public static void Set(object part, string member, object value)
        {
            FieldInfo field = part.GetType().GetField(member);
            if (field != null)
            {
                field.SetValue(part, Convert.ChangeType(value, field.FieldType));
                return;
            }
            PropertyInfo property = part.GetType().GetProperty(member);
            property.SetValue(part, Convert.ChangeType(value, property.PropertyType), null);
        }
    }
}
