// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the Unity engine): the owner object, look-ups,
// the enabled flag (OnEnable/OnDisable) and coroutines; the life-cycle messages are sent by Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is Collider2D col) col.id = ++Engine.ids;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy && !Engine.Loading)
                    if (value) Engine.Wake(mb); else Engine.Disable(mb, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;
        [NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();

        // Runs to the first yield at once; as in Unity, an inactive object cannot start one (logged, returns null).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            routines.Add(co);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        internal void StopAll()
        {
            foreach (var co in routines) co.done = true;
            routines.Clear();
        }
    }
}
