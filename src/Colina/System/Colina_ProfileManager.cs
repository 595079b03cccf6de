/*
 * Loads the player profile and the options config from JSON files under
 * Application.persistentDataPath, falling back to new defaults when a file is missing; only the
 * config is ever saved. The inventory is a list with one entry per item, and checking, counting
 * and using an object all work on that list. Doors, chargers, frames and healing spend items
 * through UseObject. Colina_SystemManager reads CurrentProfileCfg in its Start, which runs after
 * this Awake when both are in the loaded scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Colina.Interaction;
using UnityEngine;

namespace Colina.System
{
    /// <summary>Loads the profile and the options config; saves the config.</summary>
    public class Colina_ProfileManager : MonoBehaviour
    {
        public static Colina_ProfileManager Instance;

        public Colina_Profile CurrentProfile;
        public Colina_ProfileConfig CurrentProfileCfg;

        void Awake()
        {
            Instance = this;
            CurrentProfile = load<Colina_Profile>("profile.json") ?? new Colina_Profile();
            // These guards ensure the list lookups below never meet a null list, whatever the
            // loaded file held.
            CurrentProfile.CollectedPages ??= new();
            CurrentProfile.CollectedObjects ??= new();
            CurrentProfile.InventoryObjects ??= new();
            CurrentProfileCfg = load<Colina_ProfileConfig>("config.json") ?? new Colina_ProfileConfig();
        }

        static T load<T>(string file) where T : class
        {
            string path = Path.Combine(Application.persistentDataPath, file);
            // A missing file gives null so that Awake can fall back to a new object. A file that
            // exists is handed to JsonUtility as it is.
            return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
        }

        public bool CollectedObject(Colina_Object.Id id) => CurrentProfile.CollectedObjects.Contains(id);

        public bool IsObjectAtInventory(Colina_Object.Id id) => CurrentProfile.InventoryObjects.Contains(id);

        /// <summary>
        /// Counts duplicates: with InventoryObjects [Battery, KitchenKey, Battery], Battery gives
        /// 2.
        /// </summary>
        public int GetObjectCount(Colina_Object.Id id) => CurrentProfile.InventoryObjects.FindAll(o => o == id).Count;

        /// <summary>Removes one entry; false, changing nothing, when there is none.</summary>
        public bool UseObject(Colina_Object.Id id) => CurrentProfile.InventoryObjects.Remove(id);

        public void SaveConfig()
        {
            // Creating the folder first lets the write succeed on a fresh install. This call does
            // nothing if the folder already exists.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.json"), JsonUtility.ToJson(CurrentProfileCfg, true));
        }
    }

    /// <summary>Pages and objects collected, the inventory (one entry per item), health.</summary>
    [Serializable]
    public class Colina_Profile
    {
        public List<int> CollectedPages = new();
        public List<Colina_Object.Id> CollectedObjects = new(), InventoryObjects = new();
        public int Health = 100;
    }

    /// <summary>The options that the options menu reads and writes.</summary>
    [Serializable]
    public class Colina_ProfileConfig
    {
        /// <summary>
        /// TextureQuality, Antialiasing and ShadowsResolution start at 0. Colina_SystemManager
        /// reads that as full-size textures, no antialiasing and the highest shadow resolution.
        /// </summary>
        public int ResolutionWidth = 1920, ResolutionHeight = 1080, ResolutionRefreshRate = 60, SubtitleSize = 1,
            TextureQuality, Antialiasing, ShadowsResolution;
        public Colina_SystemManager.Language SubtitleLanguage = Colina_SystemManager.Language.EN,
            VoiceLanguage = Colina_SystemManager.Language.EN;
        public bool ShowSubtitle = true, FullScreen = true, Reflections = true, AmbientOcclusion = true, MotionBlur = true,
            Shadows = true, Bloom = true, ChromaticAberration = true, DepthOfField = true, NoiseAndGrain = true, VSync = true,
            VolumetricLight = true, HDR = true, InvertCameraX, InvertCameraY;
        public float Brightness = 3f, DialogueVolume = 80f, MusicVolume = 80f, SFXVolume = 80f, CameraXSensitivity = 1f,
            CameraYSensitivity = 1f;
    }
}
