// Stand-in for the game engine's services (Unity's UnityEngine), not a rebuild: scene loading, the
// system language, PlayerPrefs, Resources, the web request and the platform's sign-in, with only the
// members that the game's scripts call. There is no network and no sign-in service here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, Dutch, English, French, German, Italian,
        Japanese, Korean, Portuguese, Russian, Spanish, Unknown
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = "";

        /// <summary>Ends every object of the scene and names the new one; the host builds its objects.</summary>
        public static void LoadLevel(string name)
        {
            foreach (var root in Scene.roots.ToList()) Object.DestroyImmediate(root);
            loadedLevelName = name;
        }

        /// <summary>Named from the machine's UI culture; English where that is unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                string language = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
                return Enum.TryParse(language.Split(' ')[0], out SystemLanguage found) && found != SystemLanguage.Unknown ? found : SystemLanguage.English;
            }
        }
    }

    /// <summary>Kept in a file beside the program, so that the next launch finds what this one stored.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    public static class Resources
    {
        /// <summary>The file Resources/&lt;path&gt;.&lt;any extension&gt; beside the program, null where there is none.</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return found == null ? null : new TextAsset(File.ReadAllBytes(found));
        }

        public static Object Load(string path, Type type)
        {
            var asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>Nothing is cached here, so there is nothing to free.</summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>There is no network here: each request ends at once with an error.</summary>
    public class WWW
    {
        public WWW(string url) { error = "No network: " + url; }
        public string error { get; }
        public bool isDone => true;
    }

    /// <summary>There is no sign-in service here: authentication answers false.</summary>
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public class LocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }
}
