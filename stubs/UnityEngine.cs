// Stand-in for the Unity engine: the members that the code calls. Engine.Run plays the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.scene.SelectMany(g => g.components).OfType<T>().ToArray();

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new(original.name + "(Clone)");
        // The clone gets a fresh Transform, no children and a shallow copy of each other
        // component, started flag included, so a copy of a started script never runs Start; Unity
        // copies the transform and hierarchy and runs Start on clones.
        foreach (Component c in original.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
        Engine.scene.Add(this);
    }

    /// <summary>
    /// This only sets the flag: Update still runs and FindObjectsOfType still returns the object's
    /// components, unlike Unity, which stops an inactive object's scripts and skips it in searches.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Engine.Call(this, methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localScale = new(1, 1, 1);
    public Vector3 eulerAngles;

    public void Rotate(float x, float y, float z) => eulerAngles = new((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
}

public record struct Vector3(float x, float y, float z);
public record WaitForSeconds(float seconds);
public class TextAsset : Object { public string text; }
public class Sprite : Object { }
public class Texture : Object { }
/// <summary>
/// Any Camera counts here, unlike Unity, which needs an enabled camera tagged MainCamera.
/// </summary>
public class Camera : Behaviour { public static Camera main => FindObjectOfType<Camera>(); }
/// <summary>
/// A fixed 0.01 s per frame, unlike Unity's measured frame time.
/// </summary>
public static class Time { public static float deltaTime => 0.01f; }
public static class Mathf { public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f); }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class PlayerPrefs
{
    static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static readonly Dictionary<string, string> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new();

    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
    public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value.ToString();
    public static void SetString(string key, string value) => values[key] = value;
    public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
}

// Files beside the program: .txt, .png, or .prefab (out of the scene) with a component type a line.
public static class Resources
{
    static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

    public static T Load<T>(string path) where T : Object => Load(path) as T;
    public static Object Load(string path) => Directory.GetFiles(Path.Combine(root, Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*").Select(Read).FirstOrDefault();
    public static T[] LoadAll<T>(string path) where T : Object => Directory.GetFiles(Path.Combine(root, path)).Select(Read).OfType<T>().ToArray();

    static Object Read(string file)
    {
        string name = Path.GetFileNameWithoutExtension(file);
        if (file.EndsWith(".txt")) return new TextAsset { name = name, text = File.ReadAllText(file) };
        if (file.EndsWith(".png")) return new Sprite { name = name };
        GameObject prefab = new(name);
        Engine.scene.Remove(prefab);
        foreach (string type in File.ReadAllLines(file)) prefab.Add((Component)Activator.CreateInstance(typeof(Engine).Assembly.GetType(type)));
        return prefab;
    }
}

// Frames of 0.01 s: Start once on new MonoBehaviours, then due coroutines, then Update.
public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    static readonly List<(MonoBehaviour owner, IEnumerator steps, double due)> routines = new();
    static double now;

    internal static void Start(MonoBehaviour owner, IEnumerator steps)
    {
        if (steps.MoveNext()) routines.Add((owner, steps, now + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal static void Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

    static List<MonoBehaviour> Behaviours(bool started) => scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.started == started).ToList();

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++, now += Time.deltaTime)
        {
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            var due = routines.Where(r => r.due <= now + Time.deltaTime / 2).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var r in due.Where(r => scene.Contains(r.owner.gameObject))) Start(r.owner, r.steps);
            foreach (MonoBehaviour behaviour in Behaviours(true)) Call(behaviour, "Update");
        }
    }
}
