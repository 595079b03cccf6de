// Stand-in for the Unity engine: UnityEvent and UnityAction. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    /// <summary>A callback without arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners called in the order added. They are kept outside the object, so a copy made by Instantiate starts with none (as runtime listeners in Unity).</summary>
    [Serializable]
    public class UnityEvent
    {
        private static readonly ConditionalWeakTable<UnityEvent, List<UnityAction>> s_Calls = new ConditionalWeakTable<UnityEvent, List<UnityAction>>();

        public void AddListener(UnityAction call) => s_Calls.GetOrCreateValue(this).Add(call);

        public void RemoveAllListeners() => s_Calls.Remove(this);

        /// <summary>Calls every listener added before this call.</summary>
        public void Invoke()
        {
            if (s_Calls.TryGetValue(this, out List<UnityAction> calls))
            {
                foreach (UnityAction call in calls.ToArray())
                {
                    call();
                }
            }
        }
    }

    /// <summary>One-argument listeners, kept like those of UnityEvent.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        private static readonly ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>> s_Calls = new ConditionalWeakTable<UnityEvent<T0>, List<UnityAction<T0>>>();

        public void AddListener(UnityAction<T0> call) => s_Calls.GetOrCreateValue(this).Add(call);

        public void RemoveAllListeners() => s_Calls.Remove(this);

        /// <summary>Calls every listener added before this call.</summary>
        public void Invoke(T0 arg0)
        {
            if (s_Calls.TryGetValue(this, out List<UnityAction<T0>> calls))
            {
                foreach (UnityAction<T0> call in calls.ToArray())
                {
                    call(arg0);
                }
            }
        }
    }
}
