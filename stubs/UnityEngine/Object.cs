// Stand-in for the Unity engine's scene graph: Object, GameObject, Component, MonoBehaviour and
// Transform, with only the members the game's scripts and the start call. Objects are active per
// object, as in the engine's older versions; SetActiveRecursively reaches the children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>A deep copy of a GameObject, its components and its children, woken once whole.</summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Deferred(() => ((GameObject)original).Copy(null));
        }

        /// <summary>
        /// Destroys at once, calling OnDisable and OnDestroy during the call, unlike Unity, which
        /// destroys after the current frame's updates. It also accepts only a GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Destroy();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        /// <summary>The components of type T on active objects, in the order they were added.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        private readonly bool _asset = Engine.buildingAsset;
        private bool _active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!_asset)
            {
                all.Add(this);
            }
        }

        public Transform transform { get; private set; }

        public bool active
        {
            get { return _active; }
            set
            {
                if (_active == value)
                {
                    return;
                }
                _active = value;
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                {
                    if (value)
                    {
                        b.Enable();
                    }
                    else if (b.awake)
                    {
                        Engine.Call(b, "OnDisable");
                    }
                }
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.SetActiveRecursively(state);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only, unlike Unity, where a name containing '/' is read as a
            // path through the hierarchy.
            return all.FirstOrDefault(g => g.active && g.name == name);
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!_asset && component is MonoBehaviour)
            {
                Engine.Register((MonoBehaviour)component);
            }
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy._active = _active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Destroy()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Destroy();
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.awake))
            {
                if (_active)
                {
                    Engine.Call(b, "OnDisable");
                }
                Engine.Call(b, "OnDestroy");
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            all.Remove(this);
            transform.parent = null;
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

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            // A shallow copy: fields that point at the original's objects or children still point
            // at them. Unity's Instantiate instead points references within the copied hierarchy
            // at the copies.
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// A script: the engine calls its private Awake, OnEnable, Start, FixedUpdate, Update,
    /// OnDisable, OnDestroy, OnApplicationPause, OnCollisionEnter and OnTriggerEnter by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        /// <summary>Awake on the first activation, then OnEnable.</summary>
        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Engine.Call(this, "Awake");
            }
            Engine.Call(this, "OnEnable");
        }
    }

    /// <summary>Places an object by its position relative to its parent's; no rotation or scale is composed.</summary>
    public sealed class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent
        {
            get { return _parent; }
            // The local position is kept, so the world position moves with the new parent. Unity's
            // parent setter keeps the world position instead.
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }
}
