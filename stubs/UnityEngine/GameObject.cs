// Stand-in for the Unity engine: GameObject. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A scene object: transform, components, children, active flag.</summary>
    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }

        /// <summary>typeof(RectTransform) among components gives it a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            foreach (Type t in components ?? Type.EmptyTypes)
            {
                AddComponent(t);
            }
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity only accepts layers 0 to 31 and
        /// reports an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => active;

        public bool activeInHierarchy => active && !dead && (transform.parentRef is null || transform.parentRef.gameObject.activeInHierarchy);

        /// <summary>(De)activation sends Awake/OnEnable or OnDisable down the hierarchy.</summary>
        public void SetActive(bool value)
        {
            if (active == value || dead)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Refresh(was);
        }

        internal void Refresh(bool was)
        {
            if (was && !activeInHierarchy)
            {
                EngineHost.Deactivate(this, true);
            }
            else if (!was)
            {
                EngineHost.Activate(this);
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                transform = t;
                t.awake = true;
            }
            comps.Insert(c is Transform ? 0 : comps.Count, c);
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping hierarchy and local values.</summary>
        internal void EnsureRect()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return;
            }
            var r = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, parentRef = old.parentRef };
            if (old.parentRef is not null)
            {
                old.parentRef.children[old.parentRef.children.IndexOf(old)] = r;
            }
            r.children.AddRange(old.children);
            r.children.ForEach(ch => ch.parentRef = r);
            comps.Remove(old);
            old.MarkDead();
            Attach(r);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds required components first; wakes it at once if the object is active.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    EnsureRect();
                }
                return transform;
            }
            foreach (Type t in componentType.GetCustomAttributes<RequireComponent>(true).SelectMany(r => r.types))
            {
                if (t != null && !t.IsAbstract && GetComponent(t) is null)
                {
                    AddComponent(t);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && !EngineHost.Deferred)
            {
                EngineHost.Wake(c);
            }
            return c;
        }

        IEnumerable<Component> Live => comps.Where(c => !c.dead);

        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => Tree(false).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().ToArray();

        List<Component> Tree(bool includeInactive) => !includeInactive && !activeInHierarchy
            ? new List<Component>()
            : Live.Concat(transform.children.ToArray().SelectMany(ch => ch.gameObject.Tree(includeInactive))).ToList();

        /// <summary>
        /// Only an exact name match is found in this stub, while Unity also accepts a path with '/'
        /// separators through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            Sweep();
            return all.OfType<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            foreach (MonoBehaviour mb in Live.OfType<MonoBehaviour>().ToArray())
            {
                any |= EngineHost.Send(mb, methodName, value);
            }
            if (!any)
            {
                // A missing receiver is only printed to the console in this stub, while Unity logs
                // it as an error.
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
