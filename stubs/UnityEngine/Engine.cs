// The driver of the engine stand-in (no Unity counterpart; used by play/ and tests/): loads a scene built in code,
// runs frames of the simulated clock and sends Unity's life-cycle messages (found by reflection, private ones too,
// as Unity does). An exception in a message, coroutine step or trigger is logged and ends only that call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static List<MonoBehaviour> updaters = new List<MonoBehaviour>(), fixers = new List<MonoBehaviour>();
        internal static List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static List<Collider2D> colliders = new List<Collider2D>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool Loading;
        static bool paused;
        internal static int frame, ids;
        static double fixedLeft;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool QuitRequested { get; internal set; }
        // The world's time: seconds of real time that have passed in this process (each frame's 1/60 s, whatever
        // the time scale, and the frames a paused app does not play); a new scene does not set it back.
        public static double WorldSeconds { get; private set; }
        public static IEnumerable<GameObject> Roots => objects.Where(g => !g.destroyed && g.transform.parentT == null).ToArray();

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            foreach (var co in coroutines) co.done = true;
            objects.Clear(); scripts.Clear(); starting.Clear(); updaters.Clear(); fixers.Clear(); bodies.Clear(); colliders.Clear(); coroutines.Clear(); destroyQueue.Clear();
            Physics2D.touching.Clear();
            Loading = QuitRequested = paused = false;
            frame = 0; fixedLeft = 0;
            Time.now = Time.dt = 0; Time.timeScale = 1;
            keys.Clear(); Input.held.Clear(); Input.was.Clear();
            PlayerPrefs.Reload();
        }

        // Life cycle is held back while build() runs; then, as when Unity loads a scene, every component active in the
        // hierarchy gets Awake then OnEnable: roots in creation order, parents before children, components in order.
        public static void LoadScene(Action build)
        {
            Loading = true;
            try { build(); } finally { Loading = false; }
            foreach (var g in objects.Where(g => g.transform.parentT == null).ToArray())
                if (!g.destroyed && g.activeInHierarchy) Activate(g);
        }

        // One frame of 1/60 s real time: pending Starts, fixed steps (FixedUpdate, physics, triggers), Update,
        // coroutines, then the deferred Destroys. A paused app plays nothing; only the world's time goes on.
        public static void Frame()
        {
            WorldSeconds += 1 / 60.0;
            if (paused) return;
            frame++;
            Input.was = Input.held; Input.held = keys; keys = new HashSet<KeyCode>();
            Time.dt = Time.timeScale / 60.0;
            Time.now += Time.dt;
            foreach (var mb in starting.ToArray())
                if (!mb.started && mb.onEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            starting.RemoveAll(mb => mb.started || mb.destroyed);
            fixedLeft += Time.dt;
            while (fixedLeft >= Time.fixedDeltaTime - 1e-9)
            {
                fixedLeft -= Time.fixedDeltaTime;
                Each(fixers, "FixedUpdate");
                Physics2D.Step();
            }
            Each(updaters, "Update");
            foreach (var co in coroutines.ToArray()) if (co.Ready) co.Step();
            coroutines.RemoveAll(co => co.done);
            if (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
                objects.RemoveAll(o => o.destroyed); scripts.RemoveAll(o => o.destroyed);
                updaters.RemoveAll(o => o.destroyed); fixers.RemoveAll(o => o.destroyed);
                bodies.RemoveAll(o => o.destroyed); colliders.RemoveAll(o => o.destroyed);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--) Frame();
        }

        public static void Pause(bool pause)
        {
            Broadcast("OnApplicationPause", pause);
            paused = pause;
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            QuitRequested = true;
        }

        public static void HoldKey(KeyCode key) => keys.Add(key);

        static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in scripts.ToArray())
                if (!mb.destroyed && mb.awoken && mb.go.activeInHierarchy) Send(mb, message, args);
        }

        static void Each(List<MonoBehaviour> list, string message)
        {
            foreach (var mb in list.ToArray())
                if (mb.started && mb.onEnabled && !mb.destroyed) Send(mb, message);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                scripts.Add(mb);
                if (Find(mb.GetType(), "Update", 0) != null) updaters.Add(mb);
                if (Find(mb.GetType(), "FixedUpdate", 0) != null) fixers.Add(mb);
            }
            else if (c is Rigidbody2D b) bodies.Add(b);
            else if (c is Collider2D col) { col.id = ++ids; colliders.Add(col); }
        }

        // The first Awake, then OnEnable, of every component of g and of its active children, parents first.
        internal static void Activate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            foreach (var ch in g.transform.children.ToArray())
                if (ch.go.selfActive && g.activeInHierarchy) Activate(ch.go);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && mb.go.activeInHierarchy)
            {
                mb.onEnabled = true;
                if (!mb.started) starting.Add(mb);
                Send(mb, "OnEnable");
            }
        }

        // OnDisable for g and its children that were active; deactivation also stops their coroutines and takes
        // their colliders out of the physics world (a new id: touching again later is a new enter).
        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb) Disable(mb, true);
                else if (c is Collider2D col) col.id = ++ids;
            foreach (var ch in g.transform.children.ToArray())
                if (ch.go.selfActive) Deactivate(ch.go);
        }

        internal static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) mb.StopAll();
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Send(mb, "OnDisable");
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                Kill(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) { Disable(mb, true); if (mb.awoken) Send(mb, "OnDestroy"); }
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g.comps)
            {
                if (c is MonoBehaviour mb) { mb.StopAll(); if (mb.awoken) Send(mb, "OnDestroy"); }
                c.destroyed = true;
            }
            foreach (var ch in g.transform.children.ToArray()) Kill(ch.go);
            g.destroyed = true;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name)] = m;
        }

        // Sends a message if the script has it; returns what it returned (Start may be a coroutine).
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Find(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e) => Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message);
    }
}
