// Stand-in for UnityEngine.Coroutine, YieldInstruction and WaitForSeconds (the Unity engine): a coroutine is a
// stack of enumerators stepped once a frame after Update; it waits for null (next frame), WaitForSeconds (scaled
// time), a nested IEnumerator or another Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double until;
        Coroutine waitFor;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator e) { this.owner = owner; stack.Push(e); }

        internal bool Ready => !done && frame < Engine.frame && (waitFor == null || waitFor.done) && Time.now + 1e-6 >= until;

        internal void Step()
        {
            while (!done)
            {
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex); more = false; stack.Clear(); }
                if (done) return;
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count == 0) { done = true; owner.routines.Remove(this); return; }
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                until = y is WaitForSeconds w ? Time.now + w.seconds : 0;
                waitFor = y as Coroutine;
                frame = Engine.frame;
                return;
            }
        }
    }
}
