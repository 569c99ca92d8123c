// Stand-in for the Unity engine's application, scene, time and utility types, so the game's
// scripts run here without the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// The desktop player of this machine; the host may set it to play a phone.
        /// </summary>
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static string persistentDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "TimeManagerEngine"); }
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            FrameLoop.pendingLoad = new AsyncOperation { sceneName = name };
            return FrameLoop.pendingLoad;
        }

        public static void Quit()
        {
            FrameLoop.QuitRequested = true;
        }
    }

    public static class Time
    {
        internal static int frameCount;

        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A value between the two bounds, in either order.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float) random.NextDouble();
        }
    }

    /// <summary>
    /// Maps JSON keys to public fields only; properties are left out.
    /// </summary>
    public static class JsonUtility
    {
        class PublicFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public).Cast<MemberInfo>().ToList();
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new PublicFields() };

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    /// <summary>
    /// What a coroutine may wait on; it resumes once keepWaiting is false.
    /// </summary>
    public class YieldInstruction
    {
        internal virtual bool keepWaiting
        {
            get { return false; }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A scene load that waits, at progress 0.9, until its activation is allowed.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public bool allowSceneActivation = true;

        public bool isDone { get; internal set; }

        public float progress
        {
            get { return isDone ? 1 : 0.9f; }
        }

        internal override bool keepWaiting
        {
            get { return !isDone; }
        }
    }

    /// <summary>
    /// Reads a local file:// address at once.
    /// </summary>
    public class WWW : YieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            text = File.ReadAllText(new Uri(url).LocalPath);
        }

        public string text { get; }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            FrameLoop.pendingScene = sceneName;
        }
    }
}
