// Stand-in for UnityEngine.Application, RuntimePlatform, SystemLanguage and SystemInfo (the Unity engine): an Android player whose
// language follows the machine's culture; Quit sends OnApplicationQuit and ends the run, OpenURL is logged. persistentDataPath is the
// one place GAME_SAVE_DIR is read. The device id is this machine's name.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ko" => SystemLanguage.Korean,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown,
        };

        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string d && d != "" ? d : Directory.GetCurrentDirectory();

        public static void Quit() => Engine.Quit();

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }
}
