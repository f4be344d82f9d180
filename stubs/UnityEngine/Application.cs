// Stand-in for Unity's Application: the loaded level, LoadLevel through the scene builders that
// World holds, Quit, and the system language taken from the current culture.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            { "de", SystemLanguage.German }, { "en", SystemLanguage.English }, { "es", SystemLanguage.Spanish },
            { "fr", SystemLanguage.French }, { "it", SystemLanguage.Italian }, { "pt", SystemLanguage.Portuguese },
            { "ru", SystemLanguage.Russian }, { "tr", SystemLanguage.Turkish },
        };

        public static string loadedLevelName { get; internal set; } = "";

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return languages.TryGetValue(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>Loads the level at the end of the frame; a level with no builder is not loaded.</summary>
        public static void LoadLevel(string name)
        {
            if (World.Scenes.ContainsKey(name))
            {
                World.levelToLoad = name;
            }
            else
            {
                Debug.Log("Level '" + name + "' is not in the build");
            }
        }

        public static void Quit()
        {
            World.QuitRequested = true;
        }
    }

    public enum SystemLanguage
    {
        English,
        French,
        German,
        Italian,
        Portuguese,
        Russian,
        Spanish,
        Turkish,
        Unknown,
    }
}
