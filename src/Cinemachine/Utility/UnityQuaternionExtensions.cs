using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Quaternion helpers for camera rotation. All angles are in degrees.
    /// </summary>
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// Like Quaternion.Slerp, but keeping an upper vector in the same plane
        /// </summary>
        public static Quaternion SlerpWithReferenceUp(Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            // Project both orientations onto the up plane - this gives the heading
            var fwdA = qA * Vector3.forward;
            var fwdB = qB * Vector3.forward;
            fwdA = fwdA.ProjectOntoPlane(up);
            fwdB = fwdB.ProjectOntoPlane(up);
            // A look vector parallel to up has no heading, so its projection is near zero and
            // LookRotation has nothing to face. Plain Slerp is used instead.
            if (fwdA.AlmostZero() || fwdB.AlmostZero())
                return Quaternion.Slerp(qA, qB, t); // in case look vectors are colinear with up
            var qHeading = Quaternion.LookRotation(fwdA, up);

            // Get relative orientations
            qA = Quaternion.Inverse(qHeading) * qA; 
            qB = Quaternion.Inverse(qHeading) * qB;
            // eulerAngles are in 0..360. LerpAngle takes the short way round, so 350 and 10 at t =
            // 0.5 give 360, which is 0, not 180.
            var rA = qA.eulerAngles;
            var rB = qB.eulerAngles;

            return qHeading * Quaternion.Euler(
                Mathf.LerpAngle(rA.x, rB.x, t),
                Mathf.LerpAngle(rA.y, rB.y, t),
                Mathf.LerpAngle(rA.z, rB.z, t));
        }

        /// <summary>
        /// Normalizes a quaternion without dipping into doubles, like Unity's Normalize() does
        /// </summary>
        /// <param name="q">The quaternion to normalize </param>
        /// <returns>The quaternion divided by its magnitude</returns>
        public static Quaternion Normalized(this Quaternion q)
        {
            // A quaternion too small to normalize comes back as all zeros, not as the identity
            // rotation.
            Vector4 v = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        /// <summary>
        /// Computes a rotator (local axes) to obtain a direction in camera-local space.
        /// Like LookRotation, the returned object will map the Z (forward) axis to lookAtDir,
        /// however the orientation around the Z axis will be stabilized with respect to a reference up.
        /// </summary>
        /// <param name="orient">The curremt transform orientation, which represents a rotator</param>
        /// <param name="lookAtDir">The desired look-at direction.  Must not be null or zero.</param>
        /// <param name="worldUp">The worlds up direction, used as a reference for
        /// computing the rotation around the Z axis.</param>
        /// <returns>The rotation in local coordinate space that can be used to set the camera direction.
        /// The result is in the form of a rotation Vector2 (X: rotation about the local X axis,
        /// Y: rotation about the up axis).</returns>
        public static Vector2 GetCameraRotationToTarget(
            this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // A zero direction has no angles, so no rotation is returned.
            if (lookAtDir.AlmostZero())
                return Vector2.zero;

            // Work in orient's local space, so the result is relative to the current orientation.
            Quaternion q = Quaternion.Inverse(orient);
            Vector3 up = q * worldUp;
            lookAtDir = q * lookAtDir;

            float rotZ = 0;
            var dir = lookAtDir.ProjectOntoPlane(up);
            // A target along up has no heading. rotZ then stays 0 and only the pitch is computed.
            if (!dir.AlmostZero())
            {
                Vector3 targetDir = Vector3.forward.ProjectOntoPlane(up);
                // A forward parallel to up gives no heading to measure from, so a perpendicular
                // axis is used as the reference instead.
                if (targetDir.AlmostZero())
                {
                    // We are looking along worldUp
                    if (Vector3.Dot(targetDir, up) > 0)
                        targetDir = Vector3.down.ProjectOntoPlane(up);
                    else
                        targetDir = Vector3.up.ProjectOntoPlane(up);
                }
                rotZ = targetDir.SignedAngle(dir, up);
            }
            Quaternion q2 = Quaternion.AngleAxis(rotZ, up);
            // Pitch is measured about the right axis after the yaw, so it is only the tilt left
            // over once the heading matches.
            float rotX = (q2 * Vector3.forward).SignedAngle(lookAtDir, q2 * Vector3.right);
            return new Vector2(rotX, rotZ);
        }

        /// <summary>
        /// Applies a rotation to a camera anchored at the current orientation,
        /// optionally leveled-off wrt the provided up direction.
        /// </summary>
        /// <param name="orient">The current transform orientation, which represents a rotator</param>
        /// <param name="rot">The XY rotation to apply, -180..180 degrees.
        /// X component corresponds to rotation about the local X axis.
        /// Y component corresponds to rotation about the world up axis, projected into camera-local space</param>
        /// <param name="worldUp">The world up direction</param>
        /// <returns>The rotation in local coordinate space that can be used to set the camera direction.
        /// </returns>
        public static Quaternion ApplyCameraRotation(
            this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            // Yaw is multiplied on the left so it turns about world up. Pitch is multiplied on the
            // right so it turns about the camera's own right axis. Swapping the order would tilt
            // the yaw axis with the camera.
            Quaternion qLookAt = Quaternion.AngleAxis(rot.x, Vector3.right);
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * qLookAt;
        }
    }
}
