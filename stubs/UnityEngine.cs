// Stand-in for the Unity engine: what src/ and the example call, as state only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only a named, positioned empty object is made, with no copy of the original's
            // components, unlike Unity, which clones the whole object.
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        private readonly List<Component> components = new();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        // Unity leaves open which one; here the newest.
        public static GameObject Find(string name) => SceneManager.objects.FindLast(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Calls the method, private too, on each MonoBehaviour, as the engine calls Start.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                // Objects without such a method are passed over silently, unlike Unity, whose
                // default SendMessage logs an error when nothing receives the message.
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        private readonly List<Transform> children = new();
        public Transform parent { set => value.children.Add(this); }

        public Transform Find(string childName) => children.Find(c => c.gameObject.name == childName);
    }

    public struct Vector2
    {
        public float x, y;
        public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(new(a.x, a.y), new(b.x, b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));
        public static implicit operator Vector2(Vector3 v) => new() { x = v.x, y = v.y };
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        private Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        public static Quaternion identity => new(N.Quaternion.Identity);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(new(axis.x, axis.y, axis.z), angle / Mathf.Rad2Deg));

        // Numerics takes the shortest way and normalizes; Unity clamps t too.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            new(N.Quaternion.Lerp(new(a.x, a.y, a.z, a.w), new(b.x, b.y, b.z, b.w), Math.Clamp(t, 0f, 1f)));
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Time { public static float deltaTime; } // Set by whatever runs the frames

    public class ParticleSystem : Component
    {
        private bool emitting = true;
        public bool isPlaying { get; private set; }
        public EmissionModule emission => new() { system = this };
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Component { }

    public class HingeJoint2D : Component { public JointMotor2D motor; }

    public struct JointMotor2D { public float motorSpeed; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        private static Scene active;
        internal static List<GameObject> objects = new(); // Of the active scene
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Unloads the objects of the scene it leaves; scene contents are assets, not rebuilt here.
        public static void LoadScene(string sceneName)
        {
            // The switch and the sceneLoaded event happen within this call, unlike Unity, which
            // finishes the load in the next frame.
            active = new Scene { name = sceneName };
            objects = new();
            sceneLoaded?.Invoke(active);
        }
    }
}
