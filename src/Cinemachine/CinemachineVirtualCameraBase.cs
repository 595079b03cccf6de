using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// Base of the virtual cameras that a shot clip drives.
    /// </summary>
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        /// <summary>
        /// The camera's name, which is its GameObject's name
        /// </summary>
        public string Name
        {
            get { return name; }
        }
    }
}
