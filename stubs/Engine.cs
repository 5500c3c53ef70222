// Stand-in for the rest of the Unity engine that the scripts call: time, input, randomness, logging,
// saving, attributes, and components whose art, sound and animation have no device here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        internal static double now;

        public static float time => (float)now;
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Buttons are down on this frame; so is an axis that turns to a new non-zero value.
        /// </summary>
        internal static void SetFrame(Dictionary<string, float> newAxes, IEnumerable<string> buttons)
        {
            pressed = new HashSet<string>(buttons);
            foreach (var axis in newAxes)
            {
                if (axis.Value != 0 && GetAxis(axis.Key) != axis.Value)
                {
                    pressed.Add(axis.Key);
                }
            }
            axes = newAxes;
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static float GetAxisRaw(string axisName) => Math.Sign(GetAxis(axisName));

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    }

    public static class Random
    {
        static System.Random generator = new System.Random(1);

        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>
    /// Draws nothing: only the editor draws gizmos, and there is no renderer here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "platformer-saves")).FullName;
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });

        /// <summary>
        /// Fills the public fields of an object made without its constructor.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                FieldInfo field = typeof(T).GetField(property.Name);
                field?.SetValue(obj, property.Value.Deserialize(field.FieldType));
            }
            return (T)obj;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    /// <summary>
    /// No state machine: it keeps the parameters and the triggers set, for the host to read.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name) => triggers.Add(name);
    }

    /// <summary>
    /// No sound device: the clips played are recorded by name for the host to show.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public static List<string> heard = new List<string>();

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            heard.Add(clip.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
    }

    public class Material : Object
    {
        Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public void SetTexture(string name, Texture2D value) => textures[name] = value;

        public Texture2D GetTexture(string name) => textures.TryGetValue(name, out Texture2D value) ? value : null;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        Material ownMaterial;

        public Material material => ownMaterial ??= new Material();
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// The stopped system's object goes.
        /// </summary>
        public void Stop()
        {
            Destroy(gameObject);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
