// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the engine, only
// the members the game's scripts call, behaving as the engine runs them. Player is the host's side: the build's
// scene list and one frame step. No physics, rendering or input: the host delivers contacts with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        // Clones an object with its children and components; references inside the copied hierarchy point at the copies.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (object copy in map.Values.ToList())
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(copy);
                        if (v != null && map.ContainsKey(v)) f.SetValue(copy, map[v]);
                    }
            clone.Wake();
            return clone;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, active = o.active };
            c.transform.position = o.transform.position;
            c.transform.SetParent(parent);
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (Component k in o.components.Where(k => !(k is Transform)))
            {
                var n = (Component)k.MemberwiseClone();
                if (n is MonoBehaviour b) b.awake = b.started = false;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (Transform child in o.transform.children.ToList()) Copy(child.gameObject, c.transform, map);
            return c;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Player.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal bool active = true, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Wake();
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour of the object has is dropped without a word here,
            // whereas Unity's SendMessage by default logs an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        public static GameObject Find(string name) => Player.objects.Find(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Player.objects.Find(g => g.tag == tag && g.activeInHierarchy);

        // Awake, once, for each behaviour of an object that is active in the hierarchy; a loading scene wakes when built.
        internal void Wake()
        {
            if (Player.loading || !activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                b.Call("Awake", null);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        // The engine's messages are found by name, private or public.
        internal void Call(string name, object value)
        {
            MethodInfo m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal bool done;

        internal void Step()
        {
            // Any yielded value other than WaitForSeconds waits exactly one frame here; in Unity,
            // yielding a Coroutine waits until that coroutine finishes.
            if (routine.MoveNext()) until = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else done = true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class Collision { public GameObject gameObject; }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() => isPlaying = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, in memory for the life of the process; Unity's PlayerPrefs also
        /// holds floats and strings and writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static event Action quitting;
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        /// <summary>
        /// Only raises quitting and returns, so the program carries on afterwards; Unity's
        /// Application.Quit ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The host's side of the engine: starts a build with its scene list and runs one frame at a time.
    public static class Player
    {
        internal static string[] scenes;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;

        public static void Boot(params string[] buildScenes)
        {
            scenes = buildScenes;
            SceneManager.LoadScene(0);
        }

        public static void Frame(float seconds)
        {
            Time.time += seconds * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start", null);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                if (b.enabled && b.gameObject.activeInHierarchy) b.Call("Update", null);
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.owner.gameObject.activeInHierarchy && Time.time >= c.until) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner.gameObject.activeInHierarchy);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awake).ToList();
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
        }

        internal static void Loaded()
        {
            loading = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) g.Wake();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// An unknown name gives index -1 and an IndexOutOfRangeException in the overload below;
        /// Unity instead logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string name) => LoadScene(Array.IndexOf(Player.scenes, name));

        /// <summary>
        /// The old scene is torn down and the new one built and woken during this call; Unity's
        /// LoadScene only completes the load in the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            Player.Unload();
            active = new Scene { buildIndex = index, name = Player.scenes[index] };
            Player.loading = true;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            Player.Loaded();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
    public class Button : MonoBehaviour { public bool interactable = true; }
}
