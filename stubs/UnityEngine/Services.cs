// Stand-in for the Unity engine's services (not Unity itself): time, random, log, input, screen,
// preferences, JSON, web requests, scene loading and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble never returns 1, so this value lies in [0, 1). Unity's Random.value can also
        /// return 1.
        /// </summary>
        public static float value => (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Log("Warning: " + message);
    }

    /// <summary>
    /// These members are numbered from 0 in declaration order. Unity's own KeyCode numbers differ,
    /// for example Space is 32 and A is 97.
    /// </summary>
    public enum KeyCode { None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
    }

    public enum SystemLanguage { English, Spanish, Unknown }

    public static class Application
    {
        /// <summary>
        /// This stub uses the working folder, whereas Unity gives a per-application folder that
        /// depends on the platform.
        /// </summary>
        public static string persistentDataPath => Directory.GetCurrentDirectory();

        /// <summary>From LANG: es → Spanish, en → English, else Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("es") ? SystemLanguage.Spanish : lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>Ends the run as the console's quit does: OnApplicationQuit to every script, preferences saved.</summary>
        public static void Quit()
        {
            foreach (var s in Engine.Scripts()) Engine.Call(s, "OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder: read at first use, written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                        prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
    }

    /// <summary>Public fields to and from JSON.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields also writes public properties and skips private
        /// [SerializeField] fields. Unity's JsonUtility reads fields only, including private ones
        /// marked [SerializeField].
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj, bool prettyPrint = false) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (var p in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                FieldInfo f = objectToOverwrite.GetType().GetField(p.Name);
                f?.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
            }
        }
    }

    /// <summary>A real HTTP request (POST with a body, else GET), made at once.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpResponseMessage response;
        public string text { get; } = "";
        public string error { get; }

        public WWW(string url, byte[] postData = null, Dictionary<string, string> headers = null)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                foreach (var h in headers ?? new Dictionary<string, string>())
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // The constructor blocks until the reply arrives or the ten-second timeout passes.
                // Unity's WWW downloads in the background and is read after yielding it.
                response = client.Send(request);
                text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() => response?.Dispose();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>
    /// The type argument is dropped, and AddComponent never looks at this attribute. Unity's
    /// AddComponent adds the required component as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads at the end of the frame: every root not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return Engine.pendingLoad = new AsyncOperation();
        }
    }
}
