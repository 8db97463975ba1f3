// Stand-in for the Unity engine's player loop: the frame loop on a virtual clock, the MonoBehaviour
// lifecycle called by reflection, coroutines, Invoke, Destroy at the end of the frame, and the hooks
// that the host (stubs/UnityPlayer) and tests use to run frames, click, press, drag, type and dump the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Game time that each frame advances (seconds).
        public static float step = 0.02f;
        // Sends a tap's OnClick to an object; a UI stand-in may replace it to reach its own handlers too.
        public static Action<GameObject> onClick = go => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        // A tap on an object: only what is shown can be tapped, as a player taps.
        public static void click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) throw new InvalidOperationException("not shown, so not tapped: " + (go == null ? "nothing" : PathOf(go)));
            onClick(go);
        }
        // A finger put down on a shown object and held over frames until release, and its drags by a
        // screen delta; filled by the UI stand-in.
        public static Action<GameObject> onPress;
        public static Action<Vector2> drag;
        public static Action release;
        // The held finger moved onto a shown object (a drag by the screen distance to it); filled by the UI stand-in.
        public static Action<GameObject> onDragOnto;
        public static void dragOnto(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) throw new InvalidOperationException("not shown, so not dragged onto: " + (go == null ? "nothing" : PathOf(go)));
            onDragOnto(go);
        }
        public static void press(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) throw new InvalidOperationException("not shown, so not pressed: " + (go == null ? "nothing" : PathOf(go)));
            onPress(go);
        }
        // The finger put down on (down) or lifted from (up) a figure of the map, not the UI: the mouse button that the engine
        // reports on the next frame (Input), and the figure that a ray then hits (null: a finger that dragged off hits nothing).
        public static void MapTouch(GameObject figure, bool down, bool up) => Input.Touch(figure, down, up);
        static string PathOf(GameObject go) => go.transform.parentField == null ? go.name : PathOf(go.transform.parentField.go) + "/" + go.name;
        // Sets an input's text and submits it; filled by the UI stand-in.
        public static Action<GameObject, string> type;
        // Set by Application.Quit.
        public static bool quitRequested { get; internal set; }
        internal static bool placeholderLevel;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal sealed class Invocation
        {
            internal readonly string method; internal readonly double at;
            internal Invocation(string method, double at) { this.method = method; this.at = at; }
        }

        internal static IEnumerable<GameObject> AllObjects() => objects.ToArray().Where(g => !g.destroyed);

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static Transform NewPlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name, parent.go.inScene) { placeholder = true };
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        // A blank placeholder prefab, not in the scene, for art or a prefab that res/ lacks.
        internal static GameObject NewPlaceholderAsset(string name) => new GameObject(name, false) { placeholder = true };

        // Runs n frames.
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        // Runs the frames that the given game time takes (at least one).
        public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Ceiling(seconds / step - 1e-4)));

        public static void Frame()
        {
            DestroyDue(); // destroyed between frames: gone before this frame runs, as at the end of the last
            Time.Advance(step);
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
            foreach (MonoBehaviour mb in Live()) RunCoroutines(mb);
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            DestroyDue();
        }

        static void DestroyDue()
        {
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.timeD + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
        }

        static MonoBehaviour[] Live() => behaviours.Where(b => !b.destroyed).ToArray();

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation inv in mb.invokes.ToArray())
            {
                if (mb.destroyed || inv.at > Time.timeD + 1e-6 || !mb.invokes.Contains(inv)) continue;
                mb.invokes.Remove(inv);
                if (!CallMessage(mb, inv.method, null)) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        static void RunCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in mb.coroutines.ToArray())
                if (!co.done && !mb.destroyed && co.Ready()) co.Step();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a lifecycle method or message by name; exceptions are logged and the frame goes on, as in Unity.
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object r = m.Invoke(mb, args);
                if (r is System.Collections.IEnumerator e && mb.go.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }
        static void Call(MonoBehaviour mb, string name) => CallMessage(mb, name, null);

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.go.inScene) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy) { mb.enableCalled = true; Call(mb, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
        }

        // Puts a copied hierarchy into the scene and wakes its behaviours.
        internal static void Activate(GameObject root)
        {
            var all = new List<GameObject>();
            Subtree(root, all);
            foreach (GameObject g in all) Register(g);
            var mbs = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            behaviours.AddRange(mbs);
            foreach (MonoBehaviour mb in mbs) if (mb.go.activeInHierarchy) Wake(mb);
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children.ToArray()) Subtree(t.gameObject, all);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (nowActive) Wake(mb);
                    else { Sleep(mb); mb.StopAllCoroutines(); }
                }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.go.activeSelf) ActiveChanged(t.go, nowActive);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (!mb.go.inScene) return;
            if (enabled) Wake(mb); else Sleep(mb);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!doomed.Any(d => ReferenceEquals(d.obj, obj))) doomed.Add((obj, Time.timeD + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) { if (g.inScene) Sleep(mb); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Call(mb, "OnDestroy");
                go.transform.parentField?.children.Remove(go.transform);
                go.transform.parentField = null;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) Gone(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.go.components.Remove(c);
                Gone(c);
            }
            else if (!(obj is Transform)) obj.destroyed = true;
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { mb.coroutines.Clear(); mb.invokes.Clear(); behaviours.Remove(mb); }
        }

        // Leaves the scene: every root object not kept by DontDestroyOnLoad is destroyed.
        internal static void UnloadScene()
        {
            foreach (GameObject g in AllObjects().Where(g => g.transform.parentField == null && !g.keptOnLoad).ToArray()) DestroyNow(g);
        }

        // The object at a path of names from a root, '/' between (nothing is created on a placeholder);
        // NAME#N is the Nth (from 0) of the children so named (a list's rows that share a name).
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in AllObjects().Where(g => g.transform.parentField == null && g.name == parts[0]))
            {
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.children.Where(c => !c.destroyed && c.name == parts[i].Split('#')[0]).Skip(parts[i].Contains('#') ? int.Parse(parts[i].Split('#')[1]) : 0).FirstOrDefault();
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // The active hierarchy below path (all roots when empty): one object a line, indented, with its
        // components and their visible state.
        public static string Dump(string path = null)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
                foreach (GameObject root in AllObjects().Where(g => g.transform.parentField == null)) DumpTree(root, 0, sb);
            else if (Find(path) is GameObject go) DumpTree(go, 0, sb);
            else sb.AppendLine("no object at " + path);
            return sb.ToString();
        }

        static void DumpTree(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.components)
            {
                if (c is Transform || c.destroyed) continue;
                sb.Append(" [").Append(c.GetType().Name);
                string state = null;
                try { state = c.DumpState(); } catch (Exception e) { state = "!" + e.GetType().Name; }
                if (!string.IsNullOrEmpty(state)) sb.Append(' ').Append(state);
                if (c is Behaviour b && !b.enabled) sb.Append(" off");
                sb.Append(']');
            }
            sb.AppendLine();
            foreach (Transform t in go.transform.children.ToArray()) DumpTree(t.go, depth + 1, sb);
        }
    }
}
