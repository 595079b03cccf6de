// Stand-in for the Unity engine: Time, Screen, settings, resources, JSON, logging, attributes and simple components. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>Frame clock, driven by EngineHost.RunFrame.</summary>
    public static class Time
    {
        internal static double now;
        internal static float frameDelta;
        internal static int frames;
        internal static bool inFixed;

        /// <summary>The frame's seconds (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        /// <summary>
        /// Inside FixedUpdate this still gives the frame clock, unlike Unity, which gives
        /// Time.fixedTime there.
        /// </summary>
        public static float time => (float)now;
        public static int frameCount => frames;
        /// <summary>
        /// This is fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;

        internal Resolution(int w, int h, int r) { width = w; height = h; refreshRate = r; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are always the same three 60 Hz modes, unlike Unity, which lists the modes the
        /// display supports.
        /// </summary>
        public static Resolution[] resolutions => new[] { new Resolution(1280, 720, 60), new Resolution(1600, 900, 60), new Resolution(1920, 1080, 60) };
        public static Resolution currentResolution { get; private set; }
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;
        public static bool fullScreen { get; set; }

        static Screen() => Reset();

        internal static void Reset() => SetResolution(1920, 1080, true, 60);

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            // The change takes effect at once, unlike Unity, which switches when the current frame
            // ends; a refresh rate of 0 or less is stored as 60.
            currentResolution = new Resolution(width, height, preferredRefreshRate > 0 ? preferredRefreshRate : 60);
            fullScreen = fullscreen;
        }
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    /// <summary>Render quality switches (only stored).</summary>
    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing, masterTextureLimit;
        public static ShadowQuality shadows;
        public static ShadowResolution shadowResolution;

        static QualitySettings() => Reset();

        internal static void Reset()
        {
            vSyncCount = 1;
            antiAliasing = masterTextureLimit = 0;
            shadows = ShadowQuality.All;
            shadowResolution = ShadowResolution.Medium;
        }
    }

    public static class Application
    {
        /// <summary>$PERSISTENT_DATA_PATH, else ~/.local/share/colina.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p.Length > 0
            ? p
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "colina");
    }

    public static class Resources
    {
        /// <summary>Live objects of the type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            Object.Sweep();
            return Object.all.OfType<T>().ToArray();
        }

        /// <summary>TextAsset from Resources/&lt;path&gt;.json or .txt beside the program, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string f = new[] { ".json", ".txt" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
            // Only a TextAsset comes back here, and asking for any other type gives null, unlike
            // Unity, which loads other asset types too.
            return f is null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } as T;
        }
    }

    /// <summary>JSON over public fields (properties ignored), enums as numbers.</summary>
    public static class JsonUtility
    {
        static JsonSerializerOptions Options(bool pretty) => new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = pretty,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { ti => ti.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList().ForEach(p => ti.Properties.Remove(p)) }
            }
        };

        static readonly JsonSerializerOptions plain = Options(false), pretty = Options(true);

        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj is null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, plain);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>
        /// This draws nothing in this stub, unlike Unity, which draws a solid sphere in the Scene
        /// view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    /// <summary>AddComponent adds these types first when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(params Type[] types) { this.types = types; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : default;
    }

    /// <summary>material is this renderer's own copy, made on first access.</summary>
    public class Renderer : Component
    {
        Material shared;
        bool own;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

        public Material material
        {
            get
            {
                if (!own)
                {
                    shared = shared is null ? new Material() : new Material(shared);
                    own = true;
                }
                return shared;
            }
        }
    }

    /// <summary>Triggers come from EngineHost.Touch/Part.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class Light : Behaviour { }

    public class Animator : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
