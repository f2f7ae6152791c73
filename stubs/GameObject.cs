// Stand-in for Unity's engine (not the engine): GameObject, Component, Behaviour, MonoBehaviour and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Objects with a UI component (UnityEngine.UI, TMPro) or made with typeof(RectTransform), or given one by
    // AddComponent<RectTransform>(), have a RectTransform: it replaces their Transform, keeping parent, children and values.
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, kept, prefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            this.components.Add(new Transform { go = this });
            Engine.all.Add(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // Stand-in only: a template for Instantiate; no scene, no messages, never found.
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name) { prefab = true };
            Engine.all.Remove(go);
            Engine.prefabs.Add(go);
            return go;
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
            {
                return;
            }
            activeSelfField = value;
            if (value)
            {
                Engine.Activate(this);
            }
            else
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return transform;
            }
            if (type == typeof(RectTransform) || typeof(UI.UIBehaviour).IsAssignableFrom(type))
            {
                MakeRect();
                if (type == typeof(RectTransform))
                {
                    return transform;
                }
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                // Outside a frame, Awake and OnEnable wait here until the next Step. Unity calls
                // them inside AddComponent when the object is active.
                Engine.Wake(mb);
            }
            return c;
        }

        private void MakeRect()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }
            var rect = new RectTransform { go = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = rect;
            }
            rect.children.AddRange(old.children);
            rect.children.ForEach(c => c.parentTransform = rect);
            components[0] = rect;
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (GameObject go in Tree())
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        // This object and all below it, parents first.
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject go in child.gameObject.Tree())
                {
                    yield return go;
                }
            }
        }

        /// <summary>
        /// Any string is accepted here, while Unity reports an error when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        // Calls the method (1 parameter, else none) on every behaviour of this object not destroyed, disabled ones too.
        public void SendMessage(string methodName, object value)
        {
            // When no behaviour has the method, nothing happens in this stub. Unity's default,
            // SendMessageOptions.RequireReceiver, logs an error in that case.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                {
                    Engine.Send(mb, methodName, value);
                }
            }
        }

        // "Name" (any active object) or "Root/Child/Leaf" (an active root, then the path below it, inactive ones too).
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject go in Engine.all)
            {
                if (!go.activeInHierarchy || go.IsDestroyed)
                {
                    continue;
                }
                if (slash < 0 && go.name == name)
                {
                    return go;
                }
                if (slash > 0 && go.transform.parent is null && go.name == name.Substring(0, slash))
                {
                    Transform t = go.transform.Find(name.Substring(slash + 1));
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// An undefined tag simply matches nothing here, whereas Unity throws a UnityException for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.all.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.IsDestroyed).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        internal override bool IsDestroyed => destroying || destroyed || go.IsDestroyed;
        internal override bool Gone => destroyed || go.destroyed;

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        public bool CompareTag(string tag) => go.tag == tag;

        // Engine types fix up what a copied field value should not share.
        internal virtual void AfterClone()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    if (this is MonoBehaviour mb)
                    {
                        Engine.EnabledChanged(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            routines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Method(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(IEnumerator routine) => routines.Find(c => ReferenceEquals(c.root, routine))?.Stop();

        public void StopCoroutine(Coroutine routine) => routine?.Stop();

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                c.Stop();
            }
        }
    }

    public class YieldInstruction
    {
    }

    // Waits game time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Waits real time, which in the stand-in runs with the frames like game time.
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running routine: yield null waits a frame, WaitForSeconds(Realtime) waits time, an IEnumerator runs nested,
    // a Coroutine is waited for (resuming in the frame it ends).
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator root;
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> waiters = new List<Coroutine>();
        private object wait;
        private int waitFrame;
        private double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        internal bool Ready => wait is Coroutine c ? c.done : Engine.frame > waitFrame && Time.Now >= until - 1e-6;

        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    foreach (Coroutine waiter in waiters)
                    {
                        if (!waiter.done && waiter.wait == this)
                        {
                            waiter.Advance();
                        }
                    }
                    return;
                }
                bool more;
                try
                {
                    more = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = stack.Peek().Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (y is Coroutine c && c.done)
                {
                    continue;
                }
                wait = y;
                waitFrame = Engine.frame;
                (y as Coroutine)?.waiters.Add(this);
                until = Time.Now + (y is WaitForSeconds w ? w.seconds : y is WaitForSecondsRealtime r ? r.seconds : 0);
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }
    }
}
