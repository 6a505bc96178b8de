// Stand-in for the engine's GameObject: a named, tagged holder of components, registered in the
// scene (Engine.objects) when it is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform, false);
            Engine.scene.Add(this);
        }

        public GameObject() : this("New Game Object")
        {
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;

        /// <summary>
        /// Compares the strings only, so a tag that is not defined gives false here, where Unity
        /// reports an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        // Adds a component; once the scene has begun (Engine.Begin) a MonoBehaviour's Awake runs
        // at once and its Start before its first Update, as in the engine.
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c, true);
            return c;
        }

        internal void Attach(Component c, bool wake)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (wake && Engine.begun)
                {
                    Engine.Wake(mb);
                }
            }
        }

        // By assignability: GetComponent<Renderer>() finds a MeshRenderer.
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        // This object first, then its children depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        // This object first, then up the parents.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name against every registered object with no check of whether it
            // is active, unlike Unity, which returns only active objects and reads a name with a
            // slash as a path.
            foreach (GameObject go in Engine.scene)
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, where Unity throws instead.
            return Engine.scene.FindAll(go => go.tag == tag).ToArray();
        }

        internal static GameObject CloneTree(GameObject original)
        {
            List<MonoBehaviour> made = new List<MonoBehaviour>();
            GameObject copy = CloneInto(original, null, original.name + "(Clone)", made);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            if (Engine.begun)
            {
                made.ForEach(Engine.Wake);
            }
            return copy;
        }

        private static GameObject CloneInto(GameObject src, Transform parent, string name, List<MonoBehaviour> made)
        {
            GameObject copy = new GameObject(name) { tag = src.tag, layer = src.layer };
            copy.transform.parent = parent;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)c.Copy();
                cc.AfterCopy();
                copy.Attach(cc, false);
                if (cc is MonoBehaviour mb)
                {
                    made.Add(mb);
                }
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                CloneInto(child.gameObject, copy.transform, child.gameObject.name, made);
            }
            return copy;
        }
    }
}
