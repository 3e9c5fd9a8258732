// Stand-in for the Unity engine (UnityEngine): only the members this project calls. Nothing is
// drawn; frames run when the host (the example or a test) asks through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be copied here; a component fails the cast, whereas Unity clones
        /// the component's object and returns the component. Only public fields are carried over,
        /// whereas Unity copies every serialized field, including private ones marked
        /// SerializeField.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Copy((GameObject)original);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.destroyQueue.Add((GameObject)obj);

        // Like the engine, a destroyed object compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// This is reference equality only, so a destroyed object's Equals(null) is false here,
        /// while Unity's Equals answers like ==.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>Itself first, then its children depth-first in order.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            // Inactive children are searched too, unlike Unity's default, which skips components
            // on inactive objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                found = found ?? child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs up to the first yield at once, then one step a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            // Whatever a step yields is ignored: a WaitForSeconds or a nested coroutine takes one
            // frame, like yield return null, unlike Unity. A coroutine stops only when its owner
            // is destroyed, not when its owner is deactivated.
            if (routine.MoveNext()) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity's new GameObject gets a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        /// <summary>Awake runs at once on an active scene object, else when it becomes one.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        /// <summary>
        /// OnEnable and OnDisable are never called here, unlike Unity; only a first Awake can
        /// follow.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Awaken(this);
        }

        /// <summary>By name, or by a "Root/Child" path, among active scene objects.</summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => !g.isAsset && g.activeInHierarchy && ("/" + Host.PathOf(g)).EndsWith("/" + name));
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => _parent; set => SetParent(value); }

        /// <summary>
        /// localPosition is kept as it is; Unity's parent setter and SetParent keep the world
        /// position by default, changing localPosition.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            Host.Awaken(gameObject);
        }

        /// <summary>A child by name, or a descendant by a "Child/Grandchild" path.</summary>
        public Transform FindChild(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/')) found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            return found;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>No device: a played clip is only logged.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("play sound " + clip.name);
    }

    /// <summary>
    /// Load never gives null here: an unknown path yields a new object, where Unity returns null.
    /// </summary>
    public static class Resources
    {
        /// <summary>No art ships: a blank placeholder named by its path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class AssetBundle : Object
    {
        internal Object content;

        /// <summary>Done on a later frame; its bundle is what the host registered under that name, or null.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) =>
            new AssetBundleCreateRequest { frame = Time.frameCount, assetBundle = Host.bundles.TryGetValue(path, out GameObject prefab) ? new AssetBundle { name = path, content = prefab } : null };

        public T LoadAsset<T>(string assetName) where T : Object =>
            content is T asset && (assetName == string.Empty || assetName == content.name) ? asset : null;

        /// <summary>
        /// The argument is ignored. Unity, given true, also destroys the objects loaded from the
        /// bundle; here nothing is destroyed.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => content = null;
    }

    public class AssetBundleCreateRequest
    {
        internal int frame;
        public AssetBundle assetBundle;
        public bool isDone => Time.frameCount > frame;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>A real HTTP POST; done on a later frame than the one that started it.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        readonly int frame = Time.frameCount;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public bool isDone => request.IsCompleted && Time.frameCount > frame;
        public string error => !request.IsCompletedSuccessfully ? "request failed" : request.Result.IsSuccessStatusCode ? null : request.Result.StatusCode.ToString();
        public string text => error == null ? request.Result.Content.ReadAsStringAsync().Result : string.Empty;
    }

    /// <summary>Host-only entries for the example and the tests: what the engine's player loop does.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> bundles = new Dictionary<string, GameObject>();
        internal static int busy;

        /// <summary>Makes the prefab the content of the bundle; a prefab is no scene object.</summary>
        public static void RegisterBundle(string bundleName, GameObject prefab)
        {
            MarkAsset(prefab, true);
            prefab.SetActive(true);
            bundles[bundleName] = prefab;
        }

        static void MarkAsset(GameObject g, bool isAsset)
        {
            g.isAsset = isAsset;
            foreach (Transform child in g.transform) MarkAsset(child.gameObject, isAsset);
        }

        public static bool Pending => coroutines.Count > 0 || destroyQueue.Count > 0 || busy > 0;

        /// <summary>Start before the first Update, Update, a step of each coroutine, then the frame's destroys.</summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            List<Coroutine> running = coroutines.ToList();
            foreach (MonoBehaviour behaviour in objects.Where(g => !g.isAsset && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in running)
            {
                if (coroutine.owner.destroyed || !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            }
            foreach (GameObject g in destroyQueue.ToList()) DestroyNow(g);
            destroyQueue.Clear();
        }

        /// <summary>Runs frames until nothing is pending (ten seconds at the most).</summary>
        public static void RunUntilIdle()
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            do
            {
                RunFrame();
                if (Pending) Thread.Sleep(1);
            } while (Pending && DateTime.Now < until);
        }

        public static List<GameObject> Roots => objects.Where(g => !g.isAsset && g.transform.parent == null).ToList();

        public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) behaviour.Call("OnDestroy");
            foreach (Component component in g.components) component.destroyed = true;
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }

        internal static void Awaken(GameObject g)
        {
            if (g.isAsset || g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (Transform child in g.transform) Awaken(child.gameObject);
        }

        /// <summary>Copies the tree with its components: public fields copied, references into the tree pointed at the copies.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is UnityEvent unityEvent) value = unityEvent.Copy(map);
                    else if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
                    field.SetValue(pair.Value, value);
                }
            }
            copy.name = original.name + "(Clone)";
            MarkAsset(copy, false);
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf, isAsset = true };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform) CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() => calls.ToList().ForEach(call => call());

        // A copied object's listeners that point into the copied tree point at the copies.
        internal UnityEvent Copy(Dictionary<object, object> map)
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            // Listeners added with AddListener are copied and retargeted here. Unity's Instantiate
            // copies only persistent listeners set in the inspector, so runtime listeners are not
            // carried over there.
            copy.calls = calls.Select(call => call.Target != null && map.TryGetValue(call.Target, out object target)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
