/*
 * Checks camera helpers: the timeline command's clip names and mixer inputs, SlerpWithReferenceUp,
 * the rotation a camera needs to face a target, and the normalize and inflate commands. Only the
 * timeline test builds the scene with Start. The others call the extension methods directly or
 * compare the text that Run returns.
 */
using Cinemachine.Utility;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : SceneTest
    {
        /// <summary>
        /// Passes when the two rotations differ by at most 0.05 degrees.
        /// </summary>
        private static void Near(Quaternion expected, Quaternion actual) => Assert.InRange(Quaternion.Angle(expected, actual), 0f, 0.05f);

        /// <summary>Resolved cameras name their clips and fill their playables; an unresolved one keeps its name.</summary>
        [Fact]
        public void TimelineNamesClipsFromTheirCamerasAndMixesEveryClip()
        {
            Start();
            // The dash between the two camera names leaves the middle clip unresolved. It keeps
            // the name CinemachineShot and reports camera none, yet all three clips still count as
            // mixer inputs.
            Assert.Equal("clips: CamA (camera CamA) CinemachineShot (camera none) CamC (camera CamC)\nmixer inputs: 3", Run("timeline CamA - CamC"));
        }

        /// <summary>Heading and pitch blend apart around up; a look along up falls back to Slerp.</summary>
        [Fact]
        public void SlerpWithReferenceUpKeepsTheUpPlane()
        {
            // Pitch goes 30 to 60 and heading goes 0 to 180, so half way each is blended on its
            // own: pitch 45, heading 90.
            Quaternion a = Quaternion.Euler(30, 0, 0), b = Quaternion.Euler(60, 180, 0);
            Near(Quaternion.Euler(45, 90, 0), UnityQuaternionExtensions.SlerpWithReferenceUp(a, b, 0.5f, Vector3.up));
            // Pitch -90 looks straight along up, so the result must equal a plain Slerp of the
            // same pair.
            a = Quaternion.Euler(-90, 0, 0);
            b = Quaternion.Euler(0, 90, 0);
            Near(Quaternion.Slerp(a, b, 0.5f), UnityQuaternionExtensions.SlerpWithReferenceUp(a, b, 0.5f, Vector3.up));
        }

        /// <summary>The rotation to a target, applied, turns forward onto it, also looking or aiming along up.</summary>
        [Fact]
        public void RotationToTargetAppliedTurnsForwardOntoIt()
        {
            // The result pairs pitch with heading: facing forward with a target to the right needs
            // no pitch and a 90 degree turn.
            Assert.Equal(new Vector2(0, 90), Quaternion.identity.GetCameraRotationToTarget(Vector3.right, Vector3.up));
            Assert.Equal(new Vector2(-90, -90), Quaternion.Euler(-90, 0, 0).GetCameraRotationToTarget(Vector3.right, Vector3.up));
            // A zero direction yields a zero rotation rather than a failure.
            Assert.Equal(Vector2.zero, Quaternion.Euler(10, 20, 0).GetCameraRotationToTarget(Vector3.zero, Vector3.up));
            // These cases cover a general direction, a camera looking along up, and a target
            // straight up.
            foreach (var (orient, dir) in new[] { (Quaternion.Euler(10, 20, 0), new Vector3(1, 1, 2)), (Quaternion.Euler(-90, 0, 0), Vector3.right), (Quaternion.identity, Vector3.up) })
            {
                Quaternion q = orient.ApplyCameraRotation(orient.GetCameraRotationToTarget(dir, Vector3.up), Vector3.up);
                // Applying the rotation must bring forward within 1e-3 of the normalized target
                // direction.
                Assert.InRange((q * Vector3.forward - dir.normalized).magnitude, 0f, 1e-3f);
            }
        }

        [Fact]
        public void NormalizedAndInflated()
        {
            // A length of 5 gives 3/5 = 0.6 and 4/5 = 0.8.
            Assert.Equal("(0, 0, 0.6, 0.8)", Run("normalize 0 0 3 4"));
            // Each side grows by the amount, so the width is 10 + 2·1 = 12, the height is 10 + 2·2
            // = 14, and the corner moves to (-1, -2).
            Assert.Equal("x -1 y -2 width 12 height 14", Run("inflate 0 0 10 10 1 2"));
        }
    }
}
