// Stand-in for the part of the HOTween plug-in that src/Holoville lacks (HOTween, Tweener, TweenParms,
// Sequence, SequenceParms, TweenDelegate): a tween moves named properties or fields of its target to their
// end values over frames of the engine's clock, easing out; a sequence plays its tweens one after another.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endVal) { props.Add(new KeyValuePair<string, object>(propName, endVal)); return this; }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
    }

    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType;

        public SequenceParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
    }

    public class Tweener
    {
        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        object[] starts;
        float elapsed;
        internal bool done;

        internal Tweener(object target, float duration, TweenParms parms) { this.target = target; this.duration = duration; this.parms = parms; }

        internal float Length => parms.delay + duration;

        // Advances by dt (negative runs it backwards); true once it has reached its end.
        internal bool Step(float dt)
        {
            if (starts == null)
            {
                starts = new object[parms.props.Count];
                for (int i = 0; i < starts.Length; i++) starts[i] = Get(parms.props[i].Key);
            }
            elapsed = Mathf.Clamp(elapsed + dt, 0f, Length);
            float t = duration > 0f ? Mathf.Clamp01((elapsed - parms.delay) / duration) : (elapsed >= parms.delay ? 1f : 0f);
            float k = 1f - (1f - t) * (1f - t);
            for (int i = 0; i < starts.Length; i++) Set(parms.props[i].Key, Lerp(starts[i], parms.props[i].Value, k));
            bool end = dt >= 0f ? elapsed >= Length : elapsed <= 0f;
            if (end && dt >= 0f && !done) { done = true; parms.onComplete?.Invoke(); }
            return end;
        }

        static object Lerp(object a, object b, float k)
        {
            switch (b)
            {
                case Vector3 v: return (Vector3)a + (v - (Vector3)a) * k;
                case Vector2 v: return (Vector2)a + (v - (Vector2)a) * k;
                case float f: return (float)a + (f - (float)a) * k;
                case Color c: Color s = (Color)a; return new Color(s.r + (c.r - s.r) * k, s.g + (c.g - s.g) * k, s.b + (c.b - s.b) * k, s.a + (c.a - s.a) * k);
                // Any other end type jumps to its end value only when the tween finishes, unlike
                // HOTween, which also eases ints, quaternions, rects and strings.
                default: return k >= 1f ? b : a;
            }
        }

        object Get(string name)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo p = target.GetType().GetProperty(name, f);
            return p != null ? p.GetValue(target) : target.GetType().GetField(name, f)?.GetValue(target);
        }

        void Set(string name, object value)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo p = target.GetType().GetProperty(name, f);
            if (p != null) p.SetValue(target, value);
            else target.GetType().GetField(name, f)?.SetValue(target, value);
        }
    }

    public class Sequence
    {
        readonly SequenceParms parms;
        readonly List<Tweener> items = new List<Tweener>();
        int index, loop;
        bool backwards;

        public Sequence(SequenceParms parms) { this.parms = parms; }

        public void Append(Tweener tweener)
        {
            HOTween.running.Remove(tweener);
            items.Add(tweener);
        }

        public void Play()
        {
            if (!HOTween.sequences.Contains(this)) HOTween.sequences.Add(this);
            HOTween.Runner();
        }

        // False once every loop has played.
        internal bool Step(float dt)
        {
            if (items.Count == 0) return false;
            Tweener cur = items[index];
            if (!cur.Step(backwards ? -dt : dt)) return true;
            index += backwards ? -1 : 1;
            if (index >= 0 && index < items.Count) return true;
            if (++loop >= parms.loops && parms.loops >= 0) return false;
            if (parms.loopType == LoopType.Yoyo || parms.loopType == LoopType.YoyoInverse) { backwards = !backwards; index = backwards ? items.Count - 1 : 0; }
            else { index = 0; foreach (Tweener t in items) t.Step(-t.Length); }
            return true;
        }
    }

    public class HOTween : MonoBehaviour
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        internal static readonly List<Sequence> sequences = new List<Sequence>();
        static HOTween runner;

        /// <summary>
        /// All three arguments are ignored here, and the runner always survives scene loads. In
        /// HOTween, permanentInstance decides whether it survives, and renameInstanceToCountTweens
        /// names the object after the tween count.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverloading) => Runner();

        internal static void Runner()
        {
            if (runner != null) return;
            var go = new GameObject("HOTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<HOTween>();
        }

        // A tween that starts at once (unless a sequence takes it).
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            running.Add(t);
            Runner();
            return t;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tweener t in running.ToArray())
                if (t.Step(dt)) running.Remove(t);
            foreach (Sequence s in sequences.ToArray())
                if (!s.Step(dt)) sequences.Remove(s);
        }
    }
}
