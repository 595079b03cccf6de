using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Vector helpers for camera math. All angles are in degrees.
    /// </summary>
    public static class UnityVectorExtensions
    {
        /// <summary>
        /// The vector less its part along planeNormal
        /// </summary>
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            Vector3 n = planeNormal.normalized;
            return vector - n * Vector3.Dot(vector, n);
        }

        /// <summary>
        /// True when the vector is shorter than 1e-4
        /// </summary>
        public static bool AlmostZero(this Vector3 v)
        {
            return v.sqrMagnitude < 1e-4f * 1e-4f;
        }

        /// <summary>
        /// The angle between two vectors, positive when Cross(from, to) points along refNormal
        /// </summary>
        public static float SignedAngle(this Vector3 from, Vector3 to, Vector3 refNormal)
        {
            Vector3 cross = Vector3.Cross(from, to);
            float angle = Mathf.Atan2(cross.magnitude, Vector3.Dot(from, to)) * Mathf.Rad2Deg;
            return Vector3.Dot(cross, refNormal) > 0 ? angle : -angle;
        }
    }
}
