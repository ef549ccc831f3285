// Stand-in of the Unity engine's PlayerPrefs for running the game's scripts here; it is not the engine.
// The save outlives the program, as Unity's does: a plain text file, one key a line, named by the
// environment variable PLAYERPREFS, else PlayerPrefs.txt in the working directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> save;
        static string path;

        static Dictionary<string, object> Keys
        {
            get
            {
                if (save == null)
                {
                    path = Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "PlayerPrefs.txt";
                    save = new Dictionary<string, object>();
                    foreach (string[] line in File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 3)) : new string[0][])
                    {
                        save[line[1]] = line[0] == "int" ? int.Parse(line[2]) : line[0] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : line[2];
                    }
                }
                return save;
            }
        }

        public static int GetInt(string key) => Keys.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Keys.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => Keys.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Keys.Clear();
            Write();
        }

        static void Set(string key, object value)
        {
            Keys[key] = value;
            Write();
        }

        static void Write()
        {
            File.WriteAllLines(path, save.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
                + "\t" + kv.Key + "\t" + (kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value)));
        }
    }
}
