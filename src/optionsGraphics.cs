/*
 * Handlers for the graphics options controls. Each takes a dropdown index or toggle state, saves
 * it under the PlayerPrefs key loadGraphic reads at startup, and applies the matching
 * QualitySettings value at once. Shadow quality and shadow resolution are saved as enum names.
 * Texture limit, anisotropy and antialiasing are saved as indices, and vsync as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionsGraphics : MonoBehaviour {



    void Awake()
    {
        

    }


    public void QualityShadows(int shadowStatus)
    {
        // An index outside 0 to 2 saves nothing, so the apply step below reads whatever shadow
        // setting was saved before.
        if (shadowStatus == 0)
        {
            PlayerPrefs.SetString("shadowQuality", "All");
        }
        else if (shadowStatus == 1)
        {
            PlayerPrefs.SetString("shadowQuality", "HardOnly");
        }
        else if (shadowStatus == 2)
        {
            PlayerPrefs.SetString("shadowQuality", "Disable");
        }
        QualitySettings.shadows = (UnityEngine.ShadowQuality)System.Enum.Parse(typeof(UnityEngine.ShadowQuality), PlayerPrefs.GetString("shadowQuality"));
    }

    public void ResolutionShadows(int shadowStatus)
    {
        if (shadowStatus == 0)
        {
            PlayerPrefs.SetString("shadowRes", "VeryHigh");
        }
        else if (shadowStatus == 1)
        {
            PlayerPrefs.SetString("shadowRes", "High");
        }
        else if (shadowStatus == 2)
        {
            PlayerPrefs.SetString("shadowRes", "Medium");
        }
        else if (shadowStatus == 3)
        {
            PlayerPrefs.SetString("shadowRes", "Low");
        }
        
        // Reading back with the current resolution as the fallback means that an out-of-range
        // index, with no earlier save, simply reapplies the current setting.
        QualitySettings.shadowResolution = (UnityEngine.ShadowResolution)System.Enum.Parse(typeof(UnityEngine.ShadowResolution), PlayerPrefs.GetString("shadowRes", QualitySettings.shadowResolution.ToString()));
    }

    public void Detailing(int DetailingStatus)
    {
        // The saved value equals the index: 0 keeps full-size textures and each step up to 3
        // halves them again; other values save nothing.
        if (DetailingStatus == 0)
        {
            PlayerPrefs.SetInt("texRes",0);
        }
        else if (DetailingStatus == 1)
        {
            PlayerPrefs.SetInt("texRes", 1);
        }
        else if (DetailingStatus == 2)
        {
            PlayerPrefs.SetInt("texRes", 2);
        }
        else if (DetailingStatus == 3)
        {
            PlayerPrefs.SetInt("texRes", 3);
        }
        QualitySettings.masterTextureLimit = PlayerPrefs.GetInt("texRes", QualitySettings.masterTextureLimit);
    }

    public void Anisotropicfiltering(int AnisotropicfilteringStatus)
    {
        // Uses the same index table as loadGraphic's AnisoFiltering. The level is applied before
        // it is saved, so an index outside 0 to 4 fails before anything is stored.
        int[] _anisoValues = new int[5] { 16, 8, 4, 2, 0 };

        if (_anisoValues[AnisotropicfilteringStatus] > 0)
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            Texture.SetGlobalAnisotropicFilteringLimits(_anisoValues[AnisotropicfilteringStatus], 16);
        }
        else
        {
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }
        PlayerPrefs.SetInt("aniso", AnisotropicfilteringStatus);
    }

    public void antiAliasing(int antiAliasingStatus)
    {
        // Saved first and then read back to index 8, 4, 2 or 0 samples; only 0 to 3 index the
        // array.
        PlayerPrefs.SetInt("aliasing", antiAliasingStatus);

        int[] _AntiAliasing = new int[4] { 8, 4, 2, 0 };
        QualitySettings.antiAliasing = _AntiAliasing[PlayerPrefs.GetInt("aliasing", 0)];
    }

    /// <summary>
    /// Off is saved as 0; loadGraphic shows the toggle as on only for 1.
    /// </summary>
    public void vSinc(bool vSyncStatus)
    {
        if (vSyncStatus)
        {
            PlayerPrefs.SetInt("vSync", 1);
        }
        else
        {
            PlayerPrefs.SetInt("vSync", 0);
        }
        // Reads back the value just saved, so the count becomes 1 or 0.
        QualitySettings.vSyncCount = PlayerPrefs.GetInt("vSync", QualitySettings.vSyncCount);
    }

    void Start()
    {

    }

    void Update ()
    {

	}
}
