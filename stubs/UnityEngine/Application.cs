// Stand-in for Unity's Application and AsyncOperation (the engine can't be had here): the
// platform is set by the host, the system language comes from the current UI culture, and a
// scene in the host's build list loads over frames.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        Unknown,
    }

    public class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static string loadedLevelName { get; internal set; } = "";

        public static SystemLanguage systemLanguage
        {
            get
            {
                for (CultureInfo culture = CultureInfo.CurrentUICulture; culture.Name != ""; culture = culture.Parent)
                {
                    switch (culture.Name)
                    {
                        case "zh-Hans": return SystemLanguage.ChineseSimplified;
                        case "zh-Hant": return SystemLanguage.ChineseTraditional;
                        case "zh": return SystemLanguage.Chinese;
                        case "en": return SystemLanguage.English;
                    }
                }
                return SystemLanguage.Unknown;
            }
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (!Host.BuildScenes.Contains(name))
            {
                Debug.LogError("Scene '" + name + "' is not in the build");
                return null;
            }
            var operation = new AsyncOperation(name);
            Host.loads.Add(operation);
            return operation;
        }
    }

    public class AsyncOperation
    {
        private readonly string sceneName;
        private int frames;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public bool allowSceneActivation { get; set; } = true;

        public float progress { get; private set; }

        public bool isDone { get; private set; }

        // One frame of loading: progress climbs to 0.9 and holds there until activation is allowed.
        internal bool Step()
        {
            progress = Math.Min(0.9f, ++frames / 10f);
            if (progress < 0.9f || !allowSceneActivation)
            {
                return false;
            }
            progress = 1;
            isDone = true;
            Host.ActivateScene(sceneName);
            return true;
        }
    }
}
