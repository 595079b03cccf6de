// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutine yield types. Not Unity's code.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>Awake sent, Start sent, OnEnable sent without OnDisable.</summary>
        internal bool awake, started, live;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;

        /// <summary>Switching it sends OnEnable/OnDisable if the object is active.</summary>
        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                if (awake && !dead && live != value && gameObject.activeInHierarchy)
                {
                    EngineHost.SetLive(this, value);
                }
            }
        }

        public bool isActiveAndEnabled => on && !dead && gameObject.activeInHierarchy;
    }

    /// <summary>Base of scripts: lifecycle messages by name, coroutines, Invoke.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once to its first yield; null if inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);

        /// <summary>Calls the named method after time seconds, next frame at the earliest.</summary>
        public void Invoke(string methodName, float time)
        {
            if (EngineHost.Find(GetType(), methodName) is null)
            {
                Console.WriteLine("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            EngineHost.invokes.Add((this, methodName, Time.time + time, Time.frameCount));
        }

        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
    }

    public class YieldInstruction
    {
    }

    /// <summary>Resumes at the first frame with Time.time >= yield time + seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        bool atEnd;
        int readyFrame;
        float until;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield; when the routine ends, its waiters go on at once.</summary>
        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
                done = true;
            }
            if (done)
            {
                foreach (Coroutine c in EngineHost.coroutines.ToArray())
                {
                    if (c.waitFor == this && !c.done && c.owner)
                    {
                        c.Step();
                    }
                }
                return;
            }
            object cur = routine.Current;
            atEnd = cur is WaitForEndOfFrame;
            waitFor = cur as Coroutine;
            until = cur is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
            readyFrame = atEnd && EngineHost.endFrame != Time.frameCount ? Time.frameCount : Time.frameCount + 1;
        }

        internal bool Ready(bool endPhase) =>
            !done && atEnd == endPhase && Time.frameCount >= readyFrame && Time.time >= until && (waitFor is null || waitFor.done);
    }
}
