using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    /// <summary>
    /// The behaviour that a Cinemachine track's mixer is made of.
    /// </summary>
    internal sealed class CinemachineMixer : PlayableBehaviour
    {
    }
}
