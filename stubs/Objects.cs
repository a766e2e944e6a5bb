// Stand-in for the Unity engine: objects, components and transforms, enough for the game's
// scripts to run outside Unity. Written from the scripts' calls; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; a destroyed object compares equal to null and is false.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string ownName;

        /// <summary>
        /// A component's name is its object's.
        /// </summary>
        public string name
        {
            get { return this is Component c ? c.gameObject.name : ownName; }
            // Setting a component's name here stores it on the component only; in Unity, it
            // renames its GameObject.
            set { ownName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.toDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Clones the object with its children and field values; references into the original
        /// point at the clone's parts. The clone is awake at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = original.CopyTree(map);
            foreach (Object part in map.Values)
            {
                for (Type t = part.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(part, Remap(f.GetValue(part), map));
                    }
                }
            }
            clone.transform.parentTransform = null;
            // The rotation argument is ignored here; Unity applies it to the clone.
            clone.transform.position = position;
            clone.Wake();
            return clone;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Remap(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            // Only Awake is sent here; Unity also sends OnEnable and OnDisable when the active
            // state changes.
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform replacement)
            {
                // A RectTransform takes the place of the plain Transform, as on UI objects.
                Transform old = transform;
                replacement.localPosition = old.localPosition;
                replacement.localScale = old.localScale;
                replacement.parentTransform = old.parentTransform;
                replacement.parentTransform?.children.Insert(old.parentTransform.children.IndexOf(old), replacement);
                old.parent = null;
                foreach (Transform child in old.children.ToList())
                {
                    child.parent = replacement;
                }
                components[0] = replacement;
                return component;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        /// <summary>
        /// Awake for every behaviour not yet awake, once the object is active.
        /// </summary>
        internal void Wake()
        {
            if (Host.building || !activeInHierarchy || !Host.objects.Contains(this))
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Host.Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = (GameObject)Copy();
            map[this] = copy;
            copy.components = components.Select(c => (Component)(map[c] = c.Clone())).ToList();
            Host.objects.Add(copy);
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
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
            return gameObject.Tree().SelectMany(g => g.components).OfType<T>().ToArray();
        }

        internal virtual Component Clone()
        {
            return (Component)Copy();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Gets the engine's messages (Awake, Start, Update, ...) by name, and runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Advance())
            {
                Host.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Keeps the local position and scale.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent keeps the local position here; Unity's parent setter keeps the
            // world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 lossyScale
        {
            get { return parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    /// <summary>
    /// A UI object's transform; the anchored position is its local x and y.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int yieldFrame;

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Advance()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            yieldFrame = Host.frame;
            resumeAt = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : -1;
            return true;
        }

        internal bool Ready
        {
            get { return resumeAt < 0 ? Host.frame > yieldFrame : Host.time >= resumeAt - 1e-6; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
