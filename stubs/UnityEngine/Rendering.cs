// Stand-in for Unity's 2D rendering and animation (the Unity engine): Sprite, SpriteRenderer, Animator and
// RuntimeAnimatorController hold their values; nothing is drawn or animated. A blank placeholder is `new Sprite { name = "..." }`.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RuntimeAnimatorController : Object { }

    // Parameters and triggers are recorded; no state machine runs.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => bools[name] = true;
    }
}
