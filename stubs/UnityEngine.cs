// Stand-in for the Unity engine, with only the members the scripts call; Frame runs one frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public static List<GameObject> all = new();
    public string tag;
    public bool activeSelf = true;
    /// <summary>
    /// Unlike Unity, where every GameObject has a Transform, a new one here has no components.
    /// </summary>
    public List<Component> components = new();

    public GameObject()
    {
        all.Add(this);
    }
    public void SetActive(bool value)
    {
        activeSelf = value;
    }
    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public static GameObject FindGameObjectWithTag(string tag)
    {
        return all.Find(g => g.activeSelf && g.tag == tag);
    }
}

public class Component
{
    public GameObject gameObject;
}

public class Transform : Component
{
}

public enum LightShadows { None, Hard, Soft }

public class Light : Component
{
    public LightShadows shadows;
}

public class MonoBehaviour : Component
{
    bool started;
    List<IEnumerator> coroutines = new();

    public void StartCoroutine(string methodName, object value = null)
    {
        StartCoroutine((IEnumerator)Call(methodName, value == null ? null : new[] { value }));
    }
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            coroutines.Add(routine);
        }
    }
    object Call(string methodName, object[] args)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return method?.Invoke(this, args);
    }
    public static void Frame(float seconds)
    {
        foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.gameObject.activeSelf).ToArray())
        {
            IEnumerator[] waiting = behaviour.coroutines.ToArray();
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            behaviour.Call("Update", null);
            foreach (IEnumerator routine in waiting)
            {
                // Yielding null or a non-WaitForSeconds value fails here; Unity resumes such a
                // coroutine next frame.
                WaitForSeconds wait = (WaitForSeconds)routine.Current;
                wait.left -= wait is WaitForSecondsRealtime ? seconds : seconds * Time.timeScale;
                if (wait.left <= 0f && !routine.MoveNext())
                {
                    behaviour.coroutines.Remove(routine);
                }
            }
        }
    }
}

public class WaitForSeconds(float seconds)
{
    public float left = seconds;
}

public class WaitForSecondsRealtime(float seconds) : WaitForSeconds(seconds)
{
}

public static class Time
{
    public static float timeScale = 1f;
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color white = new Color(1f, 1f, 1f, 1f);
    public static Color grey = new Color(0.5f, 0.5f, 0.5f, 1f);
}

public static class RenderSettings
{
    public static Color ambientLight;
}

public static class Resources
{
    /// <summary>
    /// Does nothing here, unlike Unity, which unloads unreferenced assets and returns an
    /// AsyncOperation.
    /// </summary>
    public static void UnloadUnusedAssets()
    {
    }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only, unlike Unity, which saves them between runs.
    /// </summary>
    static Dictionary<string, int> ints = new();

    public static int GetInt(string key, int defaultValue)
    {
        return ints.GetValueOrDefault(key, defaultValue);
    }
    public static void SetInt(string key, int value)
    {
        ints[key] = value;
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        System.Console.WriteLine(message);
    }
}
