// Stand-in for the engine's object model: Object, Component, Behaviour, MonoBehaviour and the
// things a coroutine can yield.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal int id = ++lastId;
        private string objectName = "";

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        internal Object Copy()
        {
            Object c = (Object)MemberwiseClone();
            c.id = ++lastId;
            return c;
        }

        // Clones a GameObject with its components and children (named "<name>(Clone)", at the
        // original's world pose, no parent), or the GameObject of a component, returning the
        // copy of that component. Fields are copied shallowly.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return (T)(Object)GameObject.CloneTree(go);
            }
            if (original is Component comp)
            {
                GameObject copy = GameObject.CloneTree(comp.gameObject);
                return (T)(Object)copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            return (T)original.Copy();
        }

        // The first component of type T in the scene, in creation order.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.scene)
            {
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public bool CompareTag(string t) => owner.CompareTag(t);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        internal virtual void AfterCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Messages (Awake, Start, FixedUpdate, Update, LateUpdate, OnTrigger*, OnCollision*) are found
    // by reflection at any access level and called by Engine.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        internal override void AfterCopy()
        {
            awoken = false;
            started = false;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
    }
}
