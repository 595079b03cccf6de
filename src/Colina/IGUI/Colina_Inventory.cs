/*
 * Opens and closes the inventory panel on the INVENTORY button of Rewired player 0, but only while
 * the game is playing and no message or page is shown. It also remembers the slot the player last
 * selected. Opening asks every slot CheckIfHasItem and moves UI selection to the remembered slot,
 * or else to the first slot with an item. Colina_Message reopens the panel after a message or page
 * read from it. Timed usage messages hide themselves through Invoke.
 */
using Colina.System;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Colina.IGUI
{
    /// <summary>The inventory panel, opened and closed by INVENTORY, with object info and usage messages.</summary>
    public class Colina_Inventory : MonoBehaviour
    {
        public static Colina_Inventory Instance;

        public GameObject Panel;
        public Text InfoTitle;
        public Text InfoText;
        public GameObject UsageMessage;
        public Text UsageMessageText;

        private Rewired.Player rw_Player;
        private Colina_InventoryItem lastSelected;

        void Awake() => Instance = this;

        void Start() => rw_Player = ReInput.players.GetPlayer(0);

        void Update()
        {
            // A shown message or page owns the input.
            if (Colina_SystemStates.Instance.CurrentState != Colina_SystemStates.GameState.Playing
                || (Colina_Message.Instance != null && Colina_Message.Instance.Busy)
                || !rw_Player.GetButtonDown("INVENTORY"))
            {
                return;
            }

            if (Panel.activeSelf)
            {
                HideInventory();
            }
            else
            {
                OpenInventory();
            }
        }

        /// <summary>Shows and refreshes the slots; selects the kept slot if shown, else the first shown.</summary>
        public void OpenInventory()
        {
            Panel.SetActive(true);
            Colina_InventoryItem first = null;
            bool lastShown = false;
            // The true argument includes slots on inactive objects, so every slot is checked on
            // each opening.
            foreach (Colina_InventoryItem item in Panel.GetComponentsInChildren<Colina_InventoryItem>(true))
            {
                if (item.CheckIfHasItem())
                {
                    // first keeps the earliest slot with an item in hierarchy order. lastShown
                    // becomes true only if the remembered slot is among those slots, so a
                    // remembered slot that has since emptied falls back to first.
                    first ??= item;
                    lastShown |= item == lastSelected;
                }
            }

            // Clearing the selection first makes the select below register even when the same
            // object was already selected. It also leaves nothing selected when no slot has an
            // item.
            EventSystem.current.SetSelectedGameObject(null);
            if (first != null)
            {
                EventSystem.current.SetSelectedGameObject((lastShown ? lastSelected : first).gameObject);
            }
        }

        public void ShowObjectInfo(Colina_InventoryItem item, string title, string text)
        {
            InfoTitle.text = title;
            InfoText.text = text;
        }

        public void SetLastSelected(Colina_InventoryItem item) => lastSelected = item;

        /// <summary>
        /// Only hides the panel. Colina_Message.ShowPageContent marks the page as coming from the
        /// inventory, so closing the page opens the panel again.
        /// </summary>
        public void ReadPage() => Panel.SetActive(false);

        public void HideInventory() => Panel.SetActive(false);

        /// <summary>A newer message restarts the time.</summary>
        public void ShowMessageAfterClick(string message, float seconds)
        {
            UsageMessageText.text = message;
            UsageMessage.SetActive(true);
            // CancelInvoke drops any pending hide. For example, a 3 s message at 0 s and another 3
            // s message at 2 s hide at 5 s, not at 3 s.
            CancelInvoke();
            Invoke("HideUsageMessage", seconds);
        }

        public void HideUsageMessage() => UsageMessage.SetActive(false);
    }
}
