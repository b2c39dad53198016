// Stand-in for UnityEngine.Object (the Unity engine): the name, "false once destroyed", Instantiate (copies a
// hierarchy the way Unity's serializer does: serialized fields only, references inside the copy remapped) and
// Destroy (carried out at the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// CopyTree builds the copied hierarchy and maps each original GameObject, Transform and
    /// component to its copy; Serial then copies serialized fields through that map, so references
    /// inside the tree point at the copies.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o is null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }

        // A copy of a GameObject (or of a Component's GameObject, returning the copy's component): a new root with the
        // original's world position and rotation; an active copy gets Awake/OnEnable at once.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Any other Object, such as a Sprite or AudioClip, fails this cast to Component,
            // unlike Unity, whose Instantiate copies any Object.
            GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, null, map);
            foreach (var kv in map)
                if (kv.Key is Component c) Serial.CopyFields(c, kv.Value, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            copy.transform.rotation = src.transform.rotation;
            if (copy.activeInHierarchy && !Engine.Loading) Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, (Transform)Activator.CreateInstance(s.transform.GetType(), true));
            g.layer = s.layer;
            g.selfActive = s.selfActive;
            map[s] = g;
            map[s.transform] = g.transform;
            for (int i = 1; i < s.comps.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(s.comps[i].GetType(), true);
                g.Attach(c);
                map[s.comps[i]] = c;
            }
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            foreach (var ch in s.transform.children.ToArray()) CopyTree(ch.gameObject, g.transform, map);
            return g;
        }
    }

    // Unity's serialization rules, used by Instantiate and by AddComponent (a component made in code looks like one
    // loaded from a scene: null strings, arrays, lists and [Serializable] objects in serialized fields are filled).
    static class Serial
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> cache = new();

        static bool Engine(Type t) => t.Assembly == typeof(Object).Assembly && (t.Namespace ?? "").StartsWith("UnityEngine");

        static bool Storable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Storable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Storable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && Engine(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        // Serialized fields: public ones (and every field of the engine's own types, standing for their native data),
        // not static, readonly or [NonSerialized], of a type Unity stores.
        static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            // Private fields marked [SerializeField] are not taken, so Instantiate leaves them at
            // the new instance's values, unlike Unity, which serializes them.
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || Engine(t)) && Storable(f.FieldType)) l.Add(f);
            return cache[type] = l.ToArray();
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Copy(e, map, depth));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 7) return v;
            // The copy keeps the value's runtime type, unlike Unity, which stores a [Serializable]
            // class by the field's declared type.
            var n = New(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static void FillDefaults(object o, int depth = 0)
        {
            foreach (var f in Fields(o.GetType()))
            {
                if (Engine(f.DeclaringType) || f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(o, Activator.CreateInstance(t));
                else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType && depth < 7)
                {
                    var n = New(t);
                    FillDefaults(n, depth + 1);
                    f.SetValue(o, n);
                }
            }
        }
    }
}
