// Stand-in for Unity's engine (not the engine): Object (null semantics, Instantiate, Destroy, DontDestroyOnLoad, FindObjectsOfType), the attributes, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroying, destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // True once Destroy was called on it or its object (the physics reads it).
        internal virtual bool IsDestroyed => destroying || destroyed;

        // Destroyed for good (at the end of the frame): such an object compares equal to null.
        internal virtual bool Gone => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.Gone;

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Clone(original, position, rotation, parent);

        // Takes effect at the end of the frame: OnDisable/OnDestroy then, children too.
        public static void Destroy(Object obj)
        {
            // Destroying a Transform is silently ignored here, whereas Unity logs an error that
            // this is not permitted.
            if (obj is null || obj.IsDestroyed || obj is Transform)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Tree())
                {
                    g.destroying = true;
                }
            }
            obj.destroying = true;
            Engine.doomed.Add(obj);
        }

        // Keeps the object's root through scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.kept = true;
            }
        }

        // Components (or GameObjects) of that type on active scene objects, not destroyed or being destroyed.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.all)
            {
                if (!go.activeInHierarchy || go.IsDestroyed)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.IsDestroyed)
                    {
                        found.Add(c);
                    }
                }
            }
            var array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }

        // Copies the original's whole GameObject (children, components, field values), references into the copied
        // hierarchy pointing at the copies; Awake/OnEnable of the copy run when the copy is complete.
        private static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            // Anything that is neither a GameObject nor a component throws here, unlike Unity,
            // which also clones other objects such as a ScriptableObject.
            GameObject source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Instantiate takes a GameObject or a component");
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.hold++;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, (Component)pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                copy.transform.position = position ?? source.transform.position;
                copy.transform.rotation = rotation ?? source.transform.rotation;
            }
            finally
            {
                Engine.hold--;
            }
            Engine.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfField = source.activeSelf };
            Transform from = source.transform, to = copy.transform;
            if (from is RectTransform rect)
            {
                ((RectTransform)copy.AddComponent(typeof(RectTransform))).sizeDelta = rect.sizeDelta;
                to = copy.transform;
            }
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in from.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            }
            return copy;
        }

        // Engine types: all instance fields; game scripts: public and [SerializeField] ones, not [NonSerialized].
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledField = b.enabledField;
            }
            to.AfterClone();
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(Remap(a.GetValue(i), map), i);
                    }
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(Remap(item, map));
                    }
                    return copy;
                case UnityEventBase e:
                    return e.Copy();
                default:
                    // A plain class instance in a field is shared by the original and the copy
                    // here, whereas Unity's serialization gives the copy its own instance of a
                    // [Serializable] class.
                    return value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here; Unity's attribute keeps it in a public tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's attribute keeps them in public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // AddComponent adds the required components first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    // The player's log: standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }
}
