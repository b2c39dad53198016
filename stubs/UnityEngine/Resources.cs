// Stand-in for UnityEngine.Resources, TextAsset and JsonUtility (the Unity engine): Resources.Load reads text files
// from the Resources folder next to the program (src/Resources is copied there); JsonUtility uses System.Text.Json
// on public fields.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string p = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (var f in new[] { p + ".json", p + ".txt", p })
                if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, opts);
    }
}
