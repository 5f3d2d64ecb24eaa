// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which is not rebuilt here.
// It holds only the members that the game's scripts and the example host call, with the engine
// behaviour the game rests on: scenes in build order, messages called by name, frames, coroutines,
// Invoke, Destroy, prefabs, PlayerPrefs and input. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static bool quit;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(string name, Action build)> scenes = new();
        internal static int active = -1;
        static readonly List<(MonoBehaviour owner, Func<bool> ready, Action run)> timers = new();
        static readonly List<GameObject> doomed = new();
        static AsyncOperation pending;
        static bool building;
        static int frame;
        static double time;

        public static void Reset()
        {
            objects.Clear(); scenes.Clear(); timers.Clear(); doomed.Clear(); Resources.assets.Clear(); Input.Reset();
            active = -1; pending = null; frame = 0; time = 0; quit = false;
            Time.timeScale = 1; AudioListener.volume = 1;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void Load(int index)
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); timers.Clear(); doomed.Clear();
            active = index;
            building = true;
            scenes[index].build();
            building = false;
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) Awaken(go);
        }

        /// <summary>One frame: a pending scene load, Start, the host's input event, Update, then coroutines,
        /// Invoke and delayed Destroy on scaled time, and the end of the frame.</summary>
        public static void Frame(Action input = null)
        {
            if (pending != null && pending.progress < 0.9f) pending.progress = 0.9f;
            else if (pending != null)
            {
                var op = pending;
                pending = null;
                Load(op.index);
                op.progress = 1;
                op.isDone = true;
            }
            frame++;
            // Every frame is a fixed 0.02 s scaled by timeScale, unlike Unity, whose deltaTime
            // follows real time.
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            foreach (var m in Scripts()) Begin(m);
            if (input != null) Guard(input);
            foreach (var m in Scripts().Where(m => m.gameObject.activeInHierarchy && m.enabled))
            {
                Begin(m);
                m.Send("Update");
            }
            // Coroutines and Invoke calls are dropped only when their object is destroyed; Unity
            // also stops coroutines when the GameObject is deactivated.
            timers.RemoveAll(t => t.owner != null && t.owner.gameObject.destroyed);
            foreach (var t in timers.Where(t => t.ready()).ToArray())
            {
                timers.Remove(t);
                Guard(t.run);
            }
            Input.down.Clear();
            foreach (var go in doomed.ToArray()) Kill(go);
            doomed.Clear();
        }

        static MonoBehaviour[] Scripts() =>
            Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToArray();

        static void Begin(MonoBehaviour m)
        {
            if (m.started) return;
            m.started = true;
            m.Send("Start");
        }

        internal static IEnumerable<GameObject> Objects() => objects.Where(g => g.activeInHierarchy);

        internal static int IndexOf(string scene) => scenes.FindIndex(s => s.name == scene);

        internal static AsyncOperation Request(int index, string label, float progress)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log($"Scene '{label}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            return pending = new AsyncOperation { index = index, progress = progress };
        }

        internal static void Awaken(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy) return;
            foreach (var m in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToArray())
            {
                m.awoken = true;
                m.Send("Awake");
            }
            foreach (var child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            var more = false;
            Guard(() => more = routine.MoveNext());
            if (!more) return;
            Action next = () => Run(owner, routine);
            var now = frame;
            switch (routine.Current)
            {
                case WaitForSeconds wait: After(owner, wait.seconds, next); break;
                case AsyncOperation op: timers.Add((owner, () => op.isDone, next)); break;
                default: timers.Add((owner, () => frame > now, next)); break;
            }
        }

        internal static void After(MonoBehaviour owner, float seconds, Action run)
        {
            var due = time + seconds - 1e-6;
            timers.Add((owner, () => time >= due, run));
        }

        internal static void Destroy(GameObject go, float t)
        {
            if (t > 0) After(null, t, () => doomed.Add(go));
            else doomed.Add(go);
        }

        static void Kill(GameObject go)
        {
            go.transform.parent = null;
            Unlist(go, true);
        }

        internal static void Unlist(GameObject go, bool destroy)
        {
            objects.Remove(go);
            go.inScene = false;
            go.destroyed |= destroy;
            foreach (var child in go.transform.children) Unlist(child.gameObject, destroy);
        }

        internal static GameObject Copy(GameObject source, Transform parent, string name)
        {
            var go = new GameObject(name) { tag = source.tag, active = source.active };
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            // Components are shallow copies, so fields pointing into the source hierarchy still
            // point there, and a source already awoken or started gives clones whose scripts get
            // no Awake or Start; Unity remaps such references and runs both on the copy.
            foreach (var c in source.components.Where(c => c is not Transform)) go.Attach(c.Clone());
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, child.name);
            return go;
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                e = e.InnerException ?? e;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects are destroyed; a component passed here is ignored, unlike Unity,
            // which removes the component.
            if (obj is GameObject go) Engine.Destroy(go, t);
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here; a component passed in throws
            // InvalidCastException, where Unity clones its GameObject.
            var source = (GameObject)original;
            var go = Engine.Copy(source, null, source.name + "(Clone)");
            Engine.Awaken(go);
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool active = true, inScene = true, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only Awake is sent on activation; OnEnable and OnDisable are never called, unlike
            // Unity.
            active = value;
            Engine.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            Engine.Awaken(this);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A message no script has is silently ignored; Unity's SendMessage reports an error by
            // default when nothing receives it.
            foreach (var m in GetComponents<MonoBehaviour>()) m.Send(methodName, value);
        }

        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An unknown tag just finds nothing; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void Invoke(string methodName, float time) => Engine.After(this, time, () => Send(methodName));
        public static void print(object message) => Debug.Log(message);

        internal void Send(string message, object arg = null)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Engine.Guard(() => m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            var d = N.Vector3.Normalize(target.position - position);
            rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
        public static Vector3 operator *(Vector3 a, float d) => N.Vector3.Multiply(a, d);
        public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        const float Degree = MathF.PI / 180;

        public static Quaternion identity => N.Quaternion.Identity;
        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Degree);
        internal static Quaternion Euler(float x, float y, float z) =>
            N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree);
        internal static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);
        public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
        public static implicit operator N.Quaternion(Quaternion q) => new(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new() { x = q.X, y = q.Y, z = q.Z, w = q.W };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape, Space, LeftShift }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new();
        internal static readonly HashSet<KeyCode> down = new();
        static readonly Dictionary<string, float> axes = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis never set reads 0, where Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); axes.Clear();
        }
    }

    /// <summary>Ints kept in a small text file of key=value lines, whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        static string file;

        public static IReadOnlyDictionary<string, int> Saved => ints;

        public static void Open(string path)
        {
            file = path;
            ints.Clear();
            if (!File.Exists(path)) return;
            foreach (var pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                ints[pair[0]] = int.Parse(pair[1]);
        }

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            // Every SetInt rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new();

        public static Object Load(string path) => assets.GetValueOrDefault(path);

        /// <summary>Registers an asset; a GameObject becomes a prefab, in no scene.</summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go) Engine.Unlist(go, false);
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => Engine.Request(Engine.IndexOf(name), name, 0.9f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>No sound device here: it notes what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastPlayed;
        public int plays;

        public void Play()
        {
            // isPlaying stays true for good, as no clip ever ends here; in Unity it turns false
            // when playback stops.
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            plays++;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>
    /// No physics: nothing sends OnTriggerEnter or OnTriggerExit here, while Unity sends them when
    /// colliders overlap.
    /// </summary>
    public class Collider : Component
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int index;
        public float progress;
        public bool isDone;
        /// <summary>
        /// allowSceneActivation is never read: a pending load activates by the second frame
        /// whatever it holds, unlike Unity, which stops at progress 0.9 while it is false.
        /// </summary>
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) =>
            Engine.Request(sceneBuildIndex, sceneBuildIndex.ToString(), 0.9f);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.Request(sceneBuildIndex, sceneBuildIndex.ToString(), 0);
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.Request(Engine.IndexOf(sceneName), sceneName, 0);
        public static Scene GetActiveScene() => new() { buildIndex = Engine.active, name = Engine.scenes[Engine.active].name };
    }
}
