/*
 * One entry in the subtitle language list. SetText puts LangText on its label, and a click or
 * submit passes Lang to Colina_GameOptions.SetSubtitleLanguage.
 */
using Colina.System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Colina.Menu
{
    /// <summary>One language of the subtitle picker.</summary>
    public class Colina_GameOptionsLanButton : MonoBehaviour, IPointerClickHandler, ISubmitHandler
    {
        public string LangText;
        public Colina_SystemManager.Language Lang;
        public Text Label;

        /// <summary>
        /// The label stays unchanged until this is called.
        /// </summary>
        public void SetText() => Label.text = LangText;

        public void OnPointerClick(PointerEventData eventData) => Colina_GameOptions.Instance.SetSubtitleLanguage(Lang);

        public void OnSubmit(BaseEventData eventData) => Colina_GameOptions.Instance.SetSubtitleLanguage(Lang);
    }
}
