// A plain stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members
// that src/ calls, run by a host through Engine.Frame. No renderer, no physics solver, no scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host calls, not Unity's: a program or a test does Unity's part with them.</summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static AsyncOperation loading;
        static List<Routine> routines = new List<Routine>();
        static List<Routine> timers = new List<Routine>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float due, rate;
            public int frame;
        }

        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            AsyncOperation op = loading;
            // A pending LoadLevelAsync finishes on its tenth frame whatever the frame lengths,
            // with progress rising by 0.1 a frame; Unity's load takes as long as reading the scene
            // takes.
            if (op != null && ++op.steps >= 10)
            {
                loading = null;
                Application.LoadLevel(op.level);
            }
            Each("Start");
            // FixedUpdate runs exactly once per Frame, unlike Unity, which runs it zero or more
            // times per frame to keep pace with the fixed timestep.
            Each("FixedUpdate");
            // Bodies only move by their velocity: there is no gravity, drag, collision or
            // rotation, unlike Unity's physics, which pulls a Rigidbody down by gravity unless
            // useGravity is off.
            foreach (GameObject g in scene.ToArray())
            {
                Rigidbody r = g.GetComponent<Rigidbody>();
                if (!g.activeSelf || !r)
                    continue;
                int frozen = (int)r.constraints;
                Vector3 p = g.transform.position, v = r.velocity * Time.deltaTime;
                g.transform.position = new Vector3((frozen & 2) == 0 ? p.x + v.x : p.x, (frozen & 4) == 0 ? p.y + v.y : p.y, (frozen & 8) == 0 ? p.z + v.z : p.z);
            }
            Each("Update");
            foreach (Routine t in timers.ToArray())
                while (Runs(t.owner) && t.due <= Time.time && timers.Contains(t))
                {
                    if (t.rate <= 0)
                        timers.Remove(t);
                    t.due += t.rate;
                    Call(t.owner, t.method);
                }
            foreach (Routine r in routines.ToArray())
                if (Runs(r.owner) && r.frame < frame && r.due <= Time.time)
                    Step(r);
            Input.EndFrame();
        }

        /// <summary>Empties the scene and resets time and input.</summary>
        public static void Reset()
        {
            Clear();
            loading = null;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
        }

        internal static void Clear()
        {
            foreach (GameObject g in scene.ToArray())
                Object.Destroy(g);
            routines.Clear();
            timers.Clear();
        }

        static bool Runs(MonoBehaviour b) => b && b.gameObject.activeSelf;

        static void Each(string message)
        {
            foreach (GameObject g in scene.ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    // Start once, before the first FixedUpdate and Update
                    if (!b.enabled || !Runs(b) || b.started != (message != "Start"))
                        continue;
                    b.started = true;
                    Call(b, message);
                }
        }

        /// <summary>Calls the named method as Unity's messages do; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string method, object argument = null)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            object[] arguments = m.GetParameters().Length == 0 ? null : new[] { argument };
            // An exception thrown in a script method leaves Engine.Frame and stops the host; Unity
            // logs it and goes on calling the other scripts.
            if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator steps)
                Step(new Routine { owner = b, steps = steps });
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.steps.MoveNext())
                return;
            r.frame = frame;
            r.due = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        internal static void AddTimer(MonoBehaviour b, string method, float time, float rate) =>
            timers.Add(new Routine { owner = b, method = method, due = Time.time + time, rate = rate });
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object o)
        {
            // Destroy takes effect at once, so the object tests false and drops out of Find
            // straight away; Unity destroys it only after the current Update loop.
            o.destroyed = true;
            if (o is GameObject g)
            {
                Engine.scene.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
        }

        /// <summary>An active copy of a GameObject with copies of its components, Awake run on them.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            // The copy is always active and gets Awake even when its source is inactive, and
            // MemberwiseClone shares arrays and lists; Unity's clone keeps the original's active
            // state, an inactive clone gets no Awake, and serialized arrays are copied.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>().ToArray())
            {
                b.started = false;
                Engine.Call(b, "Awake");
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();

        public static GameObject Find(string name) => Engine.scene.Find(g => g.activeSelf && g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.scene.Find(g => g.activeSelf && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.Call(b, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActiveRecursively(bool state) => activeSelf = state;

        /// <summary>Calls the method on each component, with the value when the method takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // When no component has the method, nothing happens; Unity's SendMessage by default
            // logs an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(string methodName, object value = null) => Engine.Call(this, methodName, value);
        public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddTimer(this, methodName, time, repeatRate);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Engine.scene.Where(g => g.activeSelf && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
        public static Camera mainCamera => main;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest BoxCollider, an axis-aligned box of its size around its object, that the ray meets.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction * (1 / direction.magnitude);
            foreach (GameObject g in Engine.scene.Where(g => g.activeSelf))
            {
                BoxCollider box = g.GetComponent<BoxCollider>();
                if (!box)
                    continue;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float low = g.transform.position[i] - box.size[i] / 2, high = low + box.size[i];
                    inside &= origin[i] >= low && origin[i] <= high;
                    if (d[i] == 0)
                    {
                        if (origin[i] < low || origin[i] > high)
                            far = -1;
                        continue;
                    }
                    float t1 = (low - origin[i]) / d[i], t2 = (high - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hit.distance)
                    hit.distance = near;
            }
            return hit.distance != float.MaxValue;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float playedAt;

        /// <summary>True from Play until the clip's length has passed in game time, unless it loops or is stopped.</summary>
        public bool isPlaying => playing && clip && (loop || Time.time < playedAt + clip.length);

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Animation : Behaviour
    {
        string clip;

        /// <summary>
        /// IsPlaying stays true for the last name given to Play or CrossFade and never ends; Unity
        /// reports false once a non-looping clip has finished.
        /// </summary>
        public void Play(string animation) => clip = animation;
        public void CrossFade(string animation) => clip = animation;
        public bool IsPlaying(string animation) => clip == animation;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture2D : Object { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color green => new Color(0, 1, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public const float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { T = 116 }

    public static class Input
    {
        static HashSet<int> buttons = new HashSet<int>(), released = new HashSet<int>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetMouseButtonUp(int button) => released.Contains(button);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>Host calls: what the player holds for the frames that follow.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (down)
                buttons.Add(button);
            else if (buttons.Remove(button))
                released.Add(button);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
                keys.Remove(key);
            else if (keys.Add(key))
                pressed.Add(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            released.Clear();
            pressed.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttons.Clear();
            keys.Clear();
            axes.Clear();
        }
    }

    public static class Screen
    {
        public static bool showCursor;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public class AsyncOperation
    {
        internal string level;
        internal int steps;
        public float progress => steps / 10f;
    }

    /// <summary>Scenes are not written: loading one empties the scene, and a host builds what it holds.</summary>
    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            // The scene is emptied inside this call; Unity does not finish the load until later in
            // the frame, after the calling script returns.
            Engine.Clear();
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string levelName) => Engine.loading = new AsyncOperation { level = levelName };
    }
}
