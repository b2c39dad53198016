// Stand-in for UnityEngine.GameObject (the Unity engine): name, layer, active state (SetActive runs the life cycle
// as Unity does) and the component list with its look-ups in hierarchy order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal bool selfActive = true;
        /// <summary>
        /// A plain field that takes any int, unlike Unity, whose layer setter refuses values
        /// outside 0 to 31.
        /// </summary>
        public int layer;
        public Transform transform { get; internal set; }

        // new GameObject(name) has a Transform; new GameObject(name, typeof(RectTransform)) a RectTransform.
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (var t in components) Add(t);
        }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            Attach(t);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            Engine.Register(c);
        }

        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was == activeInHierarchy || Engine.Loading) return;
            if (value) Engine.Activate(this); else Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        Component Add(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return t == typeof(RectTransform) ? transform.ToRect() : transform;
            var c = (Component)Activator.CreateInstance(t, true);
            Serial.FillDefaults(c);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.Loading) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }

        // Without includeInactive only active objects count, as in Unity (the object itself too).
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(l, includeInactive);
            return l.ToArray();
        }

        void Collect<T>(List<T> l, bool all)
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) l.Add(t);
            foreach (var ch in transform.children) if (all || ch.go.selfActive) ch.go.Collect(l, all);
        }
    }
}
