// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a plain replacement that runs the game's scripts, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's object model in miniature: objects register with Engine when created, components
    /// attach to a GameObject, and transforms keep a parent and a child list that the activity
    /// checks and component searches walk.
    /// </summary>
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Gives the bare name, where Unity adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return Engine.Find<T>(false).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find<T>(false).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain GameObject a
            // Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Awake(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        // A prefab, and all below it, lives outside the scene.
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value && activeInHierarchy) Engine.Disable(this);
            active = value;
        }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public static GameObject Find(string name)
        {
            // Matches the name only, with no hierarchy path, unlike Unity's Find, which also
            // accepts a path with slashes.
            return Engine.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it runs no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            Coroutine co = StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, value));
            co.method = methodName;
            return co;
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
        public void Invoke(string methodName, float time) { Engine.Later(this, methodName, time); }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent is null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // Adds the parent's position only and ignores its rotation and scale, which Unity's
            // position applies.
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }
        public Vector3 lossyScale
        {
            get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        // Keeps the world position, as Unity's SetParent does; a destroyed parent counts as none.
        public void SetParent(Transform newParent)
        {
            if (newParent == null) newParent = null;
            Vector3 world = position;
            if (!(_parent is null)) _parent.children.Remove(this);
            _parent = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            position = world;
        }

        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            // Copies x and y into localPosition with no anchors or pivot, unlike Unity's
            // anchoredPosition.
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
