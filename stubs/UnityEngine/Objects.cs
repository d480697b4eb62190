// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with Find, GetComponent, SetActive, SendMessage, Instantiate and
// Destroy as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>False for null and for a destroyed object, as in the engine.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) Engine.toDestroy.Add(o);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (!Engine.loading) Engine.Activated(clone);
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }

        private static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag };
            clone.active = source.active;
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Skip(1))
            {
                // A shallow copy: reference fields still point into the source hierarchy, whereas
                // Unity redirects references to objects inside the cloned hierarchy onto their
                // copies.
                Component copy = (Component)c.MemberwiseClone();
                copy.go = clone;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, clone.transform);
            return clone;
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject() : this("New Game Object") { }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public Collider collider => GetComponent<Collider>();

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable here, unlike Unity, which calls OnDisable on the
            // scripts it turns off.
            if (active == value) return;
            active = value;
            if (value) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the components named by RequireComponent first, as the editor does.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !Engine.loading && activeInHierarchy) Engine.Awake(mb);
            return c;
        }

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c && c is T) as T;

        public T[] GetComponents<T>() where T : class => components.Where(c => c).OfType<T>().ToArray();

        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

        public Component GetComponent(string type) => components.FirstOrDefault(c => c && c.GetType().Name == type);

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o && o.name == name && o.activeInHierarchy);

        /// <summary>Calls the method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // If no script has the method, nothing happens. With Unity's default options,
            // SendMessage logs an error when there is no receiver.
            Engine.Send(this, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public string tag { get => go.tag; set => go.tag = value; }

        public Rigidbody rigidbody => go.rigidbody;

        public Collider collider => go.collider;

        public GUITexture guiTexture => go.GetComponent<GUITexture>();

        public T GetComponent<T>() where T : class => go.GetComponent<T>();

        public Component GetComponent(string type) => go.GetComponent(type);

        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it calls neither OnEnable nor OnDisable, as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Rotates by Euler angles in its own space.</summary>
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        /// <summary>Moves along its own axes.</summary>
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        private static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
