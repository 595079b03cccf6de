// Stand-in for the Unity engine: timeline tracks, clips and track attributes. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    /// <summary>A timeline; here it only names the media types.</summary>
    public class TimelineAsset : PlayableAsset
    {
        public enum MediaType { Animation, Audio, Texture, Video, Script, Hybrid, Group }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Null;
    }

    /// <summary>A clip on a track: its asset and its shown name.</summary>
    public class TimelineClip
    {
        public Object asset { get; set; }

        public string displayName { get; set; }
    }

    /// <summary>A track holding clips.</summary>
    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> m_Clips = new List<TimelineClip>();

        /// <summary>Adds a clip with a new T as its asset, named after T.</summary>
        public TimelineClip CreateClip<T>() where T : ScriptableObject, IPlayableAsset
        {
            TimelineClip clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            m_Clips.Add(clip);
            return clip;
        }

        public IEnumerable<TimelineClip> GetClips() => m_Clips.ToArray();

        /// <summary>By default a playable with inputCount inputs and no behaviour.</summary>
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return new Playable { Node = new PlayableNode { InputCount = inputCount } };
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Null;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackMediaTypeAttribute : Attribute
    {
        public TrackMediaTypeAttribute(TimelineAsset.MediaType mediaType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }
}
