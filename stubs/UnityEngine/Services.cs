// Stand-in for the Unity engine's services (Time, Debug, Application, SystemInfo, PlayerPrefs,
// Resources, WWW): only what the game's scripts call. PlayerPrefs live in a JSON file under
// Application.persistentDataPath, written on quit; WWW does real HTTP. Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug {
        /// <summary>
        /// Where the log goes; the host may point it elsewhere.
        /// </summary>
        public static TextWriter output = Console.Error;

        public static void Log(object aMessage) { output.WriteLine(aMessage); }
        public static void LogError(object aMessage) { output.WriteLine("Error: " + aMessage); }
        public static void LogException(Exception aException) { output.WriteLine("Exception: " + aException); }
    }

    public class UnityException : Exception {
        public UnityException(string aMessage) : base(aMessage) {
        }
    }

    /// <summary>
    /// Unity's enum has many more languages and an Unknown value; here any language not listed maps
    /// to English.
    /// </summary>
    public enum SystemLanguage {
        Chinese, Danish, Dutch, English, Finnish, French, German, Icelandic, Italian, Japanese,
        Latvian, Norwegian, Polish, Romanian, Russian, Swedish
    }

    public static class Application {
        /// <summary>
        /// Unity's persistentDataPath is read-only and lies in a per-user folder for the game; this
        /// stub defaults to a folder in the temp directory and can be reassigned.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "wordgame");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        /// <summary>
        /// The language of the process's UI culture, English when it is none of the known ones.
        /// </summary>
        public static SystemLanguage systemLanguage {
            get {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != culture && culture.Parent != CultureInfo.InvariantCulture) {
                    culture = culture.Parent;
                }
                string language = culture.EnglishName.Split(' ')[0];
                return Enum.TryParse(language, out SystemLanguage found) ? found : SystemLanguage.English;
            }
        }
    }

    public static class SystemInfo {
        /// <summary>
        /// Derived from the machine and user names, so it is stable on one machine.
        /// </summary>
        public static string deviceUniqueIdentifier {
            get {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class PlayerPrefs {
        private const string KFILENAME = "playerprefs.json";
        private static Dictionary<string, string[]> s_values = new Dictionary<string, string[]>();

        private static string filePath { get { return Path.Combine(Application.persistentDataPath, KFILENAME); } }

        internal static void load() {
            s_values = File.Exists(filePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(filePath))
                : new Dictionary<string, string[]>();
        }

        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(filePath, JsonSerializer.Serialize(s_values));
        }

        private static string get(string aKey, string aType) {
            return s_values.TryGetValue(aKey, out string[] v) && v[0] == aType ? v[1] : null;
        }

        public static int GetInt(string aKey, int aDefault = 0) {
            string v = get(aKey, "i");
            return v == null ? aDefault : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string aKey, float aDefault = 0f) {
            string v = get(aKey, "f");
            return v == null ? aDefault : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string aKey, string aDefault = "") {
            return get(aKey, "s") ?? aDefault;
        }

        public static void SetInt(string aKey, int aValue) { s_values[aKey] = new[] { "i", aValue.ToString(CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string aKey, float aValue) { s_values[aKey] = new[] { "f", aValue.ToString("R", CultureInfo.InvariantCulture) }; }
        public static void SetString(string aKey, string aValue) { s_values[aKey] = new[] { "s", aValue }; }
        public static bool HasKey(string aKey) { return s_values.ContainsKey(aKey); }
        public static void DeleteKey(string aKey) { s_values.Remove(aKey); }
        public static void DeleteAll() { s_values.Clear(); }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public static class Resources {
        /// <summary>
        /// Reads &lt;dataPath&gt;/Resources/&lt;path&gt;.* as a TextAsset; null when there is none.
        /// </summary>
        public static Object Load(string aPath) {
            // Unity loads assets of any type that are built into the player; this stub reads only
            // files on disk, always as text, and takes the first file that matches the name.
            string folder = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", aPath));
            if (!Directory.Exists(folder)) {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(aPath) + ".*")) {
                return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    /// <summary>
    /// A web request: POST when there is a body, else GET. It completes before the constructor
    /// returns; error is set when it fails.
    /// </summary>
    public class WWW {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string aUrl, byte[] aPostData, Dictionary<string, string> aHeaders) {
            try {
                HttpRequestMessage request = new HttpRequestMessage(aPostData == null ? HttpMethod.Get : HttpMethod.Post, aUrl);
                if (aPostData != null) {
                    request.Content = new ByteArrayContent(aPostData);
                }
                foreach (KeyValuePair<string, string> header in aHeaders ?? new Dictionary<string, string>()) {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null) {
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                HttpResponseMessage response = s_client.Send(request);
                text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode) {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                error = e.Message;
            }
            isDone = true;
        }
    }
}
