/*
 * Sends the config's dialogue, music and sound-effect volumes to Wwise as the dx_volume, mx_volume
 * and sx_volume RTPC values, passed through unscaled.
 */
using Colina.System;

namespace Colina.Audio
{
    /// <summary>Pushes the config's volumes to Wwise.</summary>
    public static class Colina_AudioManager
    {
        public static void SetVolumes(Colina_ProfileConfig cfg)
        {
            AkSoundEngine.SetRTPCValue("dx_volume", cfg.DialogueVolume);
            AkSoundEngine.SetRTPCValue("mx_volume", cfg.MusicVolume);
            AkSoundEngine.SetRTPCValue("sx_volume", cfg.SFXVolume);
        }
    }
}
