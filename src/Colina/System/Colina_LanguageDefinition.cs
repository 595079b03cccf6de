/*
 * Describes the shape of a language JSON file that JsonUtility reads: option words and labels,
 * instructions, object names and pages. JsonUtility matches fields to JSON keys by name, so each
 * field's name must equal its key exactly. A renamed field would silently stop loading its text.
 */
using System;
using System.Collections.Generic;

namespace Colina.System
{
    /// <summary>The texts of one language (Resources/Languages/&lt;lang&gt;.json).</summary>
    [Serializable]
    public class Colina_LanguageDefinition
    {
        public Game_Options Game_Options;
        public Game_Instructions Game_Instructions;
        public Object_Names Object_Names;
        public IPages IPages;
    }

    /// <summary>Option words, and labels copied into the Text object of the same name.</summary>
    [Serializable]
    public class Game_Options
    {
        public string On, Off, Yes, No, Small, Normal, Large, GraphicQuallityUltra, GraphicQuallityHigh, GraphicQuallityMedium,
            GraphicQuallityLow, AntialiasingOff, Antialiasing2x, Antialiasing4x, Antialiasing8x, Antialiasing16x, LanguageBR,
            LanguageEN, LanguageSE, LanguageES, LanguagePL, LanguageRU, LanguageJP, LanguageKO, LanguageZHSI, LanguageFR;
        public string TitleGeneral, TitleVideo, TitleGraphics, TitleControls;
        public string LabelVoiceLanguage, LabelSubtitleLanguage, LabelShowSubtitle, LabelScreenResolution, LabelAmbientOcclusion,
            LabelMotionblur, LabelShadows, LabelChromaticAberration, LabelDepthoffield, LabelNoiseAndGrain, LabelTextureResolution,
            LabelShadowResolution, LabelAntialiasing, LabelReflections, LabelSubtitleSize, LabelInvertCameraX, LabelInvertCameraY,
            LabelVSync, LabelVolumetricLight, LabelHDR, LabelBloom, LabelFullscreen;
        public string LabelDialogueVolume, LabelMusicVolume, LabelBrightness, LabelVerticalCameraSens, LabelHorizontalCameraSens,
            LabelSFXVolume;
    }

    [Serializable]
    public class Game_Instructions
    {
        public string CantUseItRightNow;
    }

    /// <summary>In the order of Colina_Object.Id.</summary>
    [Serializable]
    public class Object_Names
    {
        /// <summary>
        /// Colina_Message indexes this array by the Id's numeric value, not by an entry's Id field.
        /// An entry out of place shows the wrong object's description.
        /// </summary>
        public Colina_Text[] Objects;
    }

    /// <summary>A page's Id is its number as text.</summary>
    [Serializable]
    public class IPages
    {
        /// <summary>
        /// Page entries are kept as a list with text Ids rather than indexed by number.
        /// </summary>
        public List<Colina_Text> Pages;
    }

    [Serializable]
    public class Colina_Text
    {
        /// <summary>
        /// Shared by object names and pages. For objects, Text is the description that
        /// Colina_Message shows when no text is given.
        /// </summary>
        public string Id, Title, Text;
    }
}
