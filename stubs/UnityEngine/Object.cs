// Stand-in of the engine (not the engine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// For a child object, this keeps its whole root. Unity applies this only to root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Instantiate(original, position, rotation, parent);

        public static T FindAnyObjectByType<T>() where T : Object
        {
            foreach (var go in Engine.Live())
            {
                var c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool asset;
        internal int sceneHandle;
        internal bool doomed;

        /// <summary>
        /// Any string may be stored here. Unity rejects a tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            sceneHandle = Engine.activeScene.handle;
            Engine.objects.Add(this);
            transform = (Transform)Engine.CreateComponent(this, typeof(Transform));
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool IsAsset => Root.asset;

        public Scene scene => new Scene { handle = Root.sceneHandle, buildIndex = Root.sceneHandle == Engine.activeScene.handle ? Engine.activeScene.buildIndex : -1 };

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Only Awake follows activation. Unity also sends OnEnable on activation and OnDisable
            // on deactivation.
            if (!was && activeInHierarchy) Engine.Activated(this);
            if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Engine.CreateComponent(this, type);
            if (!Engine.building && !IsAsset && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components)
                if (!c.destroyed && c is T t) found.Add(t);
            foreach (var child in transform.children) child.gameObject.Collect(found);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.Live())
                if (go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal long serial;
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        /// <summary>
        /// Setting this only changes the field. Unity also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    /// <summary>Position, z rotation and scale through the parent chain.</summary>
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] float m_LocalAngle;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 world = position;
                float angle = WorldAngle;
                int scene = gameObject.Root.sceneHandle;
                SetParentRaw(value);
                if (value == null) gameObject.sceneHandle = scene;
                position = world;
                // The local scale is kept, so the world scale changes with the new parent. Unity
                // keeps the world scale too.
                m_LocalAngle = angle - (value == null ? 0 : value.WorldAngle);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            m_Parent?.children.Remove(this);
            m_Parent = value;
            value?.children.Add(this);
        }

        internal float WorldAngle => m_LocalAngle + (m_Parent == null ? 0 : m_Parent.WorldAngle);

        internal Vector3 LossyScale
        {
            get
            {
                var p = m_Parent == null ? Vector3.one : m_Parent.LossyScale;
                return new Vector3(m_LocalScale.x * p.x, m_LocalScale.y * p.y, m_LocalScale.z * p.z);
            }
        }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, WorldAngle);
            set => m_LocalAngle = value.eulerAngles.z - (m_Parent == null ? 0 : m_Parent.WorldAngle);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, c = MathF.Cos(r), s = MathF.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        internal Vector3 TransformPoint(Vector3 p)
        {
            var local = m_LocalPosition + Rotate(new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z), m_LocalAngle);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            var q = m_Parent == null ? world : m_Parent.InverseTransformPoint(world);
            var v = Rotate(q - m_LocalPosition, -m_LocalAngle);
            return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
        }

        /// <summary>Moves in the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += Rotate(translation, WorldAngle);

        /// <summary>A direct child by name.</summary>
        public Transform Find(string n)
        {
            // A slash-separated path matches no child here. Unity walks such a path down the
            // hierarchy.
            foreach (var child in children)
                if (child.name == n) return child;
            return null;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
