// A plain stand-in for the Unity engine, which can't run here: only what src/ and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    // The game turns about z alone: a rotation is its angle about z, in degrees.
    public struct Quaternion
    {
        public float angle;
        public static Quaternion FromToRotation(Vector3 from, Vector3 to) =>
            new() { angle = (MathF.Atan2(to.y, to.x) - MathF.Atan2(from.y, from.x)) * 180 / MathF.PI };
    }

    public class Object
    {
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var clone = (GameObject)original.gameObject.MemberwiseClone();
            clone.components = clone.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            clone.components.ForEach(c => c.gameObject = clone);
            var transform = clone.GetComponent<Transform>();
            transform.position = position;
            transform.rotation = rotation;
            Scene.objects.Add(clone);
            Scene.Send(clone, "Awake");
            return clone.GetComponent<T>();
        }

        /// <summary>
        /// Removes the object at once, whereas Unity waits until after the current frame's updates
        /// to destroy it.
        /// </summary>
        public static void Destroy(GameObject gameObject) => Scene.objects.Remove(gameObject);
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        internal List<Component> components = new();
        internal bool started;

        public GameObject(string name) { this.name = name; AddComponent<Transform>(); }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Scene.objects.Find(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.GetComponent<Transform>();
        public string tag => gameObject.tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>
        /// Ignores x and y, unlike Unity, which rotates about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.angle += z;

        public void Translate(float x, float y, float z)
        {
            float a = rotation.angle * MathF.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
            position = new Vector3(position.x + x * cos - y * sin, position.y + x * sin + y * cos, position.z + z);
        }
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { public float radius; }

    public class SpriteRenderer : Component { public bool enabled = true; }

    public class Camera : Component
    {
        public float orthographicSize, aspect;
        public static Camera main => GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    public static class Time { public static float deltaTime, timeScale = 1; }

    public static class Random
    {
        static System.Random random = new();
        public static void InitState(int seed) => random = new(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Never returns max, because NextSingle stays below 1, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<string> keysDown = new();
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
    }

    public static class Scene
    {
        public static List<GameObject> objects = new();
        static HashSet<(Collider, Collider)> touching = new();

        public static void Load(params GameObject[] gameObjects)
        {
            objects = gameObjects.ToList();
            touching.Clear();
            Time.timeScale = 1;
            SendAll("Awake");
        }

        public static void Frame()
        {
            // Every frame advances a fixed 0.02 s scaled by timeScale, unlike Unity, which
            // measures real frame time, and FixedUpdate then runs once per frame rather than once
            // per fixed step.
            Time.deltaTime = 0.02f * Time.timeScale;
            foreach (var g in objects.Where(g => !g.started).ToList()) { g.started = true; Send(g, "Start"); }
            if (Time.timeScale != 0) { SendAll("FixedUpdate"); Triggers(); }
            SendAll("Update");
            Input.keysDown.Clear();
        }

        static void Triggers()
        {
            var colliders = objects.SelectMany(g => g.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
                foreach (var b in colliders.SkipWhile(c => c != a).Skip(1))
                {
                    Vector3 p = a.transform.position, q = b.transform.position;
                    float dx = p.x - q.x, dy = p.y - q.y, r = a.radius + b.radius;
                    if (dx * dx + dy * dy >= r * r) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !objects.Contains(a.gameObject) || !objects.Contains(b.gameObject)) continue;
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;
        }

        static void SendAll(string message) => objects.ToList().ForEach(g => Send(g, message));

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var c in g.components.ToList())
                if (objects.Contains(g))
                    c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
