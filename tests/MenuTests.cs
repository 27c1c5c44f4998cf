/*
 * Exercises the menu and settings screens through host commands: pausing and resuming, panels, new
 * game and exit, the rating prompt and its timing, graphics options, music volume and the drifting
 * sky. Graphics tests apply choices, call ScrambleQuality to overwrite QualitySettings, then Load
 * again, so only what the scene reads back from PlayerPrefs can restore them. GameOverPrompts
 * resets both game-over panels before each check, so its result depends only on the prompt rules.
 * Now gives the Unix seconds that the rating timestamps are compared with.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void MenuPausesResumesOpensPanelsStartsANewGameAndExits()
    {
        // Marking rules as done keeps the tutorial from starting.
        PlayerPrefs.SetInt("rules", 1);
        Load();
        // While paused, timeScale is 0 and a drag places nothing.
        Run("click menu3D stopgame reycastCamera3D");
        Drag(0, 2, 2);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, Map.Map[2, 2].Rang);
        Run("click menu3D staatgame reycastCamera3D");
        Drag(0, 2, 2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Map.Map[2, 2].Rang);
        // A placed piece creates this key, which the new game below deletes.
        Assert.True(PlayerPrefs.HasKey("ThisGameCountBouns"));
        Run("click menu3D openMenu menu");
        Assert.True(Engine.Find("menu").activeSelf);
        Run("click menu3D closeMenu menu", "click menu3D TrainingFinish");
        Assert.False(Engine.Find("menu").activeSelf);
        Assert.True(Engine.Find("TrainingFinishBottom").activeSelf);

        // Starting level 2 anew deletes both save files and the per-game score key, and starts an
        // empty board outside the tutorial.
        Run("click menu3D loadScen 2");
        Assert.False(File.Exists(Path.Combine(dataPath, "Save.xml")));
        Assert.False(File.Exists(Path.Combine(dataPath, "cubeSave.xml")));
        Assert.False(PlayerPrefs.HasKey("ThisGameCountBouns"));
        Assert.False(Map.RulesScens);
        Assert.Equal(0, Map.countNodeRangNotNull());
        // The exit click makes Host.Run return false.
        Assert.False(Host.Run("click menu3D ExitGame"));
    }

    [Fact]
    public void RatingPromptOnThirdGameOverColoursStarsAndSendsAFiveToTheStore()
    {
        Load();
        // GameOver is hidden before each open; the third game over shows the rating prompt in its
        // place.
        foreach (bool prompt in new[] { false, false, true })
        {
            Map.GameOver.SetActive(false);
            Run("click menu3D openMenuGameover");
            Assert.Equal(prompt, Map.feedback.activeSelf);
            Assert.Equal(!prompt, Map.GameOver.activeSelf);
        }
        RateUs rate = Host.Find<RateUs>();
        Run("click RateUs editEvaluation 3");
        // Choosing 3 colours the first three stars in this gold and leaves the last two white.
        Color gold = new Color32(255, 198, 39, 255);
        Assert.Equal(new[] { gold, gold, gold, Color.white, Color.white }, Array.ConvertAll(rate.Star, s => s.color));
        Assert.True(rate.ButtonRatelt.activeSelf);

        // Rating 5 and confirming prints the store link, returns to GameOver, saves the stars and
        // stamps the time within the last five seconds.
        string text = Printed(() => Run("click RateUs editEvaluation 5", "click RateUs Ratelt"));
        Assert.Contains("open url: market://details?id=com.TorlaRio.MergeAnimals", text);
        Assert.True(Map.GameOver.activeSelf);
        Assert.False(Map.feedback.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("countStar"));
        Assert.InRange(PlayerPrefs.GetInt("RateltUnixTime"), Now() - 5, Now());
    }

    [Fact]
    public void RatingPromptWaitsFourteenDaysNeverFollowsAFiveAndNeedsTheCrystalVideo()
    {
        // Three games are already counted, so the first game over prompts.
        PlayerPrefs.SetInt("countGame", 3);
        Load();
        Assert.True(GameOverPrompts());
        Run("click RateUs MaybeLater");
        Assert.True(Map.GameOver.activeSelf);
        // The default of -1 shows that the 0 was written by MaybeLater.
        Assert.Equal(0, PlayerPrefs.GetInt("countStar", -1));
        Assert.InRange(PlayerPrefs.GetInt("RateltUnixTime"), Now() - 5, Now());
        Assert.False(GameOverPrompts());
        // 1209600 s is fourteen days; a minute short of it still blocks the prompt, while exactly
        // fourteen days allows it.
        PlayerPrefs.SetInt("RateltUnixTime", Now() - 1209600 + 60);
        Assert.False(GameOverPrompts());
        PlayerPrefs.SetInt("RateltUnixTime", Now() - 1209600);
        Assert.True(GameOverPrompts());
        // A stored 5 blocks the prompt; with 4 it is still withheld once the crystal video has
        // been watched.
        PlayerPrefs.SetInt("countStar", 5);
        Assert.False(GameOverPrompts());
        PlayerPrefs.SetInt("countStar", 4);
        Run("click menu3D UserOptToWatchAdCristal");
        Assert.False(GameOverPrompts());
        // Game overs at this count leave countGame unchanged.
        Assert.Equal(3, PlayerPrefs.GetInt("countGame"));
    }

    [Fact]
    public void GraphicsChoicesAreSavedAppliedAndRestoredOnNextStart()
    {
        Load();
        // Indexes map as: shadows 1 to HardOnly, resolution 0 to VeryHigh, detail 2 to texture
        // limit 2, anisotropic 4 to Disable, anti-aliasing 1 to 4 samples, vSync off to count 0.
        Run("click optionsGraphics QualityShadows 1", "click optionsGraphics ResolutionShadows 0", "click optionsGraphics Detailing 2",
            "click optionsGraphics Anisotropicfiltering 4", "click optionsGraphics antiAliasing 1", "click optionsGraphics vSinc false");
        // Pass 0 checks the choices take effect at once; pass 1 scrambles the settings and reloads
        // to check they come back from PlayerPrefs.
        for (int start = 0; start < 2; start++)
        {
            if (start == 1)
            {
                ScrambleQuality();
                Load();
            }
            Assert.Equal((ShadowQuality.HardOnly, ShadowResolution.VeryHigh, 2, AnisotropicFiltering.Disable, 4, 0),
                (QualitySettings.shadows, QualitySettings.shadowResolution, QualitySettings.masterTextureLimit,
                QualitySettings.anisotropicFiltering, QualitySettings.antiAliasing, QualitySettings.vSyncCount));
        }
        // The shadow choice is stored as the enum name.
        Assert.Equal("HardOnly", PlayerPrefs.GetString("shadowQuality"));
    }

    [Fact]
    public void EveryOptionIndexIsReadBackByLoadGraphic()
    {
        ShadowQuality[] shadows = { ShadowQuality.All, ShadowQuality.HardOnly, ShadowQuality.Disable };
        ShadowResolution[] resolutions = { ShadowResolution.VeryHigh, ShadowResolution.High, ShadowResolution.Medium, ShadowResolution.Low };
        int[] aniso = { 16, 8, 4, 2, 0 }, aliasing = { 8, 4, 2, 0 };
        for (int i = 0; i < 5; i++)
        {
            // Indexes past a list's end are clamped: for i = 4, s = 2 and r = 3, giving Disable,
            // Low, texture limit 3, no anti-aliasing, anisotropic 0 and vSync count 1.
            int s = Math.Min(i, 2), r = Math.Min(i, 3);
            Load();
            Run($"click optionsGraphics QualityShadows {s}", $"click optionsGraphics ResolutionShadows {r}", $"click optionsGraphics Detailing {r}",
                $"click optionsGraphics Anisotropicfiltering {i}", $"click optionsGraphics antiAliasing {r}", $"click optionsGraphics vSinc {i % 2 == 0}");
            ScrambleQuality();
            Load();
            loadGraphic load = Host.Find<loadGraphic>();
            Assert.Equal(new[] { s, r, r, i, r }, new[] { load.QualityShadows.value, load.ResolutionShadows.value, load.Detailing.value, load.Anisotropicfiltering.value, load.Smoothing.value });
            Assert.Equal(i % 2 == 0, load.vSync.isOn);
            Assert.Equal((shadows[s], resolutions[r], r, aliasing[r], 1 - i % 2),
                (QualitySettings.shadows, QualitySettings.shadowResolution, QualitySettings.masterTextureLimit, QualitySettings.antiAliasing, QualitySettings.vSyncCount));
            // A nonzero anisotropic level forces filtering on with that level as the global
            // minimum; 0 disables it.
            Assert.Equal((aniso[i] > 0 ? AnisotropicFiltering.ForceEnable : AnisotropicFiltering.Disable, aniso[i]), (QualitySettings.anisotropicFiltering, Texture.anisoLevelMin));
        }
    }

    [Fact]
    public void FirstStartPicksShadowsFromMemoryAndProcessorAndDefaultsTheRest()
    {
        ScrambleQuality();
        Load();
        int memory = SystemInfo.systemMemorySize, power = SystemInfo.processorCount * SystemInfo.processorFrequency;
        // Power is core count times frequency; memory and power together choose All, HardOnly or
        // Disable.
        ShadowQuality expected = memory > 3000 && power > 10400 ? ShadowQuality.All
            : memory > 2000 && power > 7400 ? ShadowQuality.HardOnly : ShadowQuality.Disable;
        Assert.Equal(expected, QualitySettings.shadows);
        // All keeps the resolution it found; the weaker choices lower it.
        Assert.Equal(expected == ShadowQuality.All ? (ShadowResolution)9 : ShadowResolution.Low, QualitySettings.shadowResolution);
        // The dropdown lists All, HardOnly, Disable, so its index is 2 minus the enum value.
        Assert.Equal(2 - (int)expected, Host.Find<loadGraphic>().QualityShadows.value);
        // The first-start choice is applied but not saved.
        Assert.False(PlayerPrefs.HasKey("shadowQuality"));
        Assert.Equal((AnisotropicFiltering.ForceEnable, 16, 8), (QualitySettings.anisotropicFiltering, Texture.anisoLevelMin, QualitySettings.antiAliasing));
    }

    [Fact]
    public void MusicVolumeIsSavedAppliedToEffectsAndPlayedAtNextStart()
    {
        Load();
        Run("click volMusic valMucic 0.3");
        volMusic vol = Host.Find<volMusic>();
        // The music slider sets the loop and both effect sources alike.
        Assert.Equal(new[] { 0.3f, 0.3f, 0.3f }, new[] { vol.loopBgSound.volume, vol.efectsound.volume, vol.efectsound1.volume });
        Run("click menu3D soundVal 0.5");
        // soundVal sets the menu's loop source and saves soundVale.
        Assert.Equal(0.5f, Host.Find<menu3D>().bdLoop.volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("soundVale"));

        // On the next load the music volume comes back from the saved value and also reaches the
        // board's two block sounds, while a clip from randomSound's loop list plays.
        Load();
        vol = Host.Find<volMusic>();
        Assert.Equal(0.3f, vol.loopBgSound.volume);
        Assert.True(vol.loopBgSound.isPlaying);
        Assert.Contains(vol.loopBgSound.clip, Host.Find<randomSound>().loopList);
        Assert.Equal(0.3f, vol.GetComponent<Slider>().value);
        Assert.Equal(new[] { 0.3f, 0.3f }, new[] { Map.audioBloak.volume, Map.audioBloak2.volume });
    }

    [Fact]
    public void SkyDriftsToNewVividColoursEveryTwentySecondsWithoutAJump()
    {
        Load();
        skyboxColor sky = Host.Find<skyboxColor>();
        Run("wait 19.95");
        // Sampled just before the 20 s switch.
        Color top = RenderSettings.skybox.GetColor("_Color1"), endA = sky.colorEndA, endB = sky.colorEndB;
        Run("wait 0.1");
        // At the switch the old end colours become the new start colours and a new end is picked.
        Assert.Equal((endA, endB), (sky.colorStartA, sky.colorStartB));
        Assert.NotEqual(endA, sky.colorEndA);
        Color now = RenderSettings.skybox.GetColor("_Color1");
        // The summed channel change across the switch stays under 0.05, so the sky does not jump.
        Assert.True(Math.Abs(now.r - top.r) + Math.Abs(now.g - top.g) + Math.Abs(now.b - top.b) < 0.05f);
        Run("wait 5");
        // The blend factor is Time.time times 0.05 wrapped to [0, 1), one full sweep every 20 s.
        Assert.Equal(Color.Lerp(sky.colorStartB, sky.colorEndB, Mathf.Repeat(Time.time * 0.05f, 1f)), RenderSettings.skybox.GetColor("_Color2"));
        foreach (Color c in new[] { sky.colorEndA, sky.colorEndB })
            Assert.True(Math.Max(c.r, Math.Max(c.g, c.b)) >= 0.5f && Math.Min(c.r, Math.Min(c.g, c.b)) == 0f);
    }

    /// <summary>
    /// Hides both panels, opens game over, checks that exactly one appears and reports whether it
    /// was the rating prompt.
    /// </summary>
    bool GameOverPrompts()
    {
        Map.feedback.SetActive(false);
        Map.GameOver.SetActive(false);
        Run("click menu3D openMenuGameover");
        Assert.NotEqual(Map.feedback.activeSelf, Map.GameOver.activeSelf);
        return Map.feedback.activeSelf;
    }

    static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    static void ScrambleQuality()
    {
        // Puts values the options never produce into every setting, so each check after Load shows
        // the scene wrote that setting.
        QualitySettings.shadows = (ShadowQuality)9;
        QualitySettings.shadowResolution = (ShadowResolution)9;
        QualitySettings.masterTextureLimit = QualitySettings.antiAliasing = QualitySettings.vSyncCount = 9;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
        Texture.SetGlobalAnisotropicFilteringLimits(0, 0);
    }
}
