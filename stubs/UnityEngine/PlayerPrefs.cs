// Stand-in for Unity's PlayerPrefs: saved ints, floats and (for NGUI's Localization) strings,
// kept in the file PlayerPrefs.txt in the current folder so that the next run reads them again.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return values.TryGetValue("int " + key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set("int " + key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return values.TryGetValue("float " + key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set("float " + key, value.ToString(CultureInfo.InvariantCulture));
        }

        internal static string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue("string " + key, out value) ? value : defaultValue;
        }

        internal static void SetString(string key, string value)
        {
            Set("string " + key, value);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            // The file is written again on every change, while Unity writes PlayerPrefs to disk
            // only on Save or when the application quits.
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
