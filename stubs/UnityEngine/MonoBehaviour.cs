// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, coroutines and WaitForSeconds).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.Invocation> invokes = new List<EngineLoop.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        // By name Unity stops only coroutines started by name, and nothing here starts one by name.
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) => invokes.Add(new EngineLoop.Invocation(methodName, Time.timeD + time));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting(Coroutine co) => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) stepped by the frame loop.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal double resumeAt;
        internal bool done;
        // The frame of the last step: a yield waits at least until the next frame.
        int stepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner; root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Runs until the next yield that has to wait.
        internal void Step()
        {
            waitFor = null;
            stepFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.timeD + w.seconds;
                return;
            }
        }

        internal bool Ready()
        {
            if (stepFrame == Time.frameCount) return false;
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.timeD >= resumeAt - 1e-6;
                case Coroutine c: return c.done;
                case YieldInstruction yi: return !yi.KeepWaiting(this);
                default: return true;
            }
        }
        internal override bool KeepWaiting(Coroutine co) => !done;
    }

}
