// Stand-in for UnityEngine.Debug (the Unity engine): each message is one line "[log] ..." on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine("[log] " + message);
    }
}
