/*
 * Tests of the options menu. Open can first write a config.json under DataPath so the profile
 * starts from it, then opens the menu and waits 45 frames for its fade-in. Each test then drives
 * pages, toggles, sliders and pickers with Run commands. PagesAndTitles packs the shown pages and
 * title highlights into one string. Fields lists the profile config's public fields so that the
 * effect of a click can be found by difference. Returns reads the MainMenu's count of the
 * callbacks made when the menu closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Colina.Menu;
using Colina.System;
using Example;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class OptionsTests : SceneTest
    {
        /// <summary>
        /// The order here fixes the letter positions in PagesAndTitles. General and Graphics both
        /// give 'G', so the position tells them apart.
        /// </summary>
        private static readonly string[] Pages = { "General", "Video", "Graphics", "Controls" };

        private static Colina_ProfileConfig Cfg => Colina_ProfileManager.Instance.CurrentProfileCfg;

        private static int Returns => Get<MainMenu>("MainMenu").Returns;

        private static bool On(string name) => Find(name).activeSelf;

        private static string Txt(string name) => Get<Text>(name).text;

        /// <summary>
        /// Gives eight characters: four for the pages shown, then four for the title highlights,
        /// with '-' where one is off. For example, "--G---G-" means Graphics is open and
        /// highlighted, and "--------" means the menu is closed.
        /// </summary>
        private static string PagesAndTitles() => string.Concat(Pages.Select(p => On("Page" + p) ? p[0] : '-'))
            + string.Concat(Pages.Select(p => On(p + "TitleHighlight") ? p[0] : '-'));

        /// <summary>
        /// Gives each public field as "name=value" using the value's ToString, so a changed field
        /// shows up as a new string in a set difference.
        /// </summary>
        private static string[] Fields() => Cfg.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(Cfg)).ToArray();

        private void Open(string config = null)
        {
            if (config != null)
            {
                // The file is written before Start so that the profile loads from it.
                Directory.CreateDirectory(DataPath);
                File.WriteAllText(Path.Combine(DataPath, "config.json"), config);
            }
            Start();
            Run("options");
            Run("frames 45");
        }

        /// <summary>Cancel is ignored while fading in; it calls back at once when nothing changed, else saves and calls back after 1.5 s.</summary>
        [Fact]
        public void OpensOnGeneralAndClosesWithTheCallback()
        {
            Start();
            Run("options");
            Run("frames 15");
            // After 15 of the fade's frames the alpha is part way, and the Escape that follows
            // must be ignored.
            Assert.InRange(Get<CanvasGroup>("OptionsMenu").alpha, 0.1f, 0.9f);
            Run("key Escape");
            Run("frames 30");
            Assert.Equal(1, Get<CanvasGroup>("OptionsMenu").alpha);
            Assert.Equal("G---G---", PagesAndTitles());
            Assert.Equal("OptionVoiceLanguage", EventSystem.current.currentSelectedGameObject.name);
            // Nothing changed, so the callback comes one frame after Escape, not at once.
            Run("key Escape");
            Assert.Equal(0, Returns);
            Run("frames 1");
            Assert.Equal(1, Returns);
            Run("frames 15");
            // 15 frames later the canvas is off and every page is hidden.
            Assert.False(Get<Canvas>("OptionsMenu").enabled);
            Assert.Equal("--------", PagesAndTitles());
            Run("options");
            Run("frames 45");
            Run("click OptionShowSubtitle");
            Run("key Escape");
            // A changed option is saved as soon as Escape is pressed, in indented JSON.
            Assert.Contains("\"ShowSubtitle\": false", File.ReadAllText(Path.Combine(DataPath, "config.json")));
            // At 60 frames a second the 1.5 s wait is 90 frames, so the callback has not come
            // after 85 frames and has come after 95.
            Run("frames 85");
            Assert.Equal(1, Returns);
            Run("frames 10");
            Assert.Equal(2, Returns);
            Run("options");
            Run("frames 45");
            Run("key Escape");
            Run("frames 1");
            Assert.Equal(3, Returns);
        }

        /// <summary>A page opens at its top and scrolls to its last row; next and previous wrap, the texture option shows only in A_Menu, EnableAllPages shows all.</summary>
        [Fact]
        public void PagesWrapAndEnableAllPagesShowsThemAll()
        {
            Open();
            // y is 1 at the top of the page and 0 at its bottom.
            Assert.Equal(1, Get<ScrollRect>("PageGeneral").normalizedPosition.y);
            Run("select SliderSFXVolume");
            // The scroll to the selected last row is not instant, so the test waits 60 frames
            // before checking for 0.
            Run("frames 60");
            Assert.Equal(0, Get<ScrollRect>("PageGeneral").normalizedPosition.y);
            Run("scene B_Level");
            // Q from General wraps back to Controls, and E from Controls wraps forward to General.
            // PageDown moves forward like E.
            Run("key Q");
            Assert.Equal("---C---C", PagesAndTitles());
            Run("key E");
            Assert.Equal("G---G---", PagesAndTitles());
            Run("key PageDown");
            Assert.Equal("-V---V--", PagesAndTitles());
            Run("key E");
            Assert.Equal("--G---G-", PagesAndTitles());
            // The texture option is hidden outside the A_Menu scene. The scene is checked when the
            // page is shown, so the test leaves Graphics and comes back after the switch.
            Assert.False(On("OptionTextureResolution"));
            Run("scene A_Menu");
            Run("key PageUp");
            Run("key E");
            Assert.True(On("OptionTextureResolution"));
            Colina_GameOptions.Instance.EnableAllPages();
            Assert.Equal("GVGCGVGC", PagesAndTitles());
        }

        /// <summary>Each click of a toggle or cycle changes one profile field, its own, and shows the next word.</summary>
        [Fact]
        public void EveryToggleAndCycleChangesTheProfileAndShowsItsWord()
        {
            // Starting from VoiceLanguage 3, one click shows English.
            Open("{\"VoiceLanguage\":3}");
            Colina_GameOptions.Instance.EnableAllPages();
            // Each row is an option's name followed by the words it should show, one per click, in
            // order.
            string[] rows =
            {
                "VoiceLanguage English", "ShowSubtitle No Yes", "SubtitleSize Large Small Normal", "Fullscreen Off On",
                "VSync Off On", "AmbientOcclusion Off On", "Motionblur Off On", "Shadows Off On", "ChromaticAberration Off On",
                "Depthoffield Off On", "NoiseAndGrain Off On", "Reflections Off On", "VolumetricLight Off On", "HDR Off On",
                "Bloom Off On", "TextureResolution Medium Low High", "ShadowResolution High Medium Low Ultra",
                "Antialiasing 2x 4x 8x 16x Off", "InvertCameraX Yes No", "InvertCameraY Yes No"
            };
            var fields = new HashSet<string>();
            foreach (string[] row in rows.Select(r => r.Split(' ')))
            {
                foreach (string word in row.Skip(1))
                {
                    string[] before = Fields();
                    Run("click Option" + row[0]);
                    // Exactly one field may change per click.
                    string field = Assert.Single(Fields().Except(before)).Split('=')[0];
                    Assert.True(field == row[0] || row[0] != "ChromaticAberration" && row[0] != "Bloom", row[0] + " writes " + field);
                    fields.Add(field);
                    Assert.Equal(word, Txt("Value" + row[0]));
                }
            }
            Assert.Equal(rows.Length, fields.Count);
        }

        /// <summary>Volumes reach Wwise at once; the reference shows brightness / 6 only while its slider is selected.</summary>
        [Fact]
        public void SlidersSetTheProfileAndTheBrightnessReference()
        {
            Open();
            Run("slider SliderDialogueVolume 10");
            Run("slider SliderMusicVolume 20");
            Run("slider SliderSFXVolume 30");
            // The volumes go to the dx_volume, mx_volume and sx_volume game parameters at once,
            // before the menu closes.
            Assert.Equal(new[] { 10f, 20f, 30f }, new[] { "dx", "mx", "sx" }.Select(k => AkSoundEngine.RTPCValues[k + "_volume"]));
            Assert.Equal((10f, 20f, 30f), (Cfg.DialogueVolume, Cfg.MusicVolume, Cfg.SFXVolume));
            Run("key E");
            Run("frames 10");
            var reference = Get<RawImage>("BrightnessReference");
            Assert.False(reference.enabled);
            Run("select _brightnessSlider");
            Assert.True(reference.enabled);
            // The alpha is brightness / 6, so 0.5 means a starting brightness of 3. Setting 4.5
            // gives 4.5 / 6 = 0.75.
            Assert.Equal(0.5f, reference.color.a);
            Run("slider _brightnessSlider 4.5");
            Assert.Equal(0.75f, reference.color.a);
            Run("select OptionFullscreen");
            Assert.False(reference.enabled);
            // Two Qs go from Video through General to Controls.
            Run("key Q");
            Run("key Q");
            Run("frames 1");
            Run("slider SliderHorizontalCameraSens 2");
            Run("slider SliderVerticalCameraSens 3");
            Assert.Equal((2f, 3f), (Cfg.CameraXSensitivity, Cfg.CameraYSensitivity));
        }

        /// <summary>A button per display mode; picking one sets label and profile; closing applies it.</summary>
        [Fact]
        public void PickingAResolutionSetsItAndClosingAppliesIt()
        {
            Open();
            Assert.Equal("1920x1080 60hz", Txt("ValueScreenResolution"));
            // The list's height changes with the number of modes; here the three modes give 208.
            Assert.Equal(208, Get<RectTransform>("ResolutionList").sizeDelta.y);
            Assert.Equal(new[] { "1280x720 60hz", "1600x900 60hz", "1920x1080 60hz" },
                Enumerable.Range(0, Find("ResolutionList").transform.childCount).Select(i => Txt("ResolutionList#" + i + "#0")));
            Run("key E");
            Run("click OptionScreenResolution");
            Assert.True(On("ResolutionPicker"));
            // Escape first closes only the picker and leaves the Video page open.
            Run("key Escape");
            Assert.Equal("-V---V--", PagesAndTitles());
            Run("click ResolutionList#1");
            Assert.False(On("ResolutionPicker"));
            Assert.Equal("1600x900 60hz", Txt("ValueScreenResolution"));
            Assert.Equal((1600, 900), (Cfg.ResolutionWidth, Cfg.ResolutionHeight));
            Run("key Escape");
            // The chosen mode is applied to the screen only when the menu closes.
            Assert.Equal(900, Screen.currentResolution.height);
        }

        [Fact]
        public void AnUnmatchedSavedResolutionSnapsToTheFirstMode()
        {
            // A saved width of 1000 matches no mode. Once the Video page is shown, the profile
            // holds the first mode, 1280x720.
            Open("{\"ResolutionWidth\":1000}");
            Run("key E");
            Assert.Equal((1280, 720), (Cfg.ResolutionWidth, Cfg.ResolutionHeight));
        }

        /// <summary>A button per language; picking one renames labels and values and sets the config.</summary>
        [Fact]
        public void PickingALanguageRenamesTheTexts()
        {
            Open();
            Assert.Equal(10, Find("LanguageList").transform.childCount);
            // The fourth button is Spanish.
            Assert.Equal(Colina_SystemManager.Language.ES, Get<Colina_GameOptionsLanButton>("LanguageList#3").Lang);
            Assert.Equal("Español", Txt("LanguageList#3#0"));
            Run("click OptionSubtitleLanguage");
            Assert.True(On("LanguagePicker"));
            Run("click LanguageList#3");
            Assert.False(On("LanguagePicker"));
            Assert.Equal(Colina_SystemManager.Language.ES, Cfg.SubtitleLanguage);
            Assert.Equal("Vídeo Mostrar subtítulos Sí Español",
                string.Join(" ", new[] { "TitleVideo", "LabelShowSubtitle", "ValueShowSubtitle", "ValueSubtitleLanguage" }.Select(Txt)));
            Assert.Equal("G---G---", PagesAndTitles());
        }

        /// <summary>The mapper replaces the pages; its close returns to Controls after 0.25 s; a joystick ends binding at once.</summary>
        [Fact]
        public void KeyBindingOpensTheMapperAndReturnsToControls()
        {
            Open("{\"SubtitleLanguage\":3}");
            Run("key Q");
            Run("click KeyBindingButton");
            var mapper = Get<ControlMapper>("ControlMapper");
            Assert.True(mapper.isOpen);
            // The mapper's yes/no words follow the subtitle language loaded from the config.
            Assert.Equal("Sí No", Colina_GameOptions.Instance.RewLanguageData.Yes + " " + Colina_GameOptions.Instance.RewLanguageData.No);
            // While the mapper is open every page is hidden and only the Controls title stays
            // highlighted. The E pressed next doesn't change the page.
            Assert.Equal("-------C", PagesAndTitles());
            Run("key E");
            Run("key Escape");
            Assert.False(mapper.isOpen);
            // After the mapper closes the page returns after 0.25 s. At 60 frames a second that is
            // 15 frames, so the page is still hidden after 12 frames and back after 17.
            Run("frames 12");
            Assert.Equal("-------C", PagesAndTitles());
            Run("frames 5");
            Assert.Equal("---C---C", PagesAndTitles());
            Run("click KeyBindingButton");
            // Joystick input ends binding and restores the page without waiting, and switches the
            // hints to the controller.
            Run("joy LB");
            Assert.False(mapper.isOpen);
            Assert.Equal("---C---C", PagesAndTitles());
            Assert.True(On("XboxControllerHint") && !On("KeyboardControllerHint"));
            // The menu itself was never closed, so no callback was made.
            Assert.Equal(0, Returns);
        }
    }
}
