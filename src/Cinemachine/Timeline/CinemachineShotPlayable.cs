/*
 * Playable behaviour that carries only a virtual camera reference and overrides no callbacks.
 */
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    sealed class CinemachineShotPlayable : PlayableBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera;
    }    
}
