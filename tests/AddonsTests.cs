/*
 * Runs the game's add-on scripts through the Play helper and checks the scene and the text
 * gathered in Play.Log. Each test first sets up a state with a Play call, may change PlayerPrefs
 * or AddonsController's static fields, and then runs commands written as strings through Play.Run
 * or calls World.Frame itself. Most of the checks look for log phrases written by the stubbed
 * store and game services, such as "FAILED", "Leaderboard ..." and "Achievements: none", so the
 * wording of those stubs is part of what these tests check.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Demo;
using Xunit;

/// <summary>The add-ons: set-up, achievements, interstitials, scores and their test scene.</summary>
public class AddonsTests
{
    [Fact]
    public void AddonsAreSetUpOnceAndSurviveSceneLoads()
    {
        Play.Menu();
        Play.Run("load Level1", "load Main");

        // FindObjectsOfType counts only components on active objects, so this checks that exactly
        // one active Addons remains after two loads and that its set-up was logged only once.
        Assert.Single(Object.FindObjectsOfType(typeof(Addons)));
        Assert.Single(Regex.Matches(Play.Log.ToString(), "addons init all"));
    }

    [Fact]
    public void ReachingTheLevel1ThresholdReportsTheHorrorThemeAchievement()
    {
        Play.Running();
        // Starting at 999, one fed chick brings the total to 1000 (999 + 1), which crosses the
        // Level1 threshold and reports the horror achievement.
        PlayerPrefs.SetInt("Level1_TOTALSCORE", 999);
        Play.Chicks();
        Play.Run("enter FeedBox Chick(Clone)");

        Assert.Equal(1000, PlayerPrefs.GetInt("Level1_TOTALSCORE", 0));
        Assert.Contains("GID= achievement_horror_theme_unlocked finished successfully", Play.Log.ToString());
    }

    [Fact]
    public void CheckScoreKnowsEachLevelsThreshold()
    {
        Play.Menu();
        AddonsController.CheckScore("Level1", 999);
        AddonsController.CheckScore("Level2", 2999);
        AddonsController.CheckScore("Level3", 5000);
        // None of these reach a threshold: 999 is one short for Level1, 2999 is one short for
        // Level2, Level3 gets nothing at 5000, and "level1" in lower case gets nothing either, so
        // level names must match exactly, case included.
        AddonsController.CheckScore("level1", 5000);
        Assert.DoesNotContain("GID=", Play.Log.ToString());

        AddonsController.CheckScore("Level2", 3000);
        Assert.Contains("GID= achievement_winter_theme_unlocked finished", Play.Log.ToString());
        // Exactly 3000 is enough for Level2, and only the winter achievement is reported, not the
        // horror one.
        Assert.DoesNotContain("horror", Play.Log.ToString());
    }

    [Fact]
    public void RestartShowsAnInterstitialAtMostOncePerInterval()
    {
        Play.Level();
        // A rate of zero means the first restart always shows the interstitial.
        AddonsController.intersitial_rate = 0f;
        Play.Run("click UIObject RestartGame");
        Assert.Contains("Interstitial YOUR_AD_UNIT_ID shows", Play.Log.ToString());

        AddonsController.intersitial_rate = 70f;
        Play.Run("click UIObject RestartGame");
        Match wait = Regex.Match(Play.Log.ToString(), @"dont displayed due need ([\d.]+)");
        // The second restart comes right after the first, so the logged wait is the 70-second
        // interval less the short time since the first showing, just under 70.
        Assert.InRange(float.Parse(wait.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 69f, 70f);
        // "shows" appears only once in the whole log, so the second restart did not show another
        // interstitial.
        Assert.Single(Regex.Matches(Play.Log.ToString(), "shows"));
    }

    [Fact]
    public void SubmitScoreSendsTheSumToTheLevelsBoard()
    {
        Play.Running();
        Play.Chicks();
        Play.EnemyWave();
        Play.Run("enter FeedBox Chick(Clone)", "enter Chicken Enemy(Clone)", "click UIObject SubmitScore");

        // The board's log line lists its scores, so this checks both that the score of 1 was
        // reported and that the board was then shown.
        Assert.Contains("Leaderboard theme_1_leaderboard: 1", Play.Log.ToString());
        Assert.True(Play.Shown("SubmitScore"));
        Assert.False(Play.Shown("Loader"));
    }

    [Fact]
    public void AScoreOfZeroIsNotSubmitted()
    {
        Play.Running();
        Play.EnemyWave();
        Play.Run("enter Chicken Enemy(Clone)", "click UIObject SubmitScore");

        // With no chick fed the score is zero, so nothing is reported and no board is shown.
        Assert.DoesNotContain("Leaderboard", Play.Log.ToString());
        Assert.True(Play.Shown("SubmitScore"));
    }

    [Fact]
    public void TheTestSceneButtonsReachTheAddons()
    {
        Play.Menu();
        AddonsController.intersitial_rate = 0f;
        Play.Run("load AddonsTestScene", "click AddonsTestScene Button_InitIntersitial", "click AddonsTestScene Button_ShowIntersitial",
                 "click AddonsTestScene Button_Purchase_Item_1", "click AddonsTestScene Button_Purchase_Item_2",
                 "click AddonsTestScene Button_Init_GameCenter", "click AddonsTestScene Button_ShowAchievements",
                 "click AddonsTestScene Button_ShowScoreboard", "click AddonsTestScene Test_Achievements");

        string log = Play.Log.ToString();
        Assert.Contains("Interstitial YOUR_AD_UNIT_ID shows", log);
        // Both purchases fail because Billing.Pays is never set in this test.
        Assert.Contains("speedy_chicken_horror_theme FAILED", log);
        Assert.Contains("speedy_chicken_winter_theme FAILED", log);
        Assert.Contains("Sign-In Successfully", log);
        // ShowAchievements is clicked before Test_Achievements, so no achievement has been
        // reported yet and the list is empty.
        Assert.Contains("Achievements: none", log);
        Assert.Contains("Leaderboard YOUR_TEST_LEADERBOARD_ID", log);
        Assert.Contains("GID= YOUR_TEST_ACHIEVEMENT_ID finished successfully.", log);
    }

    [Fact]
    public void ThePluginDemosAreComponents()
    {
        Play.NewRun();
        var demo = new GameObject("Demo");
        demo.AddComponent<AddressBookDemo>();
        demo.AddComponent<CloudServicesDemo>();
        // One frame sends Awake, OnEnable and Start to the new demos, and an exception thrown in
        // any of them fails the test.
        World.Frame();

        // This passes only if AddressBookDemo or CloudServicesDemo is an NPDisabledFeatureDemo.
        Assert.NotNull(demo.GetComponent<NPDisabledFeatureDemo>());
        Assert.NotNull(demo.GetComponent<CloudServicesDemo>());
    }
}
