/*
 * A door that one key Id unlocks. While the player stands in its trigger, the player's actions
 * point at it, so GetDoorToOpen can return it while it is locked.
 */
using Colina.Player;
using Colina.System;
using UnityEngine;

namespace Colina.Interaction
{
    /// <summary>A door opened by one key.</summary>
    public class Colina_Door : MonoBehaviour
    {
        public Colina_Object.Id Key;
        public bool IsLocked = true;

        public bool IsTheSameKey(Colina_Object.Id id) => id == Key;

        /// <summary>Unlocks the door with its key and uses the key from the profile.</summary>
        public void UnlockDoorWithKey(Colina_Object.Id id)
        {
            // A wrong key changes nothing and stays in the inventory.
            if (!IsTheSameKey(id)) { return; }
            IsLocked = false;
            Colina_ProfileManager.Instance.UseObject(id);
        }

        void OnTriggerEnter(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other))
            {
                Colina_PlayerControl.Instance.PActions.door = this;
            }
        }

        void OnTriggerExit(Collider other)
        {
            // The reference is cleared only if it still points here. Leaving one door after
            // entering another keeps the newer door.
            if (Colina_PlayerControl.IsPlayer(other) && Colina_PlayerControl.Instance.PActions.door == this)
            {
                Colina_PlayerControl.Instance.PActions.door = null;
            }
        }
    }
}
