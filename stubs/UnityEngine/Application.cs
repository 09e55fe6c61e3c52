// Stand-in for UnityEngine.Application, SystemInfo and Screen: language from the process's culture, a data folder the host can set.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>
        /// The host can set this, and it defaults to a folder under the temp path; Unity's is
        /// read-only and chosen per platform.
        /// </summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Path.Combine(Path.GetTempPath(), "unity-host-data");
            set => dataPath = value;
        }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); Host.OpenedUrls.Add(url); }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.Name.StartsWith("zh")) return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                string english = culture.Parent != CultureInfo.InvariantCulture && culture.Parent.Name.Length > 0 ? culture.Parent.EnglishName : culture.EnglishName;
                return Enum.TryParse(english, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
            }
        }
    }

    public static class SystemInfo
    {
        /// <summary>The graphics device's shader model times ten; the host sets it (0: no graphics device).</summary>
        public static int graphicsShaderLevel { get; set; }
        static SystemInfo() => Host.HostReset += () => graphicsShaderLevel = 0;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// fullscreen is ignored here, unlike Unity, which also switches the display mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }
}
