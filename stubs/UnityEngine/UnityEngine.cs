// Stand-in for the Unity engine (not Unity): only the members that the game calls. The host (the
// example in example/) does Unity's part: it makes the GameObjects, calls Start and Update through
// SendMessage, sets Time.deltaTime each frame and hears Application.quitting.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> _components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal T GetComponent<T>() where T : Component
        {
            // There are no prefabs: a component that is asked for and missing is added blank.
            return _components.OfType<T>().FirstOrDefault() ?? AddComponent<T>();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Calls the message method (Start, Update, OnApplicationQuit ...) by name, as Unity does.
        /// </summary>
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public record struct Vector2Int(int x, int y);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new Color(0, 1, 0, 1);

        public static Color black => new Color(0, 0, 0, 1);
    }

    public static class Random
    {
        /// <summary>
        /// max is left out; min comes back when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : System.Random.Shared.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Kept as JSON in a file beside the program, so that what one run saves is there in the next.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Load().TryGetValue(key, out var value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }
    }
}
