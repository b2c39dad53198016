// Stand-in for UnityEngine's 2D physics (the Unity engine): Rigidbody2D, Collider2D, BoxCollider2D,
// CircleCollider2D and LayerMask. Each fixed step moves the bodies by their velocity (with gravity) and sends
// OnTriggerEnter2D once to both objects of a pair that starts to overlap (world bounds, turned about z).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        // ForceMode2D.Force with mass 1: the force acts for one fixed step.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
        // Every caller sets the velocity next, which wakes a sleeping body in Unity, so sleeping changes nothing here.
        public void Sleep() { }
        /// <summary>
        /// MoveRotation turns the body at once in this stub; Unity applies the new angle during the
        /// next physics step.
        /// </summary>
        public void MoveRotation(float angle) => transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public abstract class Collider2D : Behaviour
    {
        [NonSerialized] internal int id;
        public bool isTrigger;
        internal abstract Vector2 Half(Vector3 scale, float cos, float sin);

        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parentT)
                if (t.go.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r;
            return null;
        }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            double a = transform.rotation.zAngle * Math.PI / 180;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            Vector2 c = transform.position;
            Vector2 h = Half(s, Math.Abs(cos), Math.Abs(sin));
            min = c - h; max = c + h;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half(Vector3 s, float cos, float sin)
        {
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            return new Vector2(cos * hx + sin * hy, sin * hx + cos * hy);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half(Vector3 s, float cos, float sin)
        {
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Vector2(r, r);
        }
    }

    static class Physics2D
    {
        internal static HashSet<long> touching = new HashSet<long>();

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var b in Engine.bodies.ToArray())
            {
                if (b.destroyed || !b.go.activeInHierarchy) continue;
                if (b.gravityScale != 0) b.velocity += new Vector2(0, -9.81f * b.gravityScale * dt);
                Vector3 p = b.transform.position;
                b.transform.position = new Vector3(p.x + b.velocity.x * dt, p.y + b.velocity.y * dt, p.z);
            }
            var live = Engine.colliders.FindAll(c => !c.destroyed && c.enabled && c.go.activeInHierarchy);
            var min = new Vector2[live.Count]; var max = new Vector2[live.Count]; var body = new bool[live.Count];
            for (int i = 0; i < live.Count; i++) { live[i].Bounds(out min[i], out max[i]); body[i] = live[i].Body() != null; }
            var now = new HashSet<long>();
            var enter = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Pairs where neither collider is a trigger are skipped, so solid colliders
                    // never push each other apart or get OnCollisionEnter2D here, as they would in
                    // Unity.
                    if (!(live[i].isTrigger || live[j].isTrigger) || !(body[i] || body[j]) || live[i].go == live[j].go) continue;
                    // Overlap is tested on world axis-aligned boxes around each shape, so a circle
                    // or a turned box can trigger where Unity, which tests the shapes themselves,
                    // would not.
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y) continue;
                    long key = ((long)Math.Min(live[i].id, live[j].id) << 32) | (uint)Math.Max(live[i].id, live[j].id);
                    now.Add(key);
                    if (!touching.Contains(key)) enter.Add((live[i], live[j]));
                }
            touching = now;
            // Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and OnTriggerExit2D.
            foreach (var (a, b) in enter) { Send(a.go, b); Send(b.go, a); }
        }

        static void Send(GameObject g, Collider2D other)
        {
            if (g.destroyed) return;
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb) Engine.Send(mb, "OnTriggerEnter2D", other);
        }
    }
}
