/*
 * Holds the current text and voice languages together with the parsed texts of the text language.
 * It tells whether the last input came from a joystick, and pushes the config into Unity's screen
 * and quality settings and into Wwise. Start runs after Colina_ProfileManager's Awake has loaded
 * the config, then applies its languages and settings, which also saves the config once at
 * startup.
 */
using Colina.Audio;
using Rewired;
using UnityEngine;

namespace Colina.System
{
    /// <summary>Languages and their texts, the input device in use, and the config applied to the engine.</summary>
    public class Colina_SystemManager : MonoBehaviour
    {
        public static Colina_SystemManager Instance;

        public enum Language { BR, EN, SE, ES, PL, RU, JP, KO, ZHSI, FR }
        public enum InputState { MouseKeyboard, Joystick }

        public Language CurrentTextLanguage;
        public Language CurrentVoiceLanguage;
        public Colina_LanguageDefinition LanguageDefinition;

        void Awake() => Instance = this;

        void Start()
        {
            var cfg = Colina_ProfileManager.Instance.CurrentProfileCfg;
            SetTextLanguage(cfg.SubtitleLanguage);
            CurrentVoiceLanguage = cfg.VoiceLanguage;
            ApplyProfileSettings();
        }

        /// <summary>Loads Resources Languages/&lt;lang&gt; and makes it the text language.</summary>
        public void SetTextLanguage(Language lang)
        {
            TextAsset asset = Resources.Load<TextAsset>("Languages/" + lang);
            // An unknown language leaves both LanguageDefinition and CurrentTextLanguage as they
            // were.
            if (asset == null) { return; }
            LanguageDefinition = JsonUtility.FromJson<Colina_LanguageDefinition>(asset.text);
            CurrentTextLanguage = lang;
        }

        public InputState GetInputState()
        {
            var c = ReInput.controllers.GetLastActiveController();
            // When no controller has been active yet, input counts as mouse and keyboard.
            return c != null && c.type == ControllerType.Joystick ? InputState.Joystick : InputState.MouseKeyboard;
        }

        /// <summary>Applies the config to the screen, quality and volumes, then saves it.</summary>
        public void ApplyProfileSettings()
        {
            var cfg = Colina_ProfileManager.Instance.CurrentProfileCfg;
            Screen.SetResolution(cfg.ResolutionWidth, cfg.ResolutionHeight, cfg.FullScreen, cfg.ResolutionRefreshRate);
            QualitySettings.vSyncCount = cfg.VSync ? 1 : 0;
            // Antialiasing is an exponent. 0 turns MSAA off, and 1 to 4 give 2, 4, 8 or 16
            // samples; for example, 3 gives 1 << 3 = 8. Values above 4 are clamped to 16 samples.
            int aa = Mathf.Clamp(cfg.Antialiasing, 0, 4);
            QualitySettings.antiAliasing = aa == 0 ? 0 : 1 << aa;
            // masterTextureLimit drops mip levels, so 1 halves texture size and 0 keeps full size.
            QualitySettings.masterTextureLimit = cfg.TextureQuality;
            QualitySettings.shadows = cfg.Shadows ? ShadowQuality.All : ShadowQuality.Disable;
            // The scale is inverted: config 0 gives (ShadowResolution)3, VeryHigh, and config 3
            // gives 0, Low.
            QualitySettings.shadowResolution = (ShadowResolution)(3 - Mathf.Clamp(cfg.ShadowsResolution, 0, 3));
            Colina_AudioManager.SetVolumes(cfg);
            // Every apply rewrites config.json, including the one at startup.
            Colina_ProfileManager.Instance.SaveConfig();
        }
    }
}
