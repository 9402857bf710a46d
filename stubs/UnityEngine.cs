// Stand-in for the Unity engine and its UI, which are not rebuilt here: the members that the game's
// scripts, the example and the tests call, and a frame loop in place of Unity's player. Vector3 and
// Quaternion are System.Numerics' own, with what Unity adds to them.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new();
        private List<Component> components = new();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        /// <summary>Calls the named method, private or public, on each of the object's scripts.</summary>
        public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(methodName, value));
        /// <summary>One frame: each active object's enabled scripts run Start once, Update, then due Invokes.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step;
            Time.time += step;
            scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList().ForEach(s => s.Tick());
        }
        /// <summary>Empties the scene, so that a level can be built afresh.</summary>
        public static void Clear() => scene.Clear();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private List<Transform> children = new();
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;
        public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private bool started;
        private List<(float time, string name)> invokes = new();

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));
        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
        internal void Tick()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            Call("Update");
            // A millisecond's slack, so that a sum of float frame steps reaches the due time.
            foreach (var due in invokes.Where(i => i.time <= Time.time + 0.001f).ToList())
            {
                invokes.Remove(due);
                Call(due.name);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }
    public class CharacterController : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> flags = new();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.GetValueOrDefault(name);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    /// <summary>What Unity's Vector3 and Quaternion have beside their System.Numerics namesakes.</summary>
    public static class UnityMath
    {
        extension(Vector3)
        {
            /// <summary>Turns by at most maxRadiansDelta; the length moves by at most maxMagnitudeDelta.</summary>
            public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
            {
                Vector3 from = Vector3.Normalize(current), to = Vector3.Normalize(target);
                float angle = MathF.Acos(Math.Clamp(Vector3.Dot(from, to), -1, 1));
                Vector3 direction = to;
                if (angle > maxRadiansDelta)
                {
                    direction = (MathF.Sin(angle - maxRadiansDelta) * from + MathF.Sin(maxRadiansDelta) * to) / MathF.Sin(angle);
                }
                float length = current.Length();
                return direction * (length + Math.Clamp(target.Length() - length, -maxMagnitudeDelta, maxMagnitudeDelta));
            }
        }

        extension(Quaternion)
        {
            /// <summary>The rotation that turns the z axis to forward, keeping y up.</summary>
            public static Quaternion LookRotation(Vector3 forward)
            {
                Vector3 f = Vector3.Normalize(forward);
                return Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), -MathF.Asin(f.Y), 0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
    }
}
