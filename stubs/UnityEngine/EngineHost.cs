// Stand-in for the Unity engine: EngineHost, the stand-in's own host driver (Unity has no such class): scene load, frame loop, triggers, reset, message dispatch. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host driver: scene load, frames, trigger contacts, reset.</summary>
    public static partial class EngineHost
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Type[] core = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(ScriptableObject), typeof(Object), typeof(object) };
        static int loading;
        static long fixedSteps;
        internal static int suspend, endFrame;

        /// <summary>Waking put off (inside Load or Instantiate).</summary>
        internal static bool Deferred => loading > 0 || suspend > 0;

        static partial void ResetExtras();

        /// <summary>Scene load: after build, components on active objects get Awake then OnEnable, in creation order.</summary>
        public static void Load(Action build)
        {
            loading++;
            try
            {
                build();
            }
            finally
            {
                loading--;
            }
            foreach (Component c in Object.all.OfType<Component>().ToArray())
            {
                if (!Deferred && !c.awake && !c.dead && c.gameObject is not null && c.gameObject.activeInHierarchy)
                {
                    Wake(c);
                }
            }
        }

        /// <summary>Start, FixedUpdate per 0.02 s step, Update, due Invokes, coroutines, end-of-frame coroutines.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.frames++;
            Time.frameDelta = deltaTime;
            Time.now += deltaTime;
            Object.Sweep();
            Tick(null);
            // Every whole 0.02 s step up to the clock runs with no cap, unlike Unity, where
            // Time.maximumDeltaTime limits how many fixed steps one frame can take.
            for (; (fixedSteps + 1) * 0.02 <= Time.now + 1e-9; fixedSteps++)
            {
                Time.inFixed = true;
                Tick("FixedUpdate");
                Time.inFixed = false;
            }
            Tick("Update");
            foreach (var call in invokes.Where(i => Time.frameCount > i.frame && Time.time >= i.due).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(call);
                if (call.owner)
                {
                    Send(call.owner, call.method);
                }
            }
            Resume(false);
            endFrame = Time.frameCount;
            Resume(true);
        }

        /// <summary>Trigger contact: OnTriggerEnter (Part: OnTriggerExit) to both sides.</summary>
        public static void Touch(GameObject a, GameObject b) => Contact(a, b, "OnTriggerEnter");

        public static void Part(GameObject a, GameObject b) => Contact(a, b, "OnTriggerExit");

        /// <summary>Destroys everything (no messages), clears clocks and queues, restores settings.</summary>
        public static void Reset()
        {
            Object.ClearAll();
            coroutines.Clear();
            invokes.Clear();
            loading = suspend = endFrame = Time.frames = 0;
            fixedSteps = 0;
            Time.now = Time.frameDelta = 0;
            Time.inFixed = false;
            Gizmos.color = Color.white;
            Screen.Reset();
            QualitySettings.Reset();
            ResetExtras();
        }

        static void Contact(GameObject a, GameObject b, string message)
        {
            Collider ca = a ? a.GetComponents<Collider>().FirstOrDefault(c => c.enabled) : null;
            Collider cb = b ? b.GetComponents<Collider>().FirstOrDefault(c => c.enabled) : null;
            // No Rigidbody is needed for a contact here, unlike Unity, where trigger messages need
            // a Rigidbody on at least one side.
            if (ca is null || cb is null || !(ca.isTrigger || cb.isTrigger) || !a.activeInHierarchy || !b.activeInHierarchy)
            {
                return;
            }
            foreach (var (go, other) in new[] { (a, cb), (b, ca) })
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    Send(mb, message, other);
                }
            }
        }

        static bool Runnable(MonoBehaviour mb) => mb.awake && !mb.dead && mb.enabled && mb.gameObject.activeInHierarchy;

        /// <summary>Start for new scripts, then message (if any) to every runnable one.</summary>
        static void Tick(string message)
        {
            foreach (MonoBehaviour mb in Object.all.OfType<MonoBehaviour>().ToArray())
            {
                if (Runnable(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
                if (message != null && Runnable(mb))
                {
                    Send(mb, message);
                }
            }
        }

        static void Resume(bool endPhase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                co.done |= !co.owner || !co.owner.gameObject.activeInHierarchy;
                if (co.Ready(endPhase))
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, mb)))
            {
                co.done = true;
            }
        }

        /// <summary>Awake if not sent yet, then OnEnable if due.</summary>
        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.dead && !c.live && c.gameObject.activeInHierarchy)
            {
                SetLive(c, true);
            }
        }

        internal static void SetLive(Component c, bool on)
        {
            c.live = on;
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Wakes or re-enables g and its active descendants.</summary>
        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (Deferred || !g.activeInHierarchy)
                {
                    return;
                }
                if (!c.dead)
                {
                    Wake(c);
                }
            }
            foreach (Transform t in g.transform.children.ToArray())
            {
                Activate(t.gameObject);
            }
        }

        /// <summary>OnDisable and coroutine stop down the hierarchy.</summary>
        internal static void Deactivate(GameObject g, bool root)
        {
            if (!root && !g.activeSelf)
            {
                return;
            }
            foreach (Component c in g.comps.ToArray())
            {
                if (c.live)
                {
                    SetLive(c, false);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform t in g.transform.children.ToArray())
            {
                Deactivate(t.gameObject, false);
            }
        }

        /// <summary>OnDisable, OnDestroy; its coroutines and invokes lapse.</summary>
        internal static void Kill(Component c)
        {
            if (c.dead || c.dying)
            {
                return;
            }
            c.dying = true;
            if (c.live)
            {
                SetLive(c, false);
            }
            if (c.awake)
            {
                Send(c, "OnDestroy");
            }
            c.MarkDead();
        }

        internal static void Teardown(GameObject g)
        {
            g.dying = true;
            foreach (Component c in g.comps.ToArray())
            {
                Kill(c);
            }
            foreach (Transform t in g.transform.children.ToArray())
            {
                Teardown(t.gameObject);
            }
            g.MarkDead();
        }

        /// <summary>Method by name (any access, any script base type), cached per type.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
            {
                return m;
            }
            for (Type t = type; m is null && !core.Contains(t); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            }
            return methods[(type, name)] = m;
        }

        /// <summary>Calls it if present (IEnumerator result runs as coroutine), printing exceptions.</summary>
        internal static bool Send(object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            try
            {
                if (m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null) is IEnumerator e)
                {
                    (target as MonoBehaviour)?.StartCoroutine(e);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return m is not null;
        }

        /// <summary>"Exception: type: message" plus the first stack line, to stdout.</summary>
        internal static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message);
            Console.WriteLine(e.StackTrace?.Split('\n')[0].TrimEnd());
        }
    }
}
