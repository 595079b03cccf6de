/*
 * One entry in the resolution list. SetText shows the Resolution text, and a click or submit hands
 * ResIndex to Colina_GameOptions.ChangeResolution.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Colina.Menu
{
    /// <summary>One display mode of the resolution picker.</summary>
    public class Colina_GameOptionsResButton : MonoBehaviour, IPointerClickHandler, ISubmitHandler
    {
        public string Resolution;
        public int ResIndex;
        public Text Label;

        public void SetText() => Label.text = Resolution;

        public void OnPointerClick(PointerEventData eventData) => Colina_GameOptions.Instance.ChangeResolution(ResIndex);

        public void OnSubmit(BaseEventData eventData) => Colina_GameOptions.Instance.ChangeResolution(ResIndex);
    }
}
