/*
 * Timeline track whose clips are CinemachineShot assets, bound to a CinemachineBrain. When the
 * graph builds the mixer, each clip is relabelled with the name of the camera its reference
 * resolves to. A CinemachineMixer sized to inputCount is then returned.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    [Serializable]
    [TrackColor(0.53f, 0, 0.08f)]
    [TrackClipType(typeof(CinemachineShot))]
    [TrackMediaType(TimelineAsset.MediaType.Script)]
    [TrackBindingType(typeof(CinemachineBrain))]
    public class CinemachineTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // Update clip names
            foreach (var clip in GetClips())
            {
                // The explicit cast throws if a clip's asset is not a CinemachineShot.
                var shot = (CinemachineShot)clip.asset;
                var cam = shot.VirtualCamera.Resolve(graph.GetResolver());
                // An unresolved reference leaves the clip's existing display name unchanged.
                if (cam != null)
                    clip.displayName = cam.Name;
            }
                
            var mixer = ScriptPlayable<CinemachineMixer>.Create(graph);
            mixer.SetInputCount(inputCount);
            return mixer;
        }
    }
}
