using Colina.System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Colina.Menu
{
    /// <summary>An option's toggle or cycle button.</summary>
    public class Colina_GameOptionsButton : MonoBehaviour, IPointerClickHandler, ISubmitHandler, ISelectHandler
    {
        public Colina_GameOptions.OptionButtonType ButtonType;
        public Text ValueText;

        void OnEnable()
        {
            // At scene load the texts aren't loaded yet; showing the page enables it again.
            if (Colina_GameOptions.Instance != null && Colina_SystemManager.Instance.LanguageDefinition != null)
            {
                ValueText.text = Colina_GameOptions.Instance.GetOptionButtonValue(ButtonType);
            }
        }

        public void OnPointerClick(PointerEventData eventData) => change();

        public void OnSubmit(BaseEventData eventData) => change();

        public void OnSelect(BaseEventData eventData)
        {
            Colina_GameOptions.Instance.SetSelectedItem(gameObject);
            Colina_GameOptions.Instance.DisplayBrightnessImageRef();
        }

        void change()
        {
            // The pickers return nothing and write their own label.
            string v = Colina_GameOptions.Instance.ChangeOptionFromButton(ButtonType);
            if (!string.IsNullOrEmpty(v))
            {
                ValueText.text = v;
            }
        }
    }
}
