// Stand-in for UnityEngine.Time, Input, KeyCode, Screen and SleepTimeout (the Unity engine): a simulated clock
// advanced by Engine.Frame (1/60 s real time per frame, scaled by timeScale) and keys held by Engine.HoldKey, each
// down in the first frame that holds it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, dt;
        public static float time => (float)now;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), was = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !was.Contains(key);
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
