// Stand-in for the Unity engine: playable graphs, playables, assets and exposed references. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    /// <summary>A graph; it only keeps the table resolving exposed references.</summary>
    public struct PlayableGraph
    {
        private IExposedPropertyTable[] m_Resolver;
        public static PlayableGraph Create() => new PlayableGraph { m_Resolver = new IExposedPropertyTable[1] };
        public IExposedPropertyTable GetResolver() => m_Resolver?[0];
        public void SetResolver(IExposedPropertyTable resolver) => m_Resolver[0] = resolver;
    }

    /// <summary>The state shared by the copies of one playable.</summary>
    internal sealed class PlayableNode
    {
        public object Behaviour;
        public int InputCount;
    }

    /// <summary>A handle to a playable; copies share its state.</summary>
    public struct Playable
    {
        internal PlayableNode Node;
        public static Playable Null => default;
    }

    /// <summary>A playable holding a behaviour object of type T.</summary>
    public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        private PlayableNode m_Node;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T> { m_Node = new PlayableNode { Behaviour = new T(), InputCount = inputCount } };
        }

        public T GetBehaviour() => m_Node?.Behaviour as T;
        public void SetInputCount(int value) => m_Node.InputCount = value;
        public int GetInputCount() => m_Node?.InputCount ?? 0;
        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable { Node = playable.m_Node };

        /// <summary>Gives back the same playable; throws if its behaviour is not a T.</summary>
        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable.Node != null && !(playable.Node.Behaviour is T))
            {
                throw new InvalidCastException();
            }
            return new ScriptPlayable<T> { m_Node = playable.Node };
        }
    }

    public interface IPlayableBehaviour
    {
    }

    public class PlayableBehaviour : IPlayableBehaviour
    {
    }

    public interface IPlayableAsset
    {
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    /// <summary>A name used as a key; equal when the strings are.</summary>
    public readonly struct PropertyName
    {
        private readonly string m_Name;
        public PropertyName(string name) => m_Name = name ?? "";
        public static implicit operator PropertyName(string name) => new PropertyName(name);
        public override string ToString() => m_Name;
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
        void SetReferenceValue(PropertyName id, Object value);
        void ClearReferenceValue(PropertyName id);
    }

    /// <summary>An object looked up by name in a table, with a fallback.</summary>
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        /// <summary>The table's value for exposedName if the table has it, else defaultValue.</summary>
        public T Resolve(IExposedPropertyTable resolver)
        {
            bool idValid = false;
            Object value = resolver?.GetReferenceValue(exposedName, out idValid);
            return (idValid ? value : defaultValue) as T;
        }
    }

    /// <summary>Holds the exposed reference table of a timeline; plays nothing.</summary>
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        private readonly Dictionary<PropertyName, Object> m_References = new Dictionary<PropertyName, Object>();

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = m_References.TryGetValue(id, out Object value);
            return value;
        }

        public void SetReferenceValue(PropertyName id, Object value) => m_References[id] = value;
        public void ClearReferenceValue(PropertyName id) => m_References.Remove(id);
    }
}
