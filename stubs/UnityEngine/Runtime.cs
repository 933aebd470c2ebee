// Stand-in for Unity's runtime services: Time, Application, Debug, Resources, TextAsset, PlayerPrefs, LayerMask and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Application
    {
        public static int targetFrameRate;
        public static string version = "1.4";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isPlaying = true;

        /// <summary>Where PlayerPrefs and the game's files are kept; the host or a test sets it.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type != LogType.Log) Console.Error.WriteLine("[" + type + "] " + text);
            logMessageReceived?.Invoke(text, "", type);
        }

        public static void Quit() { EngineLoop.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message, LogType.Log); }

        public static void LogWarning(object message) { Application.Log(message, LogType.Warning); }

        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogError(object message) { Application.Log(message, LogType.Error); }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception) { Application.Log(exception, LogType.Exception); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class TextAsset : Object
    {
        internal TextAsset() { }

        public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }

        public byte[] bytes { get; internal set; }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>A text file gives a TextAsset, a view (.json under Prefabs) a GameObject; no file gives a blank placeholder.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset) && asset != null) return asset;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            string file = files.Length == 0 ? null : files[0];
            if (file == null)
            {
                asset = new GameObject(Path.GetFileName(path), true);
            }
            else if (file.EndsWith(".json") && path.StartsWith("Prefabs/"))
            {
                asset = ViewLoader.Build(File.ReadAllText(file));
            }
            else
            {
                asset = new TextAsset { bytes = File.ReadAllBytes(file), name = Path.GetFileName(path) };
            }
            loaded[path] = asset;
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "UIHigh", "Projectile", "FrontStage" };
        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }

        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
