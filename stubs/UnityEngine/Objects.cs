// Stand-in for the Unity engine (not Unity itself): objects, game objects, components and
// behaviours, written from the calls that the scripts in src/ make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        /// <summary>
        /// Gives the name alone, unlike Unity, whose ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        /// <summary>A destroyed object equals null and converts to false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        internal Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object => EngineHost.Copy(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            EngineHost.Copy(original, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineHost.objects.ToList())
                if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab, bool withTransform = true)
        {
            this.name = name;
            isPrefab = prefab;
            if (!prefab) EngineHost.objects.Add(this);
            if (withTransform) transform = (Transform)Attach(new Transform());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t && transform is null) transform = t;
            if (c is MonoBehaviour b && !isPrefab) EngineHost.behaviours.Add(b);
            return c;
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// A tag that was never defined simply gives false here, while Unity reports an error for
        /// it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!value) EngineHost.StopCoroutinesBelow(this);
            else if (EngineHost.inFrame) EngineHost.AwakeBelow(this);
        }

        internal void SetActiveQuietly(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (EngineHost.inFrame && activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (!activeInHierarchy) return found.ToArray();
            found.AddRange(components.OfType<T>().Where(c => !(c as Object).destroyed));
            foreach (var child in transform.children.ToList()) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true);
        void SendMessage(string methodName, object value, bool withValue)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= withValue ? EngineHost.Call(b, methodName, value) : EngineHost.Call(b, methodName);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, where a name containing slashes is read as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal bool awoken;
        /// <summary>Runs once the component is on an active object: Awake for a behaviour.</summary>
        internal virtual void OnAwake() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The setter itself calls nothing, while in Unity changing enabled runs OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        /// <summary>
        /// Holds only this transform's own turn: a child does not take on its parent's rotation
        /// here, unlike Unity, where rotation is in world space.
        /// </summary>
        Quaternion orientation = Quaternion.identity;

        /// <summary>Normalised when set, as the engine does: a zero quaternion gives no rotation.</summary>
        public Quaternion rotation { get => orientation; set => orientation = Quaternion.Normalized(value); }

        /// <summary>World position; a child keeps its offset from its parent.</summary>
        public Vector3 position
        {
            // Adds the stored offset as it is, ignoring the parent's rotation and scale, which
            // Unity applies to a child's local position.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
        internal void DetachCopy() { parentTransform = null; }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void OnAwake() => EngineHost.Call(this, "Awake");

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.AddInvoke(this, methodName, time, repeatRate);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineHost.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && (c.done = true));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        /// <summary>
        /// Both line counts are dropped here, while Unity keeps them in the attribute's minLines
        /// and maxLines fields.
        /// </summary>
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
