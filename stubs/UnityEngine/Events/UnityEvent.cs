// Stand-in for UnityEngine.Events (the Unity engine): UnityAction and UnityEvent keep a list of runtime listeners and call them in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);

        // A listener that throws is logged and the next ones still run.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                try { call(); }
                catch (System.Exception e) { Engine.LogException(e); }
            }
        }
    }
}
