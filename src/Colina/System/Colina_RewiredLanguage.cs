using Rewired.UI.ControlMapper;

namespace Colina.System
{
    /// <summary>The key-binding mapper's words in the current language.</summary>
    public static class Colina_RewiredLanguage
    {
        /// <summary>Sets Yes and No from the current Game_Options.</summary>
        public static void SetColinaTranslation(this LanguageData data)
        {
            var words = Colina_SystemManager.Instance.LanguageDefinition.Game_Options;
            data.Yes = words.Yes;
            data.No = words.No;
        }
    }
}
