/*
 * Button handlers for a test scene that call AddonsController for ads, purchases, sign-in,
 * achievements and leaderboards. Purchases use product indexes 0 and 1, and the leaderboard button
 * passes its own ID. Test_Achievements talks to the game services directly with a fixed
 * achievement ID.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins.DemoApp;

public class AddonsTestScene : MonoBehaviour {

    // Intersitial

    public void Button_ShowIntersitial() {
        // Shows an interstitial only when the 70-second interval in AddonsController has passed.
        AddonsController.showIntersitial();
    }

    public void Button_InitIntersitial()
    {
        // Replaces the current interstitial with a newly loading one, which also lets a new load
        // be tried after a failed one.
        AddonsController.InitIntersitial();
    }


    public void Button_Purchase_Item_1() {
        // Index 0 is the first product in the configured billing settings.
        AddonsController.PurchaseItem(0);
    }

    public void Button_Purchase_Item_2()
    {
        AddonsController.PurchaseItem(1);
    }


    public void Button_Init_GameCenter() { Debug.Log("init gamecenter"); AddonsController.InitGameCenter(); }

    public void Button_ShowAchievements() { AddonsController.ShowAchievements(); }

    /// <summary>
    /// Passes a fixed test ID instead of the default leaderboard ID.
    /// </summary>
    public void Button_ShowScoreboard() { AddonsController.ShowLeaderboards("YOUR_TEST_LEADERBOARD_ID"); }




    /// <summary>
    /// This calls ReportProgress directly with 100, bypassing AddonsController.UnlockAchievement.
    /// </summary>
    public void Test_Achievements()
    {
        Debug.Log("Test_Achievements");
        // Unlike AddonsController, this uses ReportProgress, and its failure log omits the error
        // text.
        Debug.Log("ReportProgress");
        // Try reporting progress now
        NPBinding.GameServices.ReportProgress("YOUR_TEST_ACHIEVEMENT_ID", 100,
            (bool _status, string _error) => {
                // Operation was successful
                if (_status)
                {
                    Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", "YOUR_TEST_ACHIEVEMENT_ID"));
                }
                // Operation failed
                else
                {
                    Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", "YOUR_TEST_ACHIEVEMENT_ID"));
                }

            });

        

    }
}
