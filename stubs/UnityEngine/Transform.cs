// Stand-in for UnityEngine.Transform, RectTransform, RectTransformUtility and Camera (the Unity engine): the
// parent/children hierarchy with local and world position, rotation and scale. A RectTransform's anchoredPosition
// is its local x/y (centred anchors and pivot); a Camera holds nothing (UI events name it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        internal Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, lp);
            set => lp = parentT == null ? value : Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        internal static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        // worldPositionStays keeps the world position, rotation and scale; false keeps the local values.
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = go.activeInHierarchy;
            Vector3 wp = position, s = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? s : Div(s, p.lossyScale); }
            if (was != go.activeInHierarchy && !Engine.Loading)
                if (was) Engine.Deactivate(go); else Engine.Activate(go);
        }

        // AddComponent<RectTransform>() on an object with a plain Transform swaps it in place, as Unity does.
        internal RectTransform ToRect()
        {
            if (this is RectTransform r0) return r0;
            var r = new RectTransform { parentT = parentT, children = children, lp = lp, lr = lr, ls = ls, go = go };
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
            foreach (var c in children) c.parentT = r;
            go.comps[0] = r;
            go.transform = r;
            destroyed = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        Vector2 size = new Vector2(100, 100);
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class RectTransformUtility
    {
        // The UI is a screen-space overlay: world positions are screen pixels, so the point is taken into rect's space.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Transform.Div(Quaternion.Inverse(rect.rotation) * ((Vector3)screenPoint - rect.position), rect.lossyScale);
            return true;
        }
    }

    public class Camera : Behaviour { }
}
