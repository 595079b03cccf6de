// Stand-in for the Unity engine: Object (null rule, Instantiate, Destroy), ScriptableObject, HideFlags. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    /// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
    public class Object
    {
        /// <summary>Live objects in creation order (dead ones swept lazily).</summary>
        internal static readonly List<Object> all = new List<Object>();
        static int deadCount;
        internal bool dead, dying;
        string objName = "";

        public Object()
        {
            all.Add(this);
        }

        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }

        internal void MarkDead()
        {
            deadCount += dead ? 0 : 1;
            dead = true;
        }

        internal static void Sweep()
        {
            if (deadCount > 0)
            {
                all.RemoveAll(o => o.dead);
                deadCount = 0;
            }
        }

        internal static void ClearAll()
        {
            all.ForEach(o => o.dead = true);
            all.Clear();
            deadCount = 0;
        }

        static bool IsNull(Object o) => o is null || o.dead;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && dead);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Destroys at once (a GameObject with components and children).</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays Destroy until after the current frame's update loop, while this stub
            // removes the object at once. Destroying a Transform is ignored without a message
            // here, while Unity reports it as an error.
            if (IsNull(obj) || obj.dying || obj is Transform)
            {
                return;
            }
            if (obj is GameObject g)
            {
                EngineHost.Teardown(g);
                g.transform.parentRef?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                EngineHost.Kill(c);
                c.gameObject?.comps.Remove(c);
            }
            obj.MarkDead();
        }

        /// <summary>Deep-copies original (a GameObject's whole hierarchy) under parent, same local values.</summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object => (T)Instantiate((Object)original, parent);

        /// <summary>
        /// Only the overloads taking an optional parent exist in this stub. Unity also has
        /// overloads that take a world position and rotation.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent = null)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var copy = (Object)CopyValue(original, map, true);
                copy.dead = copy.dying = false;
                copy.name = original.name + "(Clone)";
                all.Add(copy);
                return copy;
            }
            var pairs = new List<(Component, Component)>();
            GameObject root;
            EngineHost.suspend++;
            try
            {
                root = CloneTree(src, map, pairs);
                pairs.ForEach(p => CopyFields(p.Item1, p.Item2, typeof(Component), map));
                root.name = src.name + "(Clone)";
                root.transform.SetParent(parent, false);
            }
            finally
            {
                EngineHost.suspend--;
            }
            EngineHost.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, hideFlags = src.hideFlags, active = src.active };
            Transform st = src.transform;
            if (st is RectTransform sr)
            {
                g.EnsureRect();
                ((RectTransform)g.transform).sizeDelta = sr.sizeDelta;
                ((RectTransform)g.transform).pivot = sr.pivot;
            }
            g.transform.localPosition = st.localPosition;
            g.transform.localRotation = st.localRotation;
            map[src] = g;
            map[st] = g.transform;
            foreach (Component c in src.comps)
            {
                if (!(c is Transform) && !c.dead)
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.hideFlags = c.hideFlags;
                    g.Attach(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
            }
            foreach (Transform ch in st.children)
            {
                Transform nt = CloneTree(ch.gameObject, map, pairs).transform;
                nt.parentRef = g.transform;
                g.transform.children.Add(nt);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Type stop, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != stop; t = t.BaseType)
            {
                // Every instance field is copied in this stub, including private fields without
                // SerializeField and fields marked NonSerialized. Unity's Instantiate copies only
                // serialized fields, so in Unity those other fields start at their defaults in the
                // clone.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, false));
                }
            }
        }

        /// <summary>Objects are remapped into the copy, arrays, lists and dictionaries made fresh,
        /// [Serializable] classes deep-copied; anything else is shared.</summary>
        static object CopyValue(object v, Dictionary<object, object> map, bool clone)
        {
            Type t = v?.GetType();
            if (v is null || t.IsValueType || v is string || v is Delegate || v is MemberInfo)
            {
                return v;
            }
            if (map.TryGetValue(v, out object m) || (v is Object && !clone))
            {
                return m ?? v;
            }
            if (v is Array a && a.Rank == 1)
            {
                var n = (Array)a.Clone();
                map[v] = n;
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), map, false), i);
                }
                return n;
            }
            Type gen = t.IsGenericType ? t.GetGenericTypeDefinition() : null;
            if (gen == typeof(List<>))
            {
                var l = (IList)(map[v] = Activator.CreateInstance(t));
                foreach (object e in (IList)v)
                {
                    l.Add(CopyValue(e, map, false));
                }
                return l;
            }
            if (gen == typeof(Dictionary<,>))
            {
                return map[v] = Activator.CreateInstance(t, v);
            }
            if (!clone && !(t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
            {
                return v;
            }
            object c = map[v] = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, c, typeof(object), map);
            return c;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>Makes one and sends it Awake and OnEnable.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.Send(so, "Awake");
            EngineHost.Send(so, "OnEnable");
            return so;
        }
    }
}
