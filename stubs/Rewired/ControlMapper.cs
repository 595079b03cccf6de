// A small working replacement for the Rewired input library, written from its callers. Not the library maker's code.
using UnityEngine;
using UnityEngine.Events;

namespace Rewired.UI.ControlMapper
{
    /// <summary>The key binding screen: open or closed; player 0's UI-CANCEL closes it.</summary>
    public class ControlMapper : MonoBehaviour
    {
        public bool isOpen { get; private set; }

        /// <summary>Raised when an open screen closes.</summary>
        public UnityEvent ScreenClosed { get; } = new UnityEvent();

        public void Open() => isOpen = true;

        /// <summary>Closes an open screen; nothing is saved.</summary>
        public void Close(bool save)
        {
            if (isOpen)
            {
                isOpen = false;
                ScreenClosed.Invoke();
            }
        }

        private void Update()
        {
            if (isOpen && ReInput.players.GetPlayer(0).GetButtonDown("UI-CANCEL"))
            {
                Close(true);
            }
        }
    }

    public class LanguageData : ScriptableObject
    {
        public string Yes = "Yes";
        public string No = "No";
    }
}
