// Stand-in for the Unity engine: objects, components and the transform hierarchy, with only the
// members the game's scripts and the console host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null and is false as a bool, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the object with its children and components, fields as they stand, and places the
        /// copy at the root; it wakes at once when it is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.CloneTree();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }

        /// <summary>Takes effect at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; a component passed here stays in place, unlike Unity,
            // which removes that component.
            if (obj is GameObject go && go != null) Engine.DestroyLater(go);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only Awake follows activation here; OnEnable and OnDisable are never called, unlike
            // Unity.
            active = value;
            Wake();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Wake();
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply matches nothing and gives null here, unlike Unity,
            // which throws.
            foreach (GameObject go in Engine.objects)
                if (go.tag == tag && !go.destroyed && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) Engine.Call(b, methodName);
        }

        // Awake runs once per script, when its object is first active in the hierarchy.
        internal void Wake()
        {
            if (destroyed || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.awake)
                {
                    b.awake = true;
                    Engine.Call(b, "Awake");
                }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Wake();
        }

        internal GameObject CloneTree()
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.tag = tag;
            copy.active = active;
            foreach (Component c in components)
                copy.components.Add(c.CloneFor(copy));
            copy.transform.rotation = transform.rotation;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                GameObject childCopy = child.gameObject.CloneTree();
                childCopy.transform.Attach(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneFor(GameObject owner)
        {
            // Fields are copied as they stand, so a reference to an object inside the original
            // tree still points at the original. Unity redirects such references to the copies.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Console.WriteLine(message); }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.awake = false;
            b.started = false;
            return b;
        }
    }

    /// <summary>Position in world space; children follow their parent. No rotation or scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Keeps the world position, and wakes the object if it is now active.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
            gameObject.Wake();
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
