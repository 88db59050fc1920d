// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't run here: the members the scripts call, the scene's list of objects and the frame step.
// Nothing is rendered and there is no physics: the host reports taps, triggers and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's side: the scene's objects and the frame step.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();

        /// <summary>Start once, then Update, for each enabled MonoBehaviour of each active object; then the due Destroys.</summary>
        public static void Frame()
        {
            // Time here advances by exactly 0.02 a frame in this stub, unlike Unity, where
            // deltaTime is the measured length of the frame.
            Time.time += Time.deltaTime;
            // Only Start and Update are called in this stub. Unity also calls Awake and OnEnable,
            // and FixedUpdate and LateUpdate on each frame.
            var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => s.enabled && !s.started))
            {
                s.started = true;
                s.Call("Start", null);
            }
            foreach (var s in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
            {
                s.Call("Update", null);
            }
            foreach (var t in timed.Where(t => t.Value <= Time.time).ToList())
            {
                timed.Remove(t);
                Object.Destroy(t.Key);
            }
        }

        internal static void DestroyAfter(Object obj, float t)
        {
            timed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
    }

    public class Object
    {
        string objectName;
        internal bool destroyed, kept;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // A copy here gets no children and is always active, unlike Unity, which clones the
            // whole hierarchy and keeps the original's active state.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                copy.components.Add(c.CopyTo(copy));
            }
            return copy;
        }

        /// <summary>
        /// Destruction takes effect at once in this stub, unlike Unity, which destroys at the end
        /// of the frame. A component passed here is ignored, where Unity would remove it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go == null)
            {
                return;
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(go);
            foreach (var child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.DestroyAfter(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            target.kept = true;
        }

        // A destroyed object, or a component of one, compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            foreach (var type in types)
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>Calls the method of that name, also a private one, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently in this stub. Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (var s in components.OfType<MonoBehaviour>().ToList())
            {
                s.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (gameObject.activeInHierarchy)
            {
                found.AddRange(gameObject.components.OfType<T>());
                foreach (var child in transform.children)
                {
                    found.AddRange(child.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + d * (maxDistanceDelta / distance);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Max(0, Math.Min(1, t));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }

        /// <summary>Both ends are included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * generator.Next(0, 1000001) / 1000000f;
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 force;
        /// <summary>
        /// Force is only summed in this stub and moves nothing, unlike Unity, where it changes the
        /// body's velocity in the physics step.
        /// </summary>
        public void AddForce(Vector3 f) { force += f; }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Sprite : Object
    {
    }

    public static class Application
    {
        public static string openedURL;

        public static void OpenURL(string url)
        {
            // The URL is only stored and printed in this stub, while Unity opens it.
            openedURL = url;
            Console.WriteLine("open " + url);
        }
    }

    public static class Input
    {
        public static bool buttonDown;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
    }

    public static class Screen
    {
        public static int width = 1080;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Keeps only the objects marked DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName)
        {
            // The old objects go at once in this stub, unlike Unity, where LoadScene completes in
            // the next frame.
            foreach (var o in Engine.objects.Where(o => !o.kept).ToList())
            {
                Object.Destroy(o);
            }
            active.name = sceneName;
        }

        public static Scene GetActiveScene() { return active; }
    }
}
