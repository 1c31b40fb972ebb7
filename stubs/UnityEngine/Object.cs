// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a plain scene graph that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        private static int lastId;
        internal readonly int id = ++lastId;

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroy acts at once here, unlike Unity, which defers destruction to the end of the
        /// frame; a Transform is skipped silently here, where Unity logs an error instead.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c && !(c is Transform) && c.gameObject.components.Remove(c))
                c.DestroySelf();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here, and CloneTree adds each component by type
            // alone, so field values are not copied. Unity also clones components and copies their
            // serialized fields.
            GameObject copy = ((GameObject)(Object)original).CloneTree();
            copy.transform.SetParent(parent, false);
            copy.EnterScene();
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Scene.objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            return t;
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is one scene only, so nothing is ever unloaded.
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            this.inScene = inScene;
            if (inScene)
                Scene.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                components[0] = t;
                transform = t;
                return t;
            }
            components.Add(c);
            if (inScene && activeInHierarchy)
                Scene.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        internal void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.CollectInChildren(found, includeInactive);
        }

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag here, unlike Unity, which calls OnDisable on the
            // object's behaviours.
            activeSelf = value;
            if (value && inScene)
                Scene.AwakenTree(this);
        }

        /// <summary>
        /// Only a whole name matches here, unlike Unity, which also takes a path with '/'.
        /// </summary>
        public static GameObject Find(string name) =>
            Scene.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        internal void EnterScene()
        {
            foreach (GameObject go in Tree())
            {
                go.inScene = true;
                Scene.objects.Add(go);
            }
            Scene.AwakenTree(this);
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        internal GameObject CloneTree()
        {
            var copy = new GameObject(name, false) { activeSelf = activeSelf };
            foreach (Component c in components)
                if (c != transform || c is RectTransform)
                    copy.AddComponent(c.GetType());
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree().transform.SetParent(copy.transform, false);
            return copy;
        }

        internal void DestroyTree()
        {
            if (destroyed)
                return;
            transform.SetParent(null, false);
            foreach (GameObject go in Tree().ToList())
            {
                foreach (Component c in go.components.ToList())
                    c.DestroySelf();
                go.destroyed = true;
                Scene.objects.Remove(go);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken;
        internal bool started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal void DestroySelf()
        {
            if (awoken)
                Scene.Send(this, "OnDestroy");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls nothing, unlike Unity, where setting enabled
        /// calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Pending(this, methodName, Scene.time + time));

        public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(p => p.owner == this && p.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Scene.Resume(new Scene.Routine(this, routine));
            return new Coroutine();
        }
    }

    public class Coroutine { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Only the parent's position is added here, unlike Unity, which also applies the
            // parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
            if (newParent != null && gameObject.inScene && gameObject.activeInHierarchy)
                Scene.AwakenTree(gameObject);
        }

        // Each '/' step searches the direct children by name, inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string step in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == step);
                if (t == null)
                    return null;
            }
            return t;
        }

        public void SetAsFirstSibling() => MoveInParent(0);

        public void SetAsLastSibling() => MoveInParent(parent == null ? 0 : parent.children.Count - 1);

        private void MoveInParent(int index)
        {
            if (parent == null)
                return;
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
