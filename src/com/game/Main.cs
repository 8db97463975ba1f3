using System.Collections.Generic;
using com.net;
using com.net.interfaces;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The dispatcher behind AppNet.main. Controls register reply handlers per code with addCMD;
    /// each frame Update hands the connection's news and every queued reply, on the main thread,
    /// to the handlers of its code, in the order they were added.
    /// </summary>
    public partial class Main : MonoBehaviour
    {
        /// <summary>Mixed into the encoded attribute values (EncodeTools); fixed for the run.</summary>
        public static uint RandomNumber = (uint)Random.Range(1, 1000);
        public static float FPS;
        public static bool FacebookOpen;
        public static bool CustomPushOpen;
        public static bool CheckProgressNextFrame;

        private readonly Dictionary<string, List<NetMsgCallback>> cmds = new Dictionary<string, List<NetMsgCallback>>();
        private readonly List<object> controls = new List<object>();
        private readonly Queue<string> statuses = new Queue<string>();
        private NetStatusCallback statusCallback;

        public bool connected
        {
            get { return AppNet.gameNet != null && AppNet.gameNet.connected; }
        }

        private void Awake()
        {
            AppNet.main = this;
        }

        public void addCMD(string cmd, NetMsgCallback callback)
        {
            List<NetMsgCallback> callbacks;
            if (!cmds.TryGetValue(cmd, out callbacks))
            {
                callbacks = new List<NetMsgCallback>();
                cmds[cmd] = callbacks;
            }
            callbacks.Add(callback);
        }

        public void RegisterControl(object control)
        {
            controls.Add(control);
        }

        /// <summary>
        /// Opens a new connection to AppNet.ip and AppNet.port as AppNet.gameNet, closing the one
        /// before; statusCallback gets NetSocket's CONNECTED, FAILED and CLOSED in Update.
        /// </summary>
        public void Connect(NetStatusCallback statusCallback)
        {
            if (AppNet.gameNet != null) AppNet.gameNet.close();
            lock (statuses) statuses.Clear();
            this.statusCallback = statusCallback;
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect(AppNet.ip, AppNet.port, OnStatus);
        }

        private void OnStatus(string status)
        {
            lock (statuses) statuses.Enqueue(status);
        }

        private void Update()
        {
            if (Time.deltaTime > 0) FPS = 1f / Time.deltaTime;
            while (true)
            {
                string status;
                lock (statuses)
                {
                    if (statuses.Count == 0) break;
                    status = statuses.Dequeue();
                }
                if (statusCallback != null) statusCallback(status);
            }
            INetData data;
            while (AppNet.gameNet != null && (data = AppNet.gameNet.receive()) != null)
            {
                List<NetMsgCallback> callbacks;
                if (!cmds.TryGetValue(data.GetCMD(), out callbacks)) continue;
                foreach (NetMsgCallback callback in callbacks.ToArray())
                {
                    callback(data);
                }
            }
        }

        // The device services below belong to the publisher's SDK: each goes to the SDK stand-in's
        // record, and the stand-in device has no camera, recognizer or other app.
        public void Recognizer()
        {
            SdkCalls.Add("Recognizer");
        }

        public void StopRecognizer(string path)
        {
            SdkCalls.Add("StopRecognizer " + path);
        }

        public void OpenCamera(string type)
        {
            SdkCalls.Add("OpenCamera " + type);
        }

        public void ReqDowloadAvatar(string roleId)
        {
            SdkCalls.Add("ReqDowloadAvatar " + roleId);
        }

        public List<string> GetInstalledPackages()
        {
            SdkCalls.Add("GetInstalledPackages");
            return new List<string>();
        }

        public void GoQQInvite(string url)
        {
            SdkCalls.Add("GoQQInvite " + url);
        }

        public void DoCommitTecentMidInfo()
        {
            SdkCalls.Add("DoCommitTecentMidInfo");
        }

        /// <summary>info is the report as query parameters, each starting with '&amp;'.</summary>
        public void DoCommitErrorLog(string info)
        {
            new WWW(AppNet.errorLogUrl + info);
        }
    }
}
