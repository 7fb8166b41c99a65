// Stands in for the Unity engine: what the scripts call, and a player loop for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => default;
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
    public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
    public static Vector3 operator *(Vector3 a, float d) => N.Vector3.Multiply(a, d);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation);
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, N.Vector3.Normalize(direction));
    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Plane
{
    Vector3 normal, point;

    public Plane(Vector3 normal, Vector3 point) => (this.normal, this.point) = (normal, point);

    public bool Raycast(Ray ray, out float enter)
    {
        enter = N.Vector3.Dot(point - ray.origin, normal) / N.Vector3.Dot(ray.direction, normal);
        return float.IsFinite(enter) && enter > 0;
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);

    public static Vector3 onUnitSphere =>
        Quaternion.CreateFromYawPitchRoll(random.NextSingle() * MathF.Tau, MathF.Asin(random.NextSingle() * 2 - 1), 0) * Vector3.forward;
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 in this stub, where Unity's deltaTime is the time the last frame took.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Input
{
    public static readonly bool[] pressed = new bool[2];
    public static readonly Dictionary<string, float> axes = new();
    public static Vector3 mousePosition;

    public static bool GetMouseButtonDown(int button) => pressed[button];
    /// <summary>
    /// An axis with no entry gives 0 in this stub, where Unity throws an ArgumentException for an
    /// axis that is not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public class Object
{
    public string name;

    public static void Destroy(GameObject obj) => obj.destroyed = true;

    /// <summary>
    /// The copy keeps the original's name in this stub, where Unity appends "(Clone)".
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        return copy;
    }

    public static T FindObjectOfType<T>() => PlayerLoop.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform = new();
    internal readonly List<Component> components = new();
    internal bool destroyed;

    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        if (inScene)
            PlayerLoop.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// A tag that is not defined gives null here, where Unity throws; a defined tag that no object
    /// carries gives null in both.
    /// </summary>
    public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(o => o.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.FindAll(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component;

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collider : Component
{
    public float radius = 1;
    public bool isTrigger;
}

public class Collision
{
    public GameObject gameObject;
}

public class Transform
{
    Vector3 localPosition;
    Quaternion localRotation = Quaternion.Identity;
    Vector3 origin => parent?.position ?? default;
    Quaternion turn => parent?.rotation ?? Quaternion.Identity;

    public Transform parent
    {
        get;
        set
        {
            var (worldPosition, worldRotation) = (position, rotation);
            field = value;
            (position, rotation) = (worldPosition, worldRotation);
        }
    }

    public Vector3 position { get => origin + turn * localPosition; set => localPosition = Quaternion.Inverse(turn) * (value - origin); }
    public Quaternion rotation { get => turn * localRotation; set => localRotation = Quaternion.Inverse(turn) * value; }
    public Vector3 forward => rotation * Vector3.forward;

    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        if (d.x != 0 || d.y != 0 || d.z != 0)
            rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), 0);
    }

    public void LookAt(Transform target) => LookAt(target.position);
    public void Translate(Vector3 translation) => position += rotation * translation;
}

public class Camera : Component
{
    public Ray ScreenPointToRay(Vector3 pixel) =>
        new(transform.position, transform.rotation * new Vector3(pixel.x - 400, pixel.y - 300, 300 / MathF.Tan(MathF.PI / 6)));
}

public class AudioSource : Component
{
    /// <summary>
    /// Prints the object's name instead of playing a clip.
    /// </summary>
    public void Play() => Console.WriteLine("sound: " + gameObject.name);
}

public class Animator : Component
{
    /// <summary>
    /// Prints the parameter and value instead of driving an animation state.
    /// </summary>
    public void SetBool(string parameter, bool value) => Console.WriteLine($"{gameObject.name}: {parameter} {value}");
}

public static class PlayerLoop
{
    public static readonly List<GameObject> objects = new();
    public static Action<string> build;
    static readonly HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider, Collider)> touching = new();

    /// <summary>
    /// Each call is one frame with exactly one FixedUpdate pass before Update, where Unity may run
    /// FixedUpdate zero or several times per frame.
    /// </summary>
    public static void Run()
    {
        var components = objects.SelectMany(o => o.components).ToList();
        var scripts = components.OfType<MonoBehaviour>().ToList();
        foreach (var script in scripts.Where(started.Add).ToList())
            Call(script, "Start");
        foreach (var script in scripts)
            Call(script, "FixedUpdate");
        foreach (var body in components.OfType<Rigidbody>())
            body.transform.position += body.velocity * Time.deltaTime;
        var colliders = components.OfType<Collider>();
        var now = (from a in colliders from b in colliders
                   where a != b && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius
                   select (a, b)).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
            Contact(a, b, "Enter");
        foreach (var (a, b) in touching.Except(now))
            Contact(a, b, "Exit");
        touching = now;
        foreach (var script in scripts)
            Call(script, "Update");
        Array.Clear(Input.pressed);
        objects.RemoveAll(o => o.destroyed);
        if (SceneManager.next != null)
            Load(SceneManager.next);
    }

    public static void Load(string scene)
    {
        objects.Clear();
        started.Clear();
        touching.Clear();
        (SceneManager.activeScene, SceneManager.next) = (scene, null);
        build(scene);
    }

    static void Contact(Collider self, Collider other, string phase)
    {
        bool trigger = self.isTrigger || other.isTrigger;
        foreach (var script in self.gameObject.components.OfType<MonoBehaviour>())
            Call(script, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { gameObject = other.gameObject });
    }

    static void Call(MonoBehaviour script, string message, params object[] arguments) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
}
