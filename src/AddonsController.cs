/*
 * Static hub used by Addons and the test scene for interstitial ads, in-app purchases and game
 * services. InitAll must run before showIntersitial or PurchaseItem, because it creates the
 * interstitial and fills m_products. The game services methods share one pattern: return if the
 * service is unavailable, sign in if needed, then act inside the sign-in callback. SubmitScore
 * connects the parts by reporting to a leaderboard named after the scene, then opening it through
 * ShowLeaderboards.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using GoogleMobileAds.Api;

public static class AddonsController
{
    /// <summary>
    /// Copied from the plugin's billing settings in InitBilling; PurchaseItem indexes it by
    /// position, so its order sets which product each index buys.
    /// </summary>
    public static BillingProduct[] m_products;
    static InterstitialAd interstitial;
    /// <summary>
    /// Starts at 0, so with a rate of 70 no interstitial can show until Time.time passes 70
    /// seconds.
    /// </summary>
    public static float last_display_time;
    /// <summary>
    /// Minimum number of seconds between two interstitial displays.
    /// </summary>
    public static float intersitial_rate = 70f; //  time 
    static bool debug = true;
    static string adUnitId = "YOUR_AD_UNIT_ID";
    public static void InitAll()
    {
        Debug.Log("addons init all");
        // The interstitial is created and starts loading before the billing product request goes
        // out.
        InitIntersitial();
        InitBilling();
    }





    public static void showIntersitial()
    {

        
        // The interstitial field must already be set, so InitAll or InitIntersitial has to run
        // before this method.
        if (last_display_time + intersitial_rate < Time.time)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }

            // The time is recorded and a new ad is loaded even when the current ad was not ready,
            // so a missed show still starts a new 70-second wait.
            last_display_time = Time.time;
            // An interstitial object is shown once, so a new one is loaded for the next display
            // window.
            InitIntersitial();
        }
        else {
            // This gives the seconds still to wait. For example, with a last display at 100 and
            // Time.time at 150: (150 - 170) * -1 = 20.
            float timer = (Time.time - (last_display_time + intersitial_rate)) * -1;
            Debug.Log("addons:Intersitial dont displayed due need " + timer);
        }

       

    }

    public static void InitIntersitial()
    {

        Debug.Log("adUnitId:"+adUnitId);
        // Initialize an InterstitialAd, after releasing the one it replaces.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // LoadAd works asynchronously, so IsLoaded stays false until loading finishes. A
        // showIntersitial call right after this only advances the timer.
        interstitial = new InterstitialAd(adUnitId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }


    public static void InitBilling()
    {
        Debug.Log("InitBilling");
        m_products = NPSettings.Billing.Products;
        Debug.Log("addons:prefab start");

        // The store's answer arrives through Billing.DidFinishRequestForBillingProductsEvent,
        // which Addons handles.
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
    }

    public static void PurchaseItem(int po)
    {
        Debug.Log("purchase it ");
        // An index outside the configured products throws IndexOutOfRangeException; the test scene
        // buttons pass 0 and 1, so two products must be configured.
        BillingProduct _billingProduct = m_products[po];

        Debug.Log(_billingProduct.ProductIdentifier);

         if (NPBinding.Billing.IsProductPurchased(_billingProduct.ProductIdentifier))
        {
            // A product that is already owned returns without a purchase or any callback.
            return;
        }


        // Buy Product
        NPBinding.Billing.BuyProduct(_billingProduct);



    }

   
    public static void CheckScore(string level,int score) {


        // Horror unlock

        if (level.Equals("Level1") && score >= 1000)
        {
            // string.Equals is ordinal and case-sensitive, so only the exact name "Level1"
            // qualifies. For example, 999 on Level1 does nothing, while 1000 reports the horror
            // theme achievement.
            UnlockAchievement("achievement_horror_theme_unlocked");
        }


        // Only Level2 scores of 3000 or more report the winter theme achievement; other scene
        // names never unlock anything.
        if (level.Equals("Level2") && score >= 3000)
        {
            UnlockAchievement("achievement_winter_theme_unlocked");
        }


    }


    // game center

    public static void InitGameCenter()
    {

      
       
                if (NPBinding.GameServices.IsAvailable())
                {

                    // If the user is already signed in, nothing happens: the achievement list is
                    // loaded only right after a new sign-in.
                    if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
                    {
                        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
                            // User logged in successfully
                            if (_success)
                            {
                                Debug.Log("Sign-In Successfully");
                                Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);

                                // The nested lambda cannot reuse the outer parameter name _error.
                                NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _loadError) => {
                                    Debug.Log("Request to load achievements finished.");
                                    Debug.Log(string.Format("Error= {0}.", _loadError.GetPrintableString()));

                                    // Log achievement information
                                    if (_achievements != null)
                                    {
                                        int _achievementsCount = _achievements.Length;

                                        // Log count
                                        Debug.Log(string.Format("Total loaded achievements= {0}.", _achievementsCount));

                                        // Log information
                                        for (int _iter = 0; _iter < _achievementsCount; _iter++)
                                        {
                                            Debug.Log(string.Format("[Index {0}]: {1}", _iter, _achievements[_iter]));
                                        }
                                    }
                                });
                            }
                            // User log in failed
                            else
                            {
                                Debug.Log("Sign-In Failed with error " + _error);
                            }
                        });
                    }

                }


        
    }

    /// <summary>
    /// Without an argument, the default leaderboard ID is used. An unavailable service returns
    /// silently, and either branch ends by showing the all-time global leaderboard.
    /// </summary>
    public static void ShowLeaderboards(string _leaderboadGID = "YOUR_DEFAULT_LEADERBOARD_ID")
    {
        // Check whether device supports native plugin feature
        if (!NPBinding.GameServices.IsAvailable())
        {
            return;
        }

        // Check if user is authenticated
        if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // If not authenticated, make authentication call and then follow the procedure
            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
                // User logged in successfully
                if (_success)
                {
                    Debug.Log("Sign-In Successfully");     
                    Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                    // Show global leaderboard UI
                    NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(_leaderboadGID,

                        // Time scope to be shown on leaderboard UI
                        eLeaderboardTimeScope.ALL_TIME,

                        // Handle view closed event
                        (string _err) => {
                            // Called when the leaderboard view closes; only its error text is
                            // logged.
                            Debug.Log(_err);
                        }
                    );
                }
                // User log in failed
                else
                {
                    Debug.Log("Sign-In Failed with error " + _error);
                }

            });
        }
        else {
            // Show global leaderboard UI
            NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(_leaderboadGID,

                // Time scope to be shown on leaderboard UI
                eLeaderboardTimeScope.ALL_TIME,

                // Handle view closed event
                (string _error) => {
                    Debug.Log(_error);
                }
            );
        }
    }

    /// <summary>
    /// Follows the same check, sign-in, then show sequence as ShowLeaderboards, but opens the
    /// achievements view.
    /// </summary>
    public static void ShowAchievements()
    {
        // Check whether device supports native plugin feature
        if (!NPBinding.GameServices.IsAvailable())
        {
            return;
        }

        // Check if user is authenticated
        if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // If not authenticated, make authentication call and then follow the procedure
            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
                // User logged in successfully
                if (_success)
                {
                    Debug.Log("Sign-In Successfully");
                    Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                    
                    // Show achievements UI
                    NPBinding.GameServices.ShowAchievementsUI(
                        (string _err) => {
                            // Log error
                            Debug.Log(_err);
                        }
                    );

                }
                // User log in failed
                else
                {
                    Debug.Log("Sign-In Failed with error " + _error);
                }

            });

        }
        else
        {
            // Show achievements UI
            NPBinding.GameServices.ShowAchievementsUI(
                (string _error) => {
                    // Log error
                    Debug.Log(_error);
                }
            );
        }
    }

    // Report progress

    private static void ReportProgressWithGlobalID(string _achievementGID)
    {
        // Report the achievement as completed
        double _progress = 100d;

        // Try reporting progress now
        NPBinding.GameServices.ReportProgressWithGlobalID(_achievementGID, _progress,
            (bool _status, string _error) => {
                // Operation was successful
                if (_status)
                {
                    // The callback captures the achievement ID and the 100 percent value from the
                    // call that started the request, so these logs refer to that request.
                    Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", _achievementGID));
                    Debug.Log(string.Format("Percentage completed= {0}.", _progress));
                }
                // Operation failed
                else
                {
                    Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", _achievementGID));
                    Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
                }

            });
    }

    /// <summary>
    /// Each unlock reports a full 100 percent at once; no partial progress is ever sent.
    /// </summary>
    public static void UnlockAchievement(string m_curAchievementID) {
        ReportProgressWithGlobalID(m_curAchievementID);
    }

    public static void SubmitScore(int score) {

        // Scores of 0 or below are not submitted, and the button and loader stay untouched.
        if (score < 1)
            return;


        // The reference is kept because after SetActive(false), GameObject.Find could no longer
        // find the button inside the callbacks that re-enable it.
        GameObject submitButton = GameObject.Find("SubmitScore");

        submitButton.SetActive(false);
        // score
        GameObject.Find("UIObject").GetComponent<UI>().LoaderEnable();


        // Check whether device supports native plugin feature
        if (!NPBinding.GameServices.IsAvailable())
        {
            // Each exit path that follows (service unavailable, sign-in failure, or any report
            // result) shows the button again and hides the loader.
            submitButton.SetActive(true);
            GameObject.Find("UIObject").GetComponent<UI>().LoaderDisable();
            return;
        }
        // The level number comes from the active scene name. For example, "Level2" becomes "2",
        // then 2, giving theme_2_leaderboard. A name that does not parse to a number after
        // removing "Level" makes int.Parse throw FormatException.
        int curlevel =  int.Parse(Application.loadedLevelName.Replace("Level",string.Empty));



        string _leaderboardGID = "theme_" + curlevel.ToString() + "_leaderboard";        

        // Check if user is authenticated
        if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // If not authenticated, make authentication call and then follow the procedure
            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
                // User logged in successfully
                if (_success)
                {
                    // Report score

                    NPBinding.GameServices.ReportScoreWithGlobalID(_leaderboardGID, score,
                        (bool _reportSuccess, string _reportError) => {
                            // Show leaderboard UI
                            if (_reportSuccess)
                            {
                                // The user is signed in by this point, so ShowLeaderboards opens
                                // the view directly; a failed report only restores the UI.
                                ShowLeaderboards(_leaderboardGID);
                            }

                            submitButton.SetActive(true);
                            // score
                            GameObject.Find("UIObject").GetComponent<UI>().LoaderDisable();



                        });

                    

                }
                // User log in failed
                else
                {
                    submitButton.SetActive(true);
                    // score
                    GameObject.Find("UIObject").GetComponent<UI>().LoaderDisable();
                    Debug.Log("Sign-In Failed with error " + _error);
                }
            });


        }
        else
        {


            NPBinding.GameServices.ReportScoreWithGlobalID(_leaderboardGID, score,
                        (bool _reportSuccess, string _reportError) => {
                            // Show leaderboard UI
                            if (_reportSuccess)
                            {
                                ShowLeaderboards(_leaderboardGID);
                            }
                            submitButton.SetActive(true);
                            // score
                            GameObject.Find("UIObject").GetComponent<UI>().LoaderDisable();




                        });
        }
        


    }

}
