// Stand-in for Unity's player loop, time, input and small services, driven by the host; not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
    public static Action<int> BuildScene;
    public static bool quit;
    public static readonly HashSet<KeyCode> keysDown = new(), keysUp = new();
    internal static readonly List<GameObject> objects = new();
    internal static int scene;
    internal static int? sceneToLoad;
    private static readonly List<(Object owner, float time, Action action)> timers = new();

    // The live, active objects of the loaded scene.
    public static List<GameObject> Objects => objects.Where(o => o.activeSelf).ToList();

    internal static void After(Object owner, float time, Action action) => timers.Add((owner, time, action));

    public static void Load(int buildIndex)
    {
        objects.ToList().ForEach(o => o.Kill());
        timers.Clear();
        scene = buildIndex;
        sceneToLoad = null;
        BuildScene(buildIndex);
    }

    public static void Frame(float dt)
    {
        Time.deltaTime = dt * Time.timeScale;
        List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
        // Awake runs here, in the first frame an object is live, not at creation as in Unity.
        fresh.ForEach(b => b.Call("Awake"));
        fresh.ForEach(b => b.started = true);
        fresh.ForEach(b => b.Call("Start"));
        // FixedUpdate and the physics step run once per frame with the scaled time; Unity runs
        // them on its fixed step, possibly several times in a frame or not at all.
        Behaviours().ForEach(b => b.Call("FixedUpdate"));
        Objects.ForEach(Physics2D.Step);
        Behaviours().ForEach(b => b.Call("Update"));
        List<(Object owner, float time, Action action)> due = timers.ToList();
        timers.Clear();
        foreach ((Object owner, float time, Action action) in due.Where(t => t.owner))
        {
            if (time > Time.deltaTime) timers.Add((owner, time - Time.deltaTime, action));
            else action();
        }
        keysDown.Clear();
        keysUp.Clear();
        if (sceneToLoad != null) Load(sceneToLoad.Value);
    }

    private static List<MonoBehaviour> Behaviours() => Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b).ToList();
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1f;
}

public enum KeyCode
{
    A, D, Space, Escape
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept only in memory for this process, unlike Unity's PlayerPrefs, which are stored on disk
    /// between runs.
    /// </summary>
    private static readonly Dictionary<string, object> prefs = new();

    public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
    public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0f;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Random
{
    private static readonly System.Random random = new();

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Gizmos
{
    public static Color color;

    public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine(FormattableString.Invariant($"gizmo: wire sphere {color} at {center} radius {radius}"));
}
