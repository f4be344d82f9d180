// Stand-in for Unity's GameObject: a named, tagged object of the in-memory scene with a
// Transform and components; SetActive sends OnEnable and OnDisable at once, SendMessage calls a
// script method by name, and Find looks among the active objects of the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            World.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            List<GameObject> subtree = Subtree();
            List<GameObject> wasActive = subtree.Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (GameObject o in subtree.Where(o => World.objects.Contains(o) && o.activeInHierarchy != wasActive.Contains(o)))
            {
                foreach (Behaviour behaviour in o.components.OfType<Behaviour>().ToList())
                {
                    if (value)
                    {
                        World.Wake(behaviour);
                    }
                    else
                    {
                        World.Disable(behaviour);
                    }
                }
            }
        }

        public T GetComponent<T>()
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            }
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake and OnEnable of a new script inside AddComponent when its object is
            // active; this stub only adds the component to the list.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToList())
            {
                World.Send(behaviour, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            // Here names are compared whole, while Unity reads a name containing '/' as a path
            // through the hierarchy.
            return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, unlike Unity, which throws.
            return World.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform.children)
            {
                list.AddRange(child.gameObject.Subtree());
            }
            return list;
        }
    }
}
