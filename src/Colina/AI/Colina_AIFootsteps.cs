using Colina.Player;
using Colina.System;
using UnityEngine;

namespace Colina.AI
{
    /// <summary>
    /// Placed on the creature's foot collider. Plays footstep sounds when the foot touches walkable
    /// ground.
    /// </summary>
    public class Colina_AIFootsteps : MonoBehaviour
    {
        private GameObject m_go;
        private float lastPlayed;

        // Use this for initialization
        void Start()
        {
            m_go = this.gameObject;
            // Forced to be a trigger so the foot reports OnTriggerEnter instead of pushing against
            // the ground.
            m_go.GetComponent<Collider>().isTrigger = true;
        }

        // fixed update is called at a regular time step
        void FixedUpdate()
        {
            // Cooldown countdown in seconds. It stops at zero or just below.
            if (lastPlayed > 0)
                lastPlayed -= Time.fixedDeltaTime;
        }

        // when the foot collides with the ground, the footsteps are played
        private void OnTriggerEnter(Collider col)
        {
            if (isInLayerMask(col.gameObject, Colina_PlayerControl.Instance.PPhysics.WalkableLayer) && lastPlayed <= 0)
            {
                FootStrike(col.tag);
                // At most one step every half second, so a foot that bounces on the ground does
                // not retrigger.
                lastPlayed = 0.5f;
            }
        }

        /// <summary>
        /// Checks if the game object is within the walkable layer mask
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        bool isInLayerMask(GameObject obj, LayerMask layerMask)
        {
            // Layer bit test, for example layer 8 is bit value 256.
            int objLayerMask = 1 << obj.layer;
            if ((layerMask.value & objLayerMask) > 0)  // Extra round brackets required!
                return true;
            else
                return false;
        }

        /// <summary>
        /// Footsteps for when the character is moving. Called when the foot touches walkable ground
        /// </summary>
        public void FootStrike(string tag)
        {
            // Steps are only heard in the Playing state.
            if (Colina_SystemStates.Instance.CurrentState != Colina_SystemStates.GameState.Playing)
                return;
            // Both events are posted on the foot's object, so Wwise places them at the foot.
            AkSoundEngine.PostEvent("play_sx_npc_bluefairy_fs", m_go);
            AkSoundEngine.PostEvent("play_sx_npc_enemy_bluefairy_walk_foley", m_go);
        }
    }
}
