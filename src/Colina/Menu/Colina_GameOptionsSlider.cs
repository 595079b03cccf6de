/*
 * Ties a Slider to one option. Start loads the option's saved value, then every change writes back
 * through ChangeOptionFromSlider and refreshes the brightness reference. Selecting the slider
 * marks it as the options menu's selected item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Colina.Menu
{
    /// <summary>An option's slider.</summary>
    [RequireComponent(typeof(Slider))]
    public class Colina_GameOptionsSlider : MonoBehaviour, ISelectHandler
    {
        public Colina_GameOptions.OptionSliderType SliderType;

        void Start()
        {
            Slider slider = GetComponent<Slider>();
            // Set before listening, so the saved value doesn't count as a change.
            slider.value = Colina_GameOptions.Instance.GetOptionSliderValue(SliderType);
            slider.onValueChanged.AddListener(v =>
            {
                // This runs on every value change, including each step of a drag, so the option is
                // written many times during one drag.
                Colina_GameOptions.Instance.ChangeOptionFromSlider(SliderType, v);
                Colina_GameOptions.Instance.DisplayBrightnessImageRef();
            });
        }

        public void OnSelect(BaseEventData eventData)
        {
            Colina_GameOptions.Instance.SetSelectedItem(gameObject);
            Colina_GameOptions.Instance.DisplayBrightnessImageRef();
        }
    }
}
