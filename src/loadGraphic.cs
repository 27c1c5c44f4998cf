/*
 * Applies saved graphics settings at startup and sets the options dropdowns and toggle to match;
 * any of these controls may be unassigned. Shadows, shadow resolution, texture limit, anisotropic
 * filtering, antialiasing and vsync come from the PlayerPrefs keys that optionsGraphics writes.
 * When a key is missing, the current QualitySettings value or index 0 is used instead. Dropdown
 * indices run from the highest quality at 0 to the lowest at the end, in the same order
 * optionsGraphics expects.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadGraphic : MonoBehaviour {



    public Dropdown QualityShadows;
    public Dropdown ResolutionShadows;
    public Dropdown Detailing;
    public Dropdown Anisotropicfiltering;
    public Dropdown Smoothing;
    public Toggle vSync;




    void Awake()
    {

        // With no saved shadow choice, shadows are chosen from the hardware. Over 3000 MB of
        // memory and a cores-times-MHz product over 10400 (for example, 4 cores at 2800 gives
        // 11200) enables all shadows. Over 2000 MB and 7400 gives hard shadows at low resolution;
        // anything else turns shadows off. Nothing is saved here, so this check runs again at
        // every start until the player picks a setting.
        if (!PlayerPrefs.HasKey("shadowQuality"))
        {
            if (SystemInfo.systemMemorySize > 3000 && (SystemInfo.processorCount * SystemInfo.processorFrequency) > 10400)
            {
                QualitySettings.shadows = ShadowQuality.All;
            }
            else if (SystemInfo.systemMemorySize > 2000 && (SystemInfo.processorCount * SystemInfo.processorFrequency) > 7400)
            {
                QualitySettings.shadows = ShadowQuality.HardOnly;
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
            else
            {
                QualitySettings.shadows = ShadowQuality.Disable;
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
          }

        // With no saved key, the fallback is the current setting's own name, so the parse just
        // reapplies it; a saved string must be an exact enum name for Enum.Parse to succeed.
        QualitySettings.shadows = (UnityEngine.ShadowQuality)System.Enum.Parse(typeof(UnityEngine.ShadowQuality), PlayerPrefs.GetString("shadowQuality", QualitySettings.shadows.ToString()));
        if (QualityShadows != null)
        {
            if (QualitySettings.shadows == ShadowQuality.Disable)
            {
                QualityShadows.value = 2;
            }
            else if( QualitySettings.shadows == ShadowQuality.HardOnly)
            {
                QualityShadows.value = 1;
            }
            else if (QualitySettings.shadows == ShadowQuality.All)
            {
                QualityShadows.value = 0;
            }
        }

        QualitySettings.shadowResolution = (UnityEngine.ShadowResolution)System.Enum.Parse(typeof(UnityEngine.ShadowResolution), PlayerPrefs.GetString("shadowRes", QualitySettings.shadowResolution.ToString()));
        if (ResolutionShadows != null)
        {
            // Low maps to 3 through VeryHigh to 0; any other resolution leaves the dropdown
            // unchanged.
            if (QualitySettings.shadowResolution == ShadowResolution.Low)
            {
                ResolutionShadows.value = 3;
            }
            else if (QualitySettings.shadowResolution == ShadowResolution.Medium)
            {
                ResolutionShadows.value = 2;
            }
            else if (QualitySettings.shadowResolution == ShadowResolution.High)
            {
                ResolutionShadows.value = 1;
            }
            else if (QualitySettings.shadowResolution == ShadowResolution.VeryHigh)
            {
                ResolutionShadows.value = 0;
            }
        }

        QualitySettings.masterTextureLimit = PlayerPrefs.GetInt("texRes", QualitySettings.masterTextureLimit);
        if (Detailing != null)
        {
            // The texture limit and the dropdown index are the same number, 0 for full size up to
            // 3; values outside that range leave the dropdown unchanged.
            if (QualitySettings.masterTextureLimit == 3)
            {
                Detailing.value = 3;
            }
            else if (QualitySettings.masterTextureLimit == 2)
            {
                Detailing.value = 2;
            }
            else if (QualitySettings.masterTextureLimit == 1)
            {
                Detailing.value = 1;
            }
            else if (QualitySettings.masterTextureLimit == 0)
            {
                Detailing.value = 0;
            }
        }

        // A missing key gives index 0, which AnisoFiltering maps to level 16.
        AnisoFiltering(PlayerPrefs.GetInt("aniso", 0));

        // Index into 8, 4, 2 and 0 samples, so a missing key gives 8x antialiasing; stored values
        // must be 0 to 3 to index the array.
        int[] _AntiAliasing = new int[4] { 8, 4, 2, 0 };
        if (Smoothing != null)
        {
            Smoothing.value = PlayerPrefs.GetInt("aliasing", 0);
            QualitySettings.antiAliasing = _AntiAliasing[ Smoothing.value];
        }
        else
            QualitySettings.antiAliasing = _AntiAliasing[PlayerPrefs.GetInt("aliasing", 0)];

        if (vSync != null)
        {
            // Unchecking the toggle saves 0 (no sync), so only 1 shows as on.
            if (PlayerPrefs.GetInt("vSync", QualitySettings.vSyncCount) == 1)
            {
                vSync.isOn = true;
            }
            else
            {
                vSync.isOn = false;
            }
        }
        // vSyncCount is applied whether or not the toggle exists, and a missing key keeps the
        // current count.
        QualitySettings.vSyncCount = PlayerPrefs.GetInt("vSync", QualitySettings.vSyncCount);

    }

    /// <summary>
    /// Index 0 to 4 maps to 16, 8, 4, 2 or 0. A positive level forces anisotropic filtering on,
    /// with that level as the minimum and 16 as the maximum, while index 4 turns it off.
    /// </summary>
    void AnisoFiltering(int value)
    {
        int[] _anisoValues = new int[5] { 16, 8, 4, 2, 0 };
        if (Anisotropicfiltering != null)
        {
            Anisotropicfiltering.value = value;
        }

        if (_anisoValues[value] > 0)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            Texture.SetGlobalAnisotropicFilteringLimits(_anisoValues[value], 16);
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }
    }
}
