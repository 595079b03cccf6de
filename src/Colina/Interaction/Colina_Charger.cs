/*
 * Records whether the charger is on its jack and shows or hides its model. It also fills hidden
 * battery slots with batteries taken from the profile's inventory. While the player is inside its
 * trigger, the player's CanInteractWithCharger flag stays set.
 */
using Colina.Player;
using Colina.System;
using UnityEngine;

namespace Colina.Interaction
{
    /// <summary>The charger's jack: takes the charger, then the batteries.</summary>
    public class Colina_Charger : MonoBehaviour
    {
        public static Colina_Charger Instance;

        public bool IsChargerOnTheJack;
        public GameObject ChargerModel;
        public GameObject[] BatteryModels = { };

        void Awake() => Instance = this;

        public void PutCharger(bool on)
        {
            IsChargerOnTheJack = on;
            // ChargerModel is optional, and the flag is set either way.
            if (ChargerModel != null) { ChargerModel.SetActive(on); }
        }

        /// <summary>Uses the carried batteries, showing one hidden model each.</summary>
        public void PutBatteries()
        {
            foreach (GameObject model in BatteryModels)
            {
                // Models already shown cost nothing.
                if (model.activeSelf) { continue; }
                // Each hidden model spends one Battery entry. With three hidden models and two
                // batteries carried, two models appear and the loop stops at the third.
                if (!Colina_ProfileManager.Instance.UseObject(Colina_Object.Id.Battery)) { return; }
                model.SetActive(true);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other))
            {
                Colina_PlayerControl.Instance.PStates.CanInteractWithCharger = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other))
            {
                Colina_PlayerControl.Instance.PStates.CanInteractWithCharger = false;
            }
        }
    }
}
