using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    /// <summary>
    /// A clip of a Cinemachine track: the virtual camera that is live while it plays.
    /// </summary>
    public sealed class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;

        /// <summary>
        /// Makes the shot's playable, holding the camera that VirtualCamera resolves to.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<CinemachineShotPlayable>.Create(graph);
            playable.GetBehaviour().VirtualCamera = VirtualCamera.Resolve(graph.GetResolver());
            return playable;
        }
    }
}
