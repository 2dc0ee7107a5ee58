// Stands in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Removes a game object (with its children) or a component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.toDestroy.Add(obj);
        }

        /// <summary>
        /// Keeps the object's root game object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.kept = true;
        }

        internal virtual bool Dead => destroyed;

        internal virtual void Remove()
        {
            destroyed = true;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead;
            bool bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also sends OnDisable or OnEnable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// No message is sent here, whereas Unity runs Awake and OnEnable during AddComponent; this
        /// stub's scripts get only Start, from PlayerLoop.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.Dead);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal override void Remove()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.Remove();
            }
            base.Remove();
            all.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal override bool Dead => destroyed || gameObject.Dead;

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position, z rotation and scale; a child's world position follows its parent's position,
    /// z rotation and scale.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Quaternion localRotation;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(Scale(localPosition, parent.lossyScale), parent.eulerAngles.z);
            set => localPosition = parent == null ? value : Scale(Turn(value - parent.position, -parent.eulerAngles.z), Inverse(parent.lossyScale));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : Quaternion.Euler(parent.eulerAngles + localRotation.eulerAngles);
            set => localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.eulerAngles);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        internal Vector3 lossyScale => parent == null ? localScale : Scale(localScale, parent.lossyScale);

        /// <summary>
        /// Host: makes this a child of parent, keeping its local values.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position and changes the local
            // values; this stub keeps the local values, so the world position can jump.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        /// <summary>
        /// Only an exact direct-child name matches here, while Unity's Find also takes a path such
        /// as a/b.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        private static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        private static Vector3 Inverse(Vector3 s) => new Vector3(1 / s.x, 1 / s.y, 1 / s.z);

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }
}
