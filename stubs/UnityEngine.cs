// A plain stand-in for the Unity engine, which no registry serves: only the members these scripts
// call, plus the engine's own work they rely on (components, Awake/Start/Update, coroutines, the
// frame loop in Engine.Frame, SendMessage, PlayerPrefs kept in a file). Renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute { }

    public enum KeyCode { Escape }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public record struct Quaternion(float x, float y, float z, float w);

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        static KeyCode? pressed;
        // The key counts as pressed during the next frame only.
        public static void Press(KeyCode key) => pressed = key;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
        internal static void EndFrame() => pressed = null;
    }

    /// <summary>Ints kept as key=value lines in the file at path.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        static Dictionary<string, int> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class GameObject
    {
        public string tag;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                behaviour.Call("Awake", null);
            }
            return component;
        }

        // Calls the named method, private ones too, on every behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        // Degrees about each axis; the scripts only turn about x.
        public Vector3 eulerAngles;
        public void Rotate(Vector3 eulers) => eulerAngles = new Vector3(
            (eulerAngles.x + eulers.x) % 360, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
        public Quaternion rotation
        {
            set => eulerAngles = new Vector3(2 * MathF.Atan2(value.x, value.w) * 180 / MathF.PI, 0, 0);
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Animator : Component
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.Error.WriteLine(message);

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        // Runs the routine to its first yield; the frame loop resumes it.
        public object StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
            return routine;
        }
    }

    /// <summary>The engine's frame loop, which the host drives.</summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

        // Runs the routine to its next yield; a WaitForSeconds is met a hair early, so that float
        // sums of frame times reach it.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) - 0.0001f));
        }

        // Start once, before the first Update, on behaviours whose object is active.
        static void StartNew()
        {
            foreach (var behaviour in behaviours.ToList())
                if (behaviour.gameObject.activeSelf && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartNew();
            foreach (var behaviour in behaviours.ToList())
                if (behaviour.gameObject.activeSelf)
                    behaviour.Call("Update", null);
            foreach (var due in routines.Where(r => r.resumeAt <= Time.time).ToList())
            {
                routines.Remove(due);
                Resume(due.routine);
            }
            // Objects shown during the frame start before the next one, and before its triggers.
            StartNew();
            Input.EndFrame();
        }

        // Drops every behaviour and coroutine before a new scene is built.
        public static void NewScene()
        {
            behaviours.Clear();
            routines.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
