// Stand-in for the game engine (UnityEngine): objects, components, messages, coroutines, frames,
// scenes and saved settings, with the members the game's scripts call, behaving as
// ../shared/DESIGN.md lays out. It draws nothing; the host (example/) builds each scene's objects
// when the scene loads and runs the frames through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        internal static bool IsNull(Object o) { return o is null || !o.Alive; }

        // A destroyed object, or a component never added to a GameObject, counts as null.
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        /// <summary>
        /// Unity keeps only root objects this way and only warns for a child; this stub keeps the
        /// child's root instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// The original must be a GameObject here. Unity also accepts a component and returns the
        /// matching component of the copy, whereas this cast throws.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = (GameObject)(Object)original;
            return (T)(Object)Host.Clone(go, go.transform.localPosition, go.transform.localRotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Host.Clone((GameObject)(Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.ActiveObjects().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, kept;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Made in the active scene; with typeof(RectTransform) among the types, a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            Host.changed = true;
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        // The object and its parents all in the scene: not a prefab, not destroyed.
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.isPrefab; } }

        /// <summary>
        /// Unity also accepts a path such as parent/child; this stub only matches an object's whole
        /// name.
        /// </summary>
        public static GameObject Find(string name) { return Host.ActiveObjects().FirstOrDefault(g => g.name == name); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Host.changed = true;
            if (component is MonoBehaviour behaviour && !Host.loading && InScene && activeInHierarchy)
            {
                Host.Awaken(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>This object's and its active children's components.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Host.Tree(this, g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Host.changed = true;
            if (was != activeInHierarchy && InScene && !Host.loading)
            {
                Host.Activate(this, value);
            }
        }

        /// <summary>Calls the method of that name, public or not, on each script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Send(methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal bool Send(string methodName, object value)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Host.Call(behaviour, methodName, value, true);
            }
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject?.name; } set { gameObject.name = value; } }

        internal override bool Alive { get { return !destroyed && !(gameObject is null) && !gameObject.destroyed; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; Host.changed = true; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    }

    /// <summary>Position and rotation relative to the parent; a child follows its parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>Moves under the new parent and keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            Host.changed = true;
        }
    }

    public class RectTransform : Transform
    {
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's side of the engine: frames, scenes' objects, keys and the app's state.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading, changed = true;
        internal static double now;
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resume)> routines =
            new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject[] active = new GameObject[0];
        static MonoBehaviour[] live = new MonoBehaviour[0];

        /// <summary>Scene names by build index.</summary>
        public static string[] buildList = new string[0];

        /// <summary>A fresh start: no objects, no saved settings, time at zero.</summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            Input.keysDown.Clear();
            PlayerPrefs.DeleteAll();
            now = 0;
            changed = true;
        }

        /// <summary>Makes an object kept out of the scene: it gets no messages and is never found.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name) { isPrefab = true };
            foreach (var type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        /// <summary>The back key or another key, down for the next frame.</summary>
        public static void Press(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Every root object of the scene, and those kept across loads, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            return objects.Where(g => g.InScene && g.transform.parent is null).ToList();
        }

        /// <summary>Sends a message, such as OnApplicationPause, to every active object.</summary>
        public static void Broadcast(string message, object value)
        {
            foreach (var behaviour in LiveBehaviours())
            {
                Call(behaviour, message, value, false);
            }
        }

        /// <summary>One frame of Time.deltaTime.</summary>
        public static void Frame()
        {
            // Each frame advances a fixed 0.02 seconds and calls FixedUpdate exactly once. Unity
            // runs FixedUpdate zero or more times per frame to keep its fixed timestep.
            now += 0.02;
            foreach (var behaviour in LiveBehaviours().Where(b => !b.started))
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null, false);
                }
            }
            foreach (var behaviour in LiveBehaviours().Where(b => b.started))
            {
                Call(behaviour, "FixedUpdate", null, false);
            }
            Physics2D.Step();
            foreach (var behaviour in LiveBehaviours().Where(b => b.started))
            {
                Call(behaviour, "Update", null, false);
            }
            // A coroutine ends with its object.
            var due = routines.Where(r => !r.owner || !r.owner.gameObject.activeInHierarchy || now >= r.resume - 1e-6).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var entry in due.Where(r => r.owner && r.owner.gameObject.activeInHierarchy))
            {
                Resume(entry.owner, entry.routine);
            }
            foreach (var entry in destroys.Where(d => now >= d.at - 1e-6).ToList())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }
            Input.keysDown.Clear();
        }

        internal static GameObject[] ActiveObjects()
        {
            Refresh();
            return active;
        }

        static MonoBehaviour[] LiveBehaviours()
        {
            Refresh();
            return live;
        }

        static void Refresh()
        {
            if (!changed)
            {
                return;
            }
            changed = false;
            active = objects.Where(g => g.InScene && g.activeInHierarchy).ToArray();
            live = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled).ToArray();
        }

        internal static IEnumerable<GameObject> Tree(GameObject top, Func<GameObject, bool> enter)
        {
            yield return top;
            foreach (var child in top.transform.children.ToList().Where(c => enter(c.gameObject)))
            {
                foreach (var go in Tree(child.gameObject, enter))
                {
                    yield return go;
                }
            }
        }

        /// <summary>Calls a script's method by name if it has one; an exception is printed, as the engine logs it.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object value, bool always)
        {
            if (!behaviour || (!always && !(behaviour.enabled && behaviour.gameObject.activeInHierarchy)))
            {
                return false;
            }
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            changed = true;
            Call(behaviour, "Awake", null, true);
            if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable", null, true);
                // As the engine starts a script, it tells it that the app is not paused.
                Call(behaviour, "OnApplicationPause", false, false);
            }
        }

        /// <summary>Awake and OnEnable for every script of the scene not yet awake, as a loaded scene gets them.</summary>
        internal static void AwakeAll()
        {
            foreach (var go in objects.Where(g => g.InScene && g.activeInHierarchy).ToList())
            {
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour && !behaviour.awoken && go.activeInHierarchy)
                    {
                        Awaken(behaviour);
                    }
                }
            }
        }

        internal static void Activate(GameObject top, bool on)
        {
            foreach (var go in Tree(top, g => g.activeSelf).ToList())
            {
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (on && !behaviour.awoken)
                    {
                        Awaken(behaviour);
                    }
                    else if (behaviour.enabled && behaviour.awoken)
                    {
                        Call(behaviour, on ? "OnEnable" : "OnDisable", null, true);
                    }
                }
            }
        }

        internal static void Destroy(Object target, float seconds)
        {
            if (!(target is null))
            {
                destroys.Add((target, now + seconds));
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (IsGone(target))
            {
                return;
            }
            if (target is GameObject go)
            {
                var tree = Tree(go, g => true).ToList();
                if (go.InScene && go.activeInHierarchy)
                {
                    Activate(go, false);
                }
                foreach (var behaviour in tree.Where(g => g.InScene).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
                {
                    Call(behaviour, "OnDestroy", null, true);
                }
                go.transform.SetParent(null);
                foreach (var part in tree)
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                    objects.Remove(part);
                }
            }
            else
            {
                target.destroyed = true;
            }
            changed = true;
        }

        static bool IsGone(Object target) { return target is null || target.destroyed; }

        /// <summary>A copy of the object with its components and children, field values copied, in the scene.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            var copy = CloneTree(original, null, map);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                    }
                }
            }
            if (!loading && copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var added = copy.AddComponent(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)added).enabled = behaviour.enabled;
                }
                map[component] = added;
            }
            foreach (var child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error; this stub
        /// runs it to its first yield anyway.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Resume(owner, routine);
            return new Coroutine();
        }

        // Runs to the next yield; WaitForSeconds counts game time, anything else waits a frame.
        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    // A yielded Coroutine or nested IEnumerator therefore waits one frame here,
                    // while Unity waits until it has finished.
                    double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                    routines.Add((owner, routine, now + Math.Max(wait, Time.deltaTime / 2)));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Host.now; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Set by the host; screen units are world units.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera. Here it is any camera on an
        /// active object, whatever its tag or enabled state.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>
        /// Unity converts the point through the camera's position and projection. This stub copies
        /// x and y and sets z to 0.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, 0); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Saved settings, held in memory; the host may read them from a file and write them back, as a device keeps them.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>The host's part: one line a value, its kind, key and value apart by tabs.</summary>
        public static void Load(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            foreach (var fields in File.ReadAllLines(path).Select(line => line.Split('\t', 3)).Where(fields => fields.Length == 3))
            {
                values[fields[1]] = fields[0] == "int" ? int.Parse(fields[2], CultureInfo.InvariantCulture) : (object)fields[2];
            }
        }

        public static void Save(string path)
        {
            File.WriteAllLines(path, values.Select(pair => (pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>The host's setting.</summary>
        public static RuntimePlatform platform { get; set; }

        public static event UnityAction quitting;

        /// <summary>
        /// Only raises quitting in this stub; Unity also closes the player.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Makes no sound: each clip played prints one line with the source's volume.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip?.name + " at volume " + Mathf.Show(volume));
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>
    /// The type is ignored in this stub, unlike Unity, which adds the required component when the
    /// script is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene activeScene;

        /// <summary>Raised when a scene has loaded: the host builds its objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>
        /// The load completes before this returns: old roots are destroyed and the new objects are
        /// built and woken. Unity finishes a LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Load(Host.buildList[sceneBuildIndex], sceneBuildIndex); }

        /// <summary>
        /// An unknown name gets build index -1 and still raises sceneLoaded here. Unity logs an
        /// error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) { Load(sceneName, Array.IndexOf(Host.buildList, sceneName)); }

        // Every root object not kept by DontDestroyOnLoad goes; the new scene's objects then wake
        // together, as objects read from a scene file do.
        static void Load(string name, int buildIndex)
        {
            foreach (var go in Host.objects.Where(g => g.transform.parent is null && !g.kept).ToList())
            {
                Host.DestroyNow(go);
            }
            activeScene = new Scene { name = name, buildIndex = buildIndex };
            Host.loading = true;
            try
            {
                sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
            }
            finally
            {
                Host.loading = false;
            }
            Host.AwakeAll();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
