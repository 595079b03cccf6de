using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// The component that a Cinemachine track binds to.
    /// </summary>
    public class CinemachineBrain : MonoBehaviour
    {
    }
}
