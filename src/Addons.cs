/*
 * Keeps one persistent copy of a component that starts ads and billing through AddonsController
 * and loads the achievement list. It also restores earlier purchases and unlocks paid theme levels
 * when billing events report success. Unity calls Awake, then OnEnable, then Start. So InitAll and
 * the billing event handlers are in place before Start schedules the restore after 1 second and a
 * second achievement load after 2 seconds. The theme state is shared through the PlayerPrefs keys
 * LEVEL_2_LOCK and LEVEL_3_LOCK, which a purchase or restore sets to 0.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using System;
using VoxelBusters.NativePlugins.DemoApp;
using GoogleMobileAds.Api;

public class Addons : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // This first load makes no availability or sign-in check, and it logs the error text
        // before testing the result array.
        NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _error) => {
            // Log message
            Debug.Log("Request to load achievements finished.");
            Debug.Log(_error.GetPrintableString());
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


        // Invoke finds methods by name string after a delay in seconds, so renaming RestoreThemes
        // or InitGameServices breaks these calls without a compile error.
        Invoke("RestoreThemes", 1);
        Invoke("InitGameServices", 2);
    }


    public void RestoreThemes() {
        Debug.Log("RestoreThemes");
        // Restore results do not come back from this call; they arrive later through
        // OnDidFinishRestoringPurchases, registered in OnEnable.
        NPBinding.Billing.RestoreCompletedTransactions();
    }

    public void InitGameServices() {
        // Request to load achievement details
        NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _error) => {
                // Check if we did receive achievements information
                if (_achievements == null)
                {
                    // Log error
                    Debug.Log("Couldn't load achievement list with error = " + _error);
                    return;
                }

            // Now log how many achievements we did receive
            int _achievementsCount = _achievements.Length;
            Debug.Log(string.Format("Successfully loaded achievement list. Count={0}.", _achievementsCount));

            // Log information
            for (int _iter = 0; _iter < _achievementsCount; _iter++)
            {
                Debug.Log(string.Format("[Index {0}]: {1}", _iter, _achievements[_iter]));
            }
        });
    }

    public void Awake() {
        // Unity applies DontDestroyOnLoad to the whole GameObject, so it survives scene loads. A
        // copy placed in a later scene finds more than one instance and destroys its own object,
        // so InitAll runs only once.
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            // Destroy takes effect at the end of the frame, so the duplicate still runs OnEnable;
            // its OnDisable then removes the handlers it added.
            Destroy(gameObject);
        }
        else {
            AddonsController.InitAll();
        }

    }
    // -------------------------------------------------------------
    // Event handler
    // -------------------------------------------------------------
    void OnEnable() {
        // Register in event for processing response
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        // The Billing events are static, so each handler added here must be removed in OnDisable.
        // Otherwise a disabled or destroyed component would keep receiving billing results.
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }
    void OnDisable() {
        // Un-register in event for processing response
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }
    void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error) {
        // Only the error case is acted on; a successful product list is not used here, because
        // AddonsController already keeps its own product array.
        if (_error != null)
        {

            Debug.Log("_regProductsList:" + _regProductsList.ToString());
            return;
        }
        else {

        }

    }
    void OnDidFinishTransaction(BillingTransaction _transaction) {

        // Unlocking needs all three conditions: a non-null transaction, a successful verification
        // and the PURCHASED state. Any other state, such as a failed or pending purchase, changes
        // nothing.
        if (_transaction != null && (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS) && (_transaction.TransactionState == eBillingTransactionState.PURCHASED))
        {
            if (_transaction.ProductIdentifier == "speedy_chicken_horror_theme") {
                PlayerPrefs.SetInt("LEVEL_2_LOCK", 0);
                // GameObject.Find returns only active objects, so this step needs Level2_Lock and
                // Level2_Start_Button to be active in the current scene.
                GameObject.Find("Level2_Lock").transform.gameObject.SetActive(false);
                GameObject.Find("Level2_Start_Button").transform.GetComponent<BoxCollider>().enabled = true;
                // Buying the theme reports the same achievement that CheckScore grants for
                // reaching 1000 points on Level1.
                AddonsController.UnlockAchievement("achievement_horror_theme_unlocked");
            }

            if (_transaction.ProductIdentifier == "speedy_chicken_winter_theme")
            {
                PlayerPrefs.SetInt("LEVEL_3_LOCK", 0);
                GameObject.Find("Level3_Lock").transform.gameObject.SetActive(false);
                GameObject.Find("Level3_Start_Button").transform.GetComponent<BoxCollider>().enabled = true;
                AddonsController.UnlockAchievement("achievement_winter_theme_unlocked");
            }
        }
    }
    void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        // Debug details
        Debug.Log(string.Format("Received restore purchases response. Error = {0}.", _error.GetPrintableString()));

        if (_transactions != null)
        {
            // Iterate transactions
            Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));
            foreach (BillingTransaction _transaction in _transactions)
            {
                if (_transaction == null)
                {
                    // Null entries in the returned array are skipped, so one empty slot does not
                    // stop the other products from being restored.
                    continue;
                }

                // Restore purchase item
                if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
                {
                    // A restore checks only the verification state, not the transaction state,
                    // before clearing a lock key.
                    if (_transaction.ProductIdentifier == "speedy_chicken_horror_theme")
                    {
                        PlayerPrefs.SetInt("LEVEL_2_LOCK", 0);
                       
                    }
                    if (_transaction.ProductIdentifier == "speedy_chicken_winter_theme")
                    {
                        PlayerPrefs.SetInt("LEVEL_3_LOCK", 0);

                    }
                }
                // We are just going to post transaction information
                Debug.Log("Product Identifier = " + _transaction.ProductIdentifier);
            }
        }
    }
}
