// Stand-in for the Unity engine's player loop: lifecycle messages found by name, Invoke,
// coroutines, scaled time, Instantiate copies with the serializer's defaults, delayed Destroy,
// prefabs and scenes that the project registers, triggers and keys fed by the host or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Every exception a script threw; the frame went on after each.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int building;
        internal static double time;
        static int frame;
        static bool loading;
        static int pendingScene = -1;
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
        }

        /// <summary>An empty world at the start of time; registrations stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            loaded.Clear();
            keysDown.Clear();
            Errors.Clear();
            time = 0;
            frame = 0;
            pendingScene = -1;
            Time.timeScale = 1f;
            PlayerPrefs.Unload();
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>The scene's objects, inactive ones included.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>walker walks into other's trigger: both get OnTriggerEnter with the other's collider.</summary>
        public static void Enter(GameObject walker, GameObject other)
        {
            Touch(walker, other, "OnTriggerEnter");
        }

        public static void Exit(GameObject walker, GameObject other)
        {
            Touch(walker, other, "OnTriggerExit");
        }

        static void Touch(GameObject a, GameObject b, string message)
        {
            // Both objects' MonoBehaviours get the message whatever their active or enabled state
            // and whether or not either has a collider or Rigidbody, and the argument is null
            // where the other has no Collider; Unity raises trigger messages only between
            // colliders with a Rigidbody on one side.
            foreach (MonoBehaviour mb in b.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, a.GetComponent<Collider>());
            foreach (MonoBehaviour mb in a.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, b.GetComponent<Collider>());
        }

        /// <summary>Advances the game by the given seconds, one frame each FrameTime.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            if (pendingScene >= 0) SwapScene();
            frame++;
            // Every frame is exactly FrameTime before scaling; Unity measures the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame here; Unity runs it once per fixed timestep,
            // so zero, one or several times a frame.
            Message("FixedUpdate");
            Message("Update");
            RunInvokes();
            RunCoroutines();
            Message("LateUpdate");
            foreach (KeyValuePair<Object, double> doom in doomed.ToList())
            {
                if (doom.Value > time) continue;
                doomed.Remove(doom);
                DestroyNow(doom.Key);
            }
            keysDown.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Message(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            string where = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
        }

        // ---- lifecycle

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake and OnEnable down the tree of an object that has just become active.</summary>
        static void Awaken(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && !child.destroyed) Awaken(child.gameObject);
        }

        /// <summary>OnDisable down the tree of an object that is no longer active.</summary>
        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.asset || loading) return;
            if (!was && go.activeInHierarchy) Awaken(go);
            else if (was && !go.activeInHierarchy) Sleep(go);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour mb = behaviour as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = go;
            go.components.Add(component);
            Defaults(component);
            if (component is MonoBehaviour mb && !go.asset && !loading && go.activeInHierarchy) Wake(mb);
            return component;
        }

        // ---- Invoke and coroutines (on scaled time)

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, time = time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            invokes.RemoveAll(i => i.target == target);
        }

        static void RunInvokes()
        {
            foreach (Invocation due in invokes.Where(i => i.time <= time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(due)) continue;
                if (due.repeat > 0f) due.time += due.repeat;
                else invokes.Remove(due);
                if (due.target) Call(due.target, due.method);
                else invokes.Remove(due);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    break;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                WaitForSeconds wait = top.Current as WaitForSeconds;
                // Any other yielded value, such as WaitForEndOfFrame, a Coroutine or an
                // AsyncOperation, waits just one frame here; Unity waits for what it stands for.
                coroutine.wakeTime = wait == null ? 0 : time + wait.seconds;
                coroutine.readyFrame = frame + 1;
                return;
            }
            coroutines.Remove(coroutine);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else if (frame >= coroutine.readyFrame && time >= coroutine.wakeTime) Step(coroutine);
            }
        }

        // ---- Instantiate and Destroy

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            if (!copy.asset && !loading && copy.activeInHierarchy) Awaken(copy);
            return copies[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component twin = (Component)Activator.CreateInstance(component.GetType(), true);
                twin.gameObject = copy;
                if (component is Behaviour behaviour) ((Behaviour)twin).isEnabled = behaviour.isEnabled;
                copy.components.Add(twin);
                copies[component] = twin;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Only public, non-readonly instance fields are copied and defaulted; Unity also
            // serializes private fields marked SerializeField and skips public ones marked
            // NonSerialized. Here such private fields come out of Instantiate with their initial
            // values.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? string.Empty).StartsWith("System");
        }

        static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
                if (TryCopy(field.GetValue(from), field.FieldType, copies, out object value)) field.SetValue(to, value);
            Defaults(to);
        }

        /// <summary>Copies a value as the engine's serializer does; false where it does not serialize the type.</summary>
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> copies, out object copy)
        {
            copy = value;
            if (value == null || type.IsValueType || type == typeof(string)) return true;
            if (value is Object reference)
            {
                copy = copies.TryGetValue(reference, out Object twin) ? twin : reference;
                return true;
            }
            if (type.IsArray || IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = new List<object>();
                foreach (object item in (IEnumerable)value)
                {
                    TryCopy(item, element, copies, out object itemCopy);
                    items.Add(itemCopy);
                }
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                }
                copy = list;
                return true;
            }
            if (!IsSerializableClass(type)) return false;
            copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, copies);
            return true;
        }

        /// <summary>The serializer's defaults: empty strings, lists and arrays, new serializable classes.</summary>
        static void Defaults(object target)
        {
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                if (field.GetValue(target) != null) continue;
                Type type = field.FieldType;
                if (type == typeof(string)) field.SetValue(target, string.Empty);
                else if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (IsList(type)) field.SetValue(target, Activator.CreateInstance(type));
                else if (IsSerializableClass(type))
                {
                    object value = Activator.CreateInstance(type, true);
                    Defaults(value);
                    field.SetValue(target, value);
                }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) doomed.Add(new KeyValuePair<Object, double>(obj, delay > 0f ? time + delay : double.MinValue));
        }

        /// <summary>
        /// No OnDestroy is ever sent here, for a GameObject, its children or a lone component;
        /// Unity calls OnDestroy on each awoken MonoBehaviour it destroys.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Kill(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        // ---- Resources and scenes

        internal static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (loaded.TryGetValue(key, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllText(file));
            else if (type.IsAssignableFrom(typeof(GameObject)))
            {
                building++;
                try
                {
                    // A prefab path that was never registered yields an empty GameObject named
                    // after the path; Unity's Resources.Load returns null for a missing asset.
                    asset = prefabs.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject(Path.GetFileName(path));
                }
                finally
                {
                    building--;
                }
            }
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            return loaded[key] = asset;
        }

        internal static void LoadScene(int index)
        {
            pendingScene = index;
        }

        static void SwapScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList()) DestroyNow(go);
            int first = objects.Count;
            loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null && go.activeSelf).ToList()) Awaken(go);
        }
    }
}
