// Заглушка (stand-in) движка Unity, не настоящий движок.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    /// <summary>
    /// Unity delays destruction until after the current Update loop; here removal and every
    /// OnDestroy happen at once.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.transform.Siblings.Remove(obj.transform);
        foreach (var gameObject in obj.Tree())
        {
            gameObject.destroyed = true;
            foreach (var component in gameObject.components)
            {
                component.destroyed = true;
                component.Call("OnDestroy");
            }
        }
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = original.Copy(null);
        clone.name += "(Clone)";
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        foreach (var component in clone.GetComponentsInChildren<Component>())
            component.Wake();
        return clone;
    }
}

public enum PrimitiveType { Cube }

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        transform.Siblings.Add(transform);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Unity's SetActive also runs OnEnable or OnDisable, and Awake on first activation; this only
    /// flips the flag.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = Attach(new T());
        component.Wake();
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components).OfType<T>().ToArray();

    /// <summary>
    /// Unity's SendMessage reaches only MonoBehaviours and logs an error when no method matches;
    /// this tries every component and stays silent.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var component in components)
            component.Call(methodName, value);
    }

    public static GameObject CreatePrimitive(PrimitiveType type)
    {
        var primitive = new GameObject(type.ToString());
        primitive.AddComponent<Renderer>();
        primitive.AddComponent<Collider>();
        return primitive;
    }

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);

    private T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    internal GameObject Copy(Transform parent)
    {
        var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        copy.transform.parent = parent;
        copy.transform.local = transform.local;
        copy.transform.rotation = transform.rotation;
        copy.transform.localScale = transform.localScale;
        foreach (var component in components)
            copy.Attach(component.Clone());
        foreach (var child in transform.children)
            child.gameObject.Copy(copy.transform);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    // Сообщения Unity вызываются по имени, закрытые тоже
    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    internal void Wake()
    {
        if (!gameObject.activeInHierarchy) return;
        Call("Awake");
        Call("OnEnable");
    }

    /// <summary>
    /// A shallow copy: a cloned Renderer shares its Material with the original, whereas Unity gives
    /// each renderer its own copy when material is first read.
    /// </summary>
    internal Component Clone() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    internal Vector3 local;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new(1, 1, 1);

    internal List<Transform> Siblings => parent?.children ?? SceneManager.GetActiveScene().roots;

    public Transform parent
    {
        get;
        // Assigning parent in Unity keeps the world position; this keeps the local offset, so the
        // world position shifts by the parent's.
        set
        {
            Siblings.Remove(this);
            field = value;
            Siblings.Add(this);
        }
    }

    public Vector3 position
    {
        // Unity also applies the parent's rotation and scale; only its position is added here.
        get => parent == null ? local : parent.position + local;
        set => local = parent == null ? value : value - parent.position;
    }

    public Vector3 up => rotation * Vector3.up;
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// Unity also stops coroutines when the GameObject is deactivated; Host drops them only for
    /// destroyed owners.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

    private IEnumerator Later(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Call(methodName);
    }
}

public class Rigidbody : Component
{
    public float mass = 1f;
    public float linearDamping;
}

public class Material
{
    public Color color = new(1, 1, 1);
}

public class Renderer : Component
{
    public Material material = new();
}

public class Collider : Component { }
public class Camera : Component { }

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static float Angle(Vector3 from, Vector3 to)
    {
        double cos = Dot(from, to) / Math.Sqrt(Dot(from, from) * Dot(to, to));
        return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
    }

    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new(0, 0, 0, 1);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1f);

    public static Color green => new(0, 1, 0);
    public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Log10(float f) => MathF.Log10(f);
}

public static class Random
{
    /// <summary>
    /// Unity's Random.value can return 1.0; NextDouble never does.
    /// </summary>
    public static float value => (float)System.Random.Shared.NextDouble();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

/// <summary>
/// These attributes do nothing here; Unity's RequireComponent adds the required component when the
/// script is added.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
public class MinAttribute : Attribute { public MinAttribute(float min) { } }

// Не из Unity: цикл кадров движка, время идёт только кадрами
public static class Host
{
    public const float deltaTime = 1f / 64;
    private static float time;

    private static readonly Dictionary<IEnumerator, (MonoBehaviour owner, float due)> routines = new();

    internal static void Step(MonoBehaviour owner, IEnumerator steps)
    {
        if (steps.MoveNext())
            routines[steps] = (owner, time + ((steps.Current as WaitForSeconds)?.seconds ?? 0));
        else
            routines.Remove(steps);
    }

    // Start перед первым Update, затем корутины, чьё время пришло
    public static void Frame()
    {
        time += deltaTime;
        var behaviours = SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>())
            .Where(b => b.gameObject.activeInHierarchy).ToList();
        foreach (var behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in behaviours.Where(b => b))
            behaviour.Call("Update");
        foreach (var (steps, (owner, due)) in routines.ToList())
            if (!owner)
                routines.Remove(steps);
            else if (due <= time)
                Step(owner, steps);
    }

    public static void Run(float seconds)
    {
        for (float end = time + seconds; time < end;)
            Frame();
    }
}
