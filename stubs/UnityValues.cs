// Stand-in for the Unity engine's values and static services: Vector3, Quaternion, Color, Mathf,
// Time, PlayerPrefs (kept in memory), Input, Application and Resources. There is no device, browser
// or app shell here: Quit and OpenURL print what they do.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>
    /// Carries Euler angles only.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Scaled seconds since the host began; Invoke counts on it.</summary>
        public static float time { get; internal set; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// True during the frame for which the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";

        /// <summary>
        /// Destroys the current scene's objects and runs the builder that the host registered
        /// under that name, if any.
        /// </summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.scene)
            {
                go.destroyed = true;
            }
            GameObject.scene.Clear();
            loadedLevel = SceneRegistry.scenes.FindIndex(scene => scene.name == name);
            loadedLevelName = name;
            if (loadedLevel >= 0)
            {
                SceneRegistry.scenes[loadedLevel].build();
            }
        }

        /// <summary>
        /// The index is the scene's place in the host's list, as in the build settings.
        /// </summary>
        public static void LoadLevel(int index)
        {
            LoadLevel(SceneRegistry.scenes[index].name);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the application closes");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds Resources/path.* beside the program and returns a blank GameObject template that is
        /// not in the scene; null where there is no such file.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, file + ".*").Length == 0)
            {
                return null;
            }
            return new GameObject(file, false);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host's list of scenes (stand-in only): a name and the builder that makes its objects in
    /// code, in the order of Unity's build settings.
    /// </summary>
    public static class SceneRegistry
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

        public static void Register(string name, Action build)
        {
            scenes.Add((name, build));
        }
    }
}
