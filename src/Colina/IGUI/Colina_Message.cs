/*
 * Shows either an object's message or a page, and closes both on UI-CANCEL from Rewired player 0.
 * Closing clears the 3D item stage and sets the state back to Playing. When the closed panel came
 * from the inventory, closing also reopens the inventory. Busy lets Colina_Inventory ignore its
 * own button while a panel is up.
 */
using Colina.Interaction;
using Colina.System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace Colina.IGUI
{
    /// <summary>An object's message or a page; UI-CANCEL closes it, back to playing or the inventory.</summary>
    public class Colina_Message : MonoBehaviour
    {
        public static Colina_Message Instance;

        public GameObject MessagePanel;
        public Text MessageTitle;
        public Text MessageText;
        public GameObject PagePanel;
        public Text PageTitle;
        public Text PageText;
        public Image PageImage;

        private Rewired.Player rw_Player;
        /// <summary>
        /// Each show call overwrites this, and closing reads it, so only the origin of the most
        /// recently shown panel counts.
        /// </summary>
        private bool fromInventory;

        /// <summary>True while a panel is shown.</summary>
        internal bool Busy => MessagePanel.activeSelf || PagePanel.activeSelf;

        void Awake() => Instance = this;

        void Start() => rw_Player = ReInput.players.GetPlayer(0);

        void Update()
        {
            if (!Busy || !rw_Player.GetButtonDown("UI-CANCEL")) { return; }

            MessagePanel.SetActive(false);
            PagePanel.SetActive(false);
            // The stage is cleared whichever panel was shown, including one that never rendered an
            // item.
            Colina_UI3DItem.Instance.Clear();
            Colina_SystemStates.Instance.SetState(Colina_SystemStates.GameState.Playing);
            if (fromInventory)
            {
                Colina_Inventory.Instance.OpenInventory();
            }
        }

        /// <summary>A null text shows the object's description.</summary>
        public void ShowMessage(string title, string text, bool fromInventory, Colina_Object.Id objId)
        {
            MessageTitle.text = title;
            // The description is looked up by the Id's numeric value, so Battery, which has value
            // 2, reads Objects[2].
            MessageText.text = text ?? Colina_SystemManager.Instance.LanguageDefinition.Object_Names.Objects[(int)objId].Text;
            show(MessagePanel, fromInventory);
        }

        /// <summary>A page is read from the inventory, which opens again on close.</summary>
        public void ShowPageContent(string pageId, Sprite sprite, string title, string text)
        {
            PageTitle.text = title;
            PageText.text = text;
            PageImage.sprite = sprite;
            show(PagePanel, true);
        }

        void show(GameObject panel, bool fromInv)
        {
            fromInventory = fromInv;
            panel.SetActive(true);
        }
    }
}
