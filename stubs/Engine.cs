// Stand-in for the Unity engine's objects, components and life cycle, so the game's scripts run
// here without the engine. FrameLoop is the host's side of it and has no engine counterpart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; false as a bool once destroyed.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        /// <summary>
        /// Destruction here happens at once, so the object is gone before this call returns, unlike
        /// Unity, which delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray()) Destroy(c);
                go.transform.parent = null;
                FrameLoop.objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour mb && mb.awoken) FrameLoop.Call(mb, "OnDestroy");
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Keeps the object (made a root) when the next scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // A child object is detached and made a root here, unlike Unity, which leaves the
            // parent as it is and only keeps root objects, warning for any other.
            GameObject go = target as GameObject ?? ((Component) target).gameObject;
            go.transform.parent = null;
            go.kept = true;
        }

        /// <summary>
        /// The components of type T on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FrameLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            FrameLoop.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Becoming active in the hierarchy wakes the components that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here on activation or deactivation, unlike Unity,
            // which calls them on each enabled behaviour.
            activeSelf = value;
            if (activeInHierarchy) Wake();
        }

        void Wake()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                FrameLoop.Awake(mb);
            }
            foreach (Transform child in transform)
            {
                if (child && child.gameObject.activeSelf) child.gameObject.Wake();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T) Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour mb) FrameLoop.Awake(mb);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Inactive children are searched here too, unlike Unity, whose GetComponentInChildren
        /// skips inactive objects unless asked to include them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// The first active object with that name, or with that path's ending ("Panel/OkButton").
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return FrameLoop.objects.FirstOrDefault(o => o.activeInHierarchy && EndsWith(o.transform, names, names.Length - 1));
        }

        static bool EndsWith(Transform t, string[] names, int i)
        {
            return i < 0 || (t != null && t.name == names[i] && EndsWith(t.parent, names, i - 1));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            // Only a direct child's name matches here, unlike Unity, where Transform.Find also
            // takes a slash-separated path to a deeper descendant.
            return children.FirstOrDefault(c => c.name == childName);
        }

        /// <summary>
        /// The children as they are now; changing them while looping is safe.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            FrameLoop.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            FrameLoop.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// The host's frame loop: runs the life cycle, the coroutines and scene loads, one frame a call.
    /// A coroutine ends when its object is gone or inactive.
    /// </summary>
    public static class FrameLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public Func<bool> waiting;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        /// <summary>
        /// Told the name of each scene that loads, to build its objects.
        /// </summary>
        public static Action<string> SceneBuilder;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool QuitRequested;

        public static void RunFrame()
        {
            Time.frameCount++;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour mb in behaviours.Where(b => !b.started))
            {
                if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (!r.waiting()) Step(r);
            }

            string scene = pendingScene;
            pendingScene = null;
            if (scene == null && pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                scene = pendingLoad.sceneName;
                pendingLoad.isDone = true;
                pendingLoad = null;
            }
            if (scene != null)
            {
                foreach (GameObject go in objects.Where(o => !o.kept && o.transform.parent == null).Reverse().ToArray()) Object.Destroy(go);
                SceneBuilder?.Invoke(scene);
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and starts the clock again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).Reverse().ToArray()) Object.Destroy(go);
            routines.Clear();
            pendingScene = null;
            pendingLoad = null;
            QuitRequested = false;
            Time.frameCount = 0;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || !mb) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        /// <summary>
        /// Calls the life-cycle method of that name, private or inherited, as the engine does;
        /// an exception is logged and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            try
            {
                return method?.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// A stopped coroutine loses its owner, so the loop drops it.
        /// </summary>
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner)) r.owner = null;
        }

        /// <summary>
        /// Runs a coroutine to its next yield and notes what it waits for.
        /// </summary>
        static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }

            object current = r.steps.Current;
            int frame = Time.frameCount;
            if (current is WaitForSeconds wait)
            {
                float end = Time.time + wait.seconds;
                r.waiting = () => Time.time < end;
            }
            else if (current is YieldInstruction instruction)
            {
                r.waiting = () => instruction.keepWaiting;
            }
            else
            {
                r.waiting = () => Time.frameCount == frame;
            }
        }
    }
}
