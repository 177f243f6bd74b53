// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that the
// game's scripts call, and the least that a host needs to drive frames (GameObject.scene,
// AddComponent, SendMessage, Time.unscaledDeltaTime and frameCount, Input.Press and Release,
// MonoBehaviour.RunCoroutines, BoxCollider.size). Nothing renders, plays sound or simulates physics
// beyond a flat floor at y = 0; rotations are kept as they are set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its components (fields copied as they are) to a place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            foreach (var component in source.components.Skip(1))    // the first, its Transform, is made anew
                copy.Add((Component)component.MemberwiseClone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>Every object made, in order of making: the host's scene.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(o => o.active && o.tag == tag);

        /// <summary>Calls the method on every enabled component that has it; a routine it returns is started.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (var component in components.ToArray())
            {
                if (component is Behaviour behaviour && !behaviour.enabled) continue;
                var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method?.Invoke(component, args) is IEnumerator routine)
                    ((MonoBehaviour)component).StartCoroutine(routine);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 eulerAngles;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; public int frame; }
        static readonly List<Routine> running = new List<Routine>();

        /// <summary>Runs the routine to its first yield now; RunCoroutines resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, body = routine, frame = Time.frameCount };
            if (Step(r)) running.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        /// <summary>Host: once a frame, after Update, resumes each routine whose wait has run out in
        /// game time; a routine stops with its object's leaving the scene or going inactive.</summary>
        public static void RunCoroutines()
        {
            foreach (var r in running.ToArray())
            {
                var owner = r.owner.gameObject;
                if (!owner.active || !GameObject.scene.Contains(owner)) running.Remove(r);
                else if (r.frame != Time.frameCount && (r.wait -= Time.deltaTime) <= 0 && !Step(r)) running.Remove(r);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Host: the frame's length in real seconds.</summary>
        public static float unscaledDeltaTime = 0.02f;
        /// <summary>Host: counts the frames.</summary>
        public static int frameCount;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public enum KeyCode { Space = 32, UpArrow = 273 }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int frame) && frame == Time.frameCount;
        /// <summary>Host: presses a key in this frame and holds it until Release.</summary>
        public static void Press(KeyCode key) => held[key] = Time.frameCount;
        public static void Release(KeyCode key) => held.Remove(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        /// <summary>Host: the trigger's box, centred on its object.</summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider;
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity;
        public bool isGrounded;

        /// <summary>Moves, standing on a flat floor at y = 0.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force;
        public void AddForce(Vector3 f) => force = force + f;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
