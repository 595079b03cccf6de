/*
 * A wall frame that records whether a painting hangs on it and which one. Its trigger registers it
 * with the player's actions and sets the paint-wall flag, and PutPaintingOnTheWall fills both
 * fields.
 */
using Colina.Player;
using UnityEngine;

namespace Colina.Interaction
{
    /// <summary>A frame that takes one flower painting.</summary>
    public class Colina_PaintingFrame : MonoBehaviour
    {
        public bool IsOnTheWall;
        public Colina_Object.Id Painting;

        void OnTriggerEnter(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other))
            {
                Colina_PlayerControl.Instance.PStates.CanIntercatWithPaintWall = true;
                Colina_PlayerControl.Instance.PActions.frame = this;
            }
        }

        void OnTriggerExit(Collider other)
        {
            // Checking frame == this keeps another frame that was entered later from being cleared
            // when this one is left.
            if (Colina_PlayerControl.IsPlayer(other) && Colina_PlayerControl.Instance.PActions.frame == this)
            {
                Colina_PlayerControl.Instance.PStates.CanIntercatWithPaintWall = false;
                Colina_PlayerControl.Instance.PActions.frame = null;
            }
        }
    }
}
