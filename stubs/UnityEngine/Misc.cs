// Stand-ins for Unity's small pieces: inspector attributes, SendMessageOptions, Screen, SleepTimeout, SystemInfo, JsonUtility.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class HideInInspector : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here, whereas Unity reports the real screen or window size in
        /// pixels.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "PC";
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions engOptions = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), engOptions);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, engOptions);
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
