// Stand-in for the Unity engine's platform side (UnityEngine): Input, Application, QualitySettings,
// PlayerPrefs, Debug, Resources, and AndroidJavaObject / AndroidJavaClass answering the game's
// Android plugin. Not Unity. Settings it reads: PLAYERPREFS_PATH (the PlayerPrefs file, by default
// ~/.config/unity3d/playerprefs.json) and the machine's locale (LC_ALL, else LANG) for GetLocale.
// Input.SetTouches, Input.PressKey and Resources.Register are the host's handles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        static Touch[] sTouches = new Touch[0];
        static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

        public static Touch[] touches => (Touch[])sTouches.Clone();
        public static Touch GetTouch(int index) => sTouches[index];
        public static Vector3 mousePosition => sTouches.Length > 0 ? (Vector3)sTouches[0].position : Vector3.zero;

        /// <summary>True in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => sKeysDown.Contains(key);

        /// <summary>The fingers on the screen from now on; none lifts them all.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            sTouches = touches;
        }

        public static void PressKey(KeyCode key)
        {
            sKeysDown.Add(key);
        }

        internal static void EndFrame()
        {
            sKeysDown.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;

        public static void OpenURL(string url)
        {
            Debug.Log("[url] " + url);
        }

        /// <summary>Sends OnApplicationQuit, saves PlayerPrefs; Engine.isQuitting then tells the host.</summary>
        public static void Quit()
        {
            Debug.Log("[app] quit");
            Engine.Quit();
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Kept in a file, written at the end of a frame in which a value changed.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sValues;
        static bool sIsDirty;

        static string FilePath
        {
            get
            {
                string tPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(tPath)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "playerprefs.json")
                    : tPath;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = File.Exists(FilePath) && new FileInfo(FilePath).Length > 0
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return sValues;
            }
        }

        static string Get(string tKey, char tType)
        {
            return Values.TryGetValue(tKey, out string tValue) && tValue[0] == tType ? tValue.Substring(2) : null;
        }

        static void Set(string tKey, char tType, string tValue)
        {
            Values[tKey] = tType + ":" + tValue;
            sIsDirty = true;
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            sIsDirty = false;
        }

        internal static void Flush()
        {
            if (sIsDirty)
            {
                Save();
            }
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        /// <summary>Makes a game object an asset that Load finds by its path; it leaves the scene.</summary>
        public static void Register(string path, GameObject asset)
        {
            asset.SetActive(false);
            Engine.sRoots.Remove(asset);
            sAssets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return sAssets.TryGetValue(path, out Object tAsset) ? tAsset as T : null;
        }

        /// <summary>Every loaded component of the type, inactive ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.FindAll<T>().ToArray();
        }
    }

    /// <summary>
    /// Answers the Android classes the game calls: the app's plugin
    /// com.valtetix.androidplugin.MainActivity (GetLocale, ToastMessage, SetUnityActivity) and
    /// com.unity3d.player.UnityPlayer's currentActivity.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string mClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            mClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "ToastMessage":
                    Debug.Log("[toast] " + args[0]);
                    break;
                case "SetUnityActivity":
                    break;
                default:
                    Debug.LogError("AndroidJavaObject: no method " + methodName + " on " + mClassName);
                    break;
            }
        }

        /// <summary>GetLocale gives the country of the machine's locale: ko_KR.UTF-8 gives "KR".</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName != "GetLocale")
            {
                Debug.LogError("AndroidJavaObject: no method " + methodName + " on " + mClassName);
                return default;
            }
            string tLocale = Environment.GetEnvironmentVariable("LC_ALL");
            if (string.IsNullOrEmpty(tLocale))
            {
                tLocale = Environment.GetEnvironmentVariable("LANG") ?? "";
            }
            string tName = tLocale.Split('.', '@')[0];
            int tSeparator = tName.IndexOf('_');
            return (T)(object)(tSeparator < 0 ? "" : tName.Substring(tSeparator + 1));
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject("android.app.Activity");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
