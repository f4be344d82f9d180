/*
 * Drives the Main scene the same way: Play.Menu starts a new run and loads it, and clicks on the
 * Main object press menu buttons. Results are read back from the objects that are shown, the
 * PlayerPrefs lock and volume keys, the loaded level name, and the console text in Play.Log. Store
 * and game service calls go through NPBinding.Billing and NPBinding.GameServices, which NewRun
 * replaces with fresh instances. A test therefore sets Billing.Pays before the action that should
 * succeed.
 */
using System.Globalization;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>The main menu: level list, settings, tutorial, level loads and purchases.</summary>
public class MenuTests
{
    [Fact]
    public void OpeningTheMenuPlaysMusicAndTakesTheSystemLanguageOnTheFirstRunOnly()
    {
        // The culture is set to German for this test and restored in finally, because every test
        // shares one static world and runs one at a time.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.Menu();
            Assert.True(Play.Get<AudioSource>("MainThemeMusic").isPlaying);
            Assert.Equal("Deutsch", Localization.language);
            Assert.True(Play.Shown("MainScreen"));

            // A language chosen before the scene reloads must survive the reload, so the system
            // language is taken on the first run only. A music volume of 0 keeps the theme from
            // playing.
            Localization.language = "Français";
            STATICS._MUSICVOLUME = 0;
            Play.Run("load Main");
            Assert.Equal("Français", Localization.language);
            Assert.False(Play.Get<AudioSource>("MainThemeMusic").isPlaying);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TheLevelListFollowsTheSavedScores()
    {
        Play.Menu();
        // The score is saved after the menu loads, so the list must read the saved scores when it
        // opens and not when the scene starts.
        PlayerPrefs.SetInt("Level1_TOTALSCORE", 1200);
        Play.Run("click Main StartGame", "wait 0.4");

        Assert.True(Play.Shown("LevelScreen"));
        Assert.False(Play.Shown("MainScreen"));
        Assert.False(Play.Shown("Level1_Lock"));
        Assert.False(Play.Shown("Level2_Lock"));
        Assert.Equal("1200", Play.Text("Level1_Score"));
        Assert.Equal("0", Play.Text("Level2_Score"));
        Assert.True(Play.Get<BoxCollider>("Level2_Start_Button").enabled);
        Assert.True(Play.Shown("Level3_Lock"));
        Assert.False(Play.Get<BoxCollider>("Level3_Start_Button").enabled);
        Assert.Equal(0.5f, Play.Get<TweenAlpha>("AlphaBlue").value);
    }

    /// <summary>
    /// Level 2 opens at a Level 1 total of 1000, so 999 stays locked. Level 3 opens at a Level 2
    /// total of 1200, so 1199 stays locked.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, false)]
    [InlineData(999, 0, false, false)]
    [InlineData(1000, 0, true, false)]
    [InlineData(1800, 1199, true, false)]
    [InlineData(1800, 1200, true, true)]
    public void LevelsOpenAtTheirScoreThresholds(int level1, int level2, bool level2Open, bool level3Open)
    {
        Play.Menu();
        PlayerPrefs.SetInt("Level1_TOTALSCORE", level1);
        PlayerPrefs.SetInt("Level2_TOTALSCORE", level2);
        Play.Run("click Main StartGame");

        Assert.False(Play.Shown("Level1_Lock"));
        Assert.Equal(level2Open, !Play.Shown("Level2_Lock"));
        Assert.Equal(level3Open, !Play.Shown("Level3_Lock"));
        // Opening level 3 stores 0 under LEVEL_3_LOCK. The default of 1 passed to GetInt stands
        // for locked when no key is saved.
        Assert.Equal(level3Open ? 0 : 1, PlayerPrefs.GetInt("LEVEL_3_LOCK", 1));
    }

    [Fact]
    public void ReturnToMainLeavesTheLevelList()
    {
        Play.Menu();
        Play.Run("click Main StartGame", "click Main ReturnToMain", "wait 0.4");

        Assert.True(Play.Shown("MainScreen"));
        Assert.False(Play.Shown("LevelScreen"));
        Assert.Equal(0f, Play.Get<TweenAlpha>("AlphaBlue").value);
    }

    [Fact]
    public void SettingsShowTheSavedStateAndTurnMusicOn()
    {
        Play.Menu();
        // With the music volume set to 0 before Settings opens, the music check is hidden while
        // the sound effects check is shown.
        STATICS._MUSICVOLUME = 0;
        Play.Run("click Main Settings");
        Assert.True(Play.Shown("SettingsScreen"));
        Assert.False(Play.Shown("MusicCheck"));
        Assert.True(Play.Shown("SfxCheck"));

        Play.Run("click Main MusicVolumeClick");
        Assert.True(Play.Shown("MusicCheck"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MUSICVOLUME", 0));
        Assert.True(Play.Get<AudioSource>("MainThemeMusic").isPlaying);
    }

    [Fact]
    public void MusicAndSfxToggleBothWays()
    {
        Play.Menu();
        // Both volumes start on, so a single click turns each off: it saves 0 and hides its check.
        Play.Run("click Main Settings", "click Main MusicVolumeClick", "click Main SfxVolumeClick");
        Assert.Equal(0f, PlayerPrefs.GetFloat("MUSICVOLUME", 1));
        Assert.False(Play.Get<AudioSource>("MainThemeMusic").isPlaying);
        Assert.False(Play.Shown("MusicCheck"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("SFXVOLUME", 1));
        Assert.False(Play.Shown("SfxCheck"));

        Play.Run("click Main SfxVolumeClick");
        Assert.Equal(1f, PlayerPrefs.GetFloat("SFXVOLUME", 0));
        Assert.True(Play.Shown("SfxCheck"));
    }

    [Fact]
    public void TheFirstPressOfLevel1OpensTheTutorial()
    {
        Play.Menu();
        // The first press saves TUTORIAL as 1 and opens page 0 in the menu instead of loading the
        // level. The Back button appears only from page 1 on.
        Play.Run("click Main Level1");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL", 0));
        Assert.True(Play.Shown("Page0"));
        Assert.False(Play.Shown("Back"));

        Play.Run("click Main TutorialNext");
        Assert.True(Play.Shown("Page1"));
        Assert.False(Play.Shown("Page0"));
        Assert.True(Play.Shown("Back"));
    }

    [Fact]
    public void TheTutorialStopsAtItsFirstAndLastPage()
    {
        Play.Menu();
        Play.Run("click Main Level1", "click Main TutorialBack");
        Assert.True(Play.Shown("Page0"));

        // Seven presses of Next from page 0 stop at page 5, the last one, and Back then goes to
        // page 4.
        for (int i = 0; i < 7; i++)
        {
            Play.Run("click Main TutorialNext");
        }
        Assert.True(Play.Shown("Page5"));
        Play.Run("click Main TutorialBack");
        Assert.True(Play.Shown("Page4"));
    }

    [Fact]
    public void OpenLevelsLoadAndLockedOnesDoNot()
    {
        Play.Menu();
        // Levels 4 and 5 are locked in a new run, so clicking them leaves Main loaded. Clearing
        // LEVEL_5_LOCK lets Level5 load.
        Play.Run("click Main Level4", "click Main Level5");
        Assert.Equal("Main", Application.loadedLevelName);

        PlayerPrefs.SetInt("LEVEL_5_LOCK", 0);
        Play.Run("click Main Level5");
        Assert.Equal("Level5", Application.loadedLevelName);

        // With TUTORIAL already saved as 1, the Level1 button loads the level directly instead of
        // opening the tutorial.
        PlayerPrefs.SetInt("TUTORIAL", 1);
        PlayerPrefs.SetInt("LEVEL_2_LOCK", 0);
        Play.Run("load Main", "click Main Level2");
        Assert.Equal("Level2", Application.loadedLevelName);
        Play.Run("load Main", "click Main Level1");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void ALockedThemeOpensOnlyWhenTheStorePays()
    {
        Play.Menu();
        // With the store not paying, the purchase logs FAILED and LEVEL_2_LOCK stays 1.
        Play.Run("click Main StartGame", "click Main Level2");
        Assert.Contains("speedy_chicken_horror_theme FAILED", Play.Log.ToString());
        Assert.True(Play.Shown("Level2_Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_2_LOCK", 1));

        // Once the store pays, the Level3 click unlocks level 3, enables its start button, logs
        // the achievement and stays on Main.
        NPBinding.Billing.Pays = true;
        Play.Run("click Main Level3");
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_3_LOCK", 1));
        Assert.False(Play.Shown("Level3_Lock"));
        Assert.True(Play.Get<BoxCollider>("Level3_Start_Button").enabled);
        Assert.Contains("GID= achievement_winter_theme_unlocked finished successfully", Play.Log.ToString());
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void AThemeAlreadyBoughtIsNotBoughtAgain()
    {
        Play.Menu();
        NPBinding.Billing.Pays = true;
        Play.Run("click Main StartGame");
        // The second purchase of item 0 must not reach the store again, so "horror_theme
        // PURCHASED" is logged only once.
        AddonsController.PurchaseItem(0);
        AddonsController.PurchaseItem(0);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Play.Log.ToString(), "horror_theme PURCHASED"));
    }

    [Fact]
    public void BoughtThemesAreRestoredASecondAfterStart()
    {
        // The product is bought before Main is loaded. Right after the load the level is still
        // locked, and 1.2 seconds later the restore unlocks level 2 only.
        Play.NewRun();
        NPBinding.Billing.Pays = true;
        NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[0]);
        Play.Run("load Main");
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_2_LOCK", 1));

        Play.Run("wait 1.2");
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_2_LOCK", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_3_LOCK", 1));
    }

    [Fact]
    public void AchievementsAndLeaderboardsSignInOnceThenShow()
    {
        Play.Menu();
        // Two buttons that need sign-in are pressed in a row, but only one sign-in is logged, and
        // both views are written to the log.
        Play.Run("click Main ShowAchivements", "click Main ShowLeaderboards");

        Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
        string log = Play.Log.ToString();
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "Sign-In Successfully"));
        Assert.Contains("Achievements: none", log);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: no scores", log);
    }

    [Fact]
    public void ExitGameEndsTheProgram()
    {
        Play.Menu();
        Play.Run("click Main ExitGame");
        // World.QuitRequested records the quit request.
        Assert.True(World.QuitRequested);
    }
}
