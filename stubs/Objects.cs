// Stand-in for Unity, not Unity: the objects, components and behaviours that the game's scripts use,
// with what a host needs to build a scene. No renderer: a Sprite is a named placeholder with no art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, position, rotation, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Clone(parent);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>At the end of the frame the object and its children leave the scene.</summary>
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object stands at the root of the active scene; with RectTransform among the types its transform is one.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.roots.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Add((Component)Activator.CreateInstance(type));
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        /// <summary>Active, and in the scene under active parents: a prefab never runs.</summary>
        internal bool Running => activeSelf && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.Running);

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>An active object whose name, and its parents' names, end the path "A/B".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return Engine.Active().FirstOrDefault(o => Ends(o, names, names.Length - 1));
        }

        static bool Ends(GameObject o, string[] names, int i) =>
            !(o is null) && o.name == names[i] && (i == 0 || Ends(o.transform.parent?.gameObject, names, i - 1));

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();

        /// <summary>The whole hierarchy: names, tags, active flags, local places, and each component's public fields
        /// (the stand-in's own components: all their state); arrays are copied, not shared.</summary>
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                Type type = component.GetType();
                Component made = copy.Add((Component)Activator.CreateInstance(type));
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || type.Namespace != null)
                        f.SetValue(made, f.GetValue(component) is Array array ? array.Clone() : f.GetValue(component));
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Place only: position is the parent's position plus the local one (no parent scale or rotation).</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>The engine finds Start, Update, FixedUpdate, OnDisable and OnTriggerEnter2D by name (see Engine).</summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, () => Engine.Call(this, methodName));
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName);

        /// <summary>Runs the named IEnumerator method at once up to its first yield; a WaitForSeconds resumes it that much later.</summary>
        public void StartCoroutine(string methodName) => Engine.Resume(this, (System.Collections.IEnumerator)Engine.Call(this, methodName));
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A box of the given size centred on its object; see Engine for the trigger overlaps.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
