/*
 * Drives the main menu by keeping one screen object active at a time. It fades a newly shown
 * screen from alpha 0 to 1 over 0.3 seconds while a shared background tween moves between 0 and
 * 0.5. Start picks a localization language on the first launch, then opens the level list or
 * settings if a STATICS flag asks for it, clearing that flag so it applies once. Level locks and
 * per-level scores live in PlayerPrefs: StartGame unlocks levels from stored scores before drawing
 * the list. Level buttons either load a scene or, for locked levels 2 and 3, start a purchase
 * through AddonsController.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    // Normal
    public GameObject MainScreen;
    public GameObject LevelScreen;
    public GameObject SettingsScreen;
    public GameObject TutorialScreen;
    public AudioSource MainThemeMusic;
    public GameObject AlphaBlue;
    public GameObject MusicCheck;
    public GameObject SfxCheck;
    public UIPopupList LanguageList;
    /// <summary>
    /// Entry i stands for level i+1, matching GetLevelLock(i). StartGame uses each entry's first
    /// and fifth children, so every entry needs at least five children.
    /// </summary>
    public GameObject[] LevelList;
    /// <summary>
    /// Parallel to LevelList and indexed with the same i in StartGame, so it must be at least as
    /// long.
    /// </summary>
    public UILabel[] ScoreList;


    private AudioSource ButtonAudioSource;
    private TweenAlpha AlphaBackground;
    private TweenAlpha AlphaMainScreen;
    private TweenAlpha AlphaSettingsScreen;
    private TweenAlpha AlphaLevelScreen;
    private TweenAlpha AlphaTutorialScreen;
    /// <summary>
    /// Current tutorial page index. TutorialNext and TutorialBack keep it between 0 and 5, and
    /// Level1 uses it as the page to open.
    /// </summary>
    private int TutorialStart = 0;
    public GameObject[] TutorialPages;

    private void Start()
    {
        // Music is treated as on/off, so any stored volume above zero counts as on.
        if (STATICS._MUSICVOLUME > 0)
        {
            MainThemeMusic.Play();
        }

        // _SETLANGUAGE is read from PlayerPrefs, so system-language detection runs only while
        // nothing is stored. Storing 1 before choosing stops later launches from overriding the
        // language.
        if (STATICS._SETLANGUAGE == 0)
        {
            STATICS._SETLANGUAGE = 1;

            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                Localization.language = "Türkçe";
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                Localization.language = "English";
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                Localization.language = "Português";
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                Localization.language = "русский";
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                Localization.language = "Español";
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                Localization.language = "Français";
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                Localization.language = "Italiano";
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                Localization.language = "Deutsch";
            }
            else
            {
                Localization.language = "English";
            }
        }

        SettingsScreen.SetActive(false);

        AlphaBackground = AlphaBlue.GetComponent<TweenAlpha>();
        // The background starts fully transparent. Each screen method sets from and to again
        // before playing.
        AlphaBackground.from = 0;
        AlphaBackground.to = 0;
        AlphaMainScreen = MainScreen.GetComponent<TweenAlpha>();
        AlphaSettingsScreen = SettingsScreen.GetComponent<TweenAlpha>();
        AlphaLevelScreen = LevelScreen.GetComponent<TweenAlpha>();
        AlphaTutorialScreen = TutorialScreen.GetComponent<TweenAlpha>();

        // The click sound uses an AudioSource on this same object, and PlayButtonSound tolerates
        // it being missing.
        ButtonAudioSource = GetComponent<AudioSource>();

        // The flag is cleared before use, so a later load of this scene shows the main screen.
        // This branch must stay after the tweens are fetched, because StartGame and Settings play
        // them.
        if (STATICS.SHOWLEVELS)
        {
            STATICS.SHOWLEVELS = false;
            StartGame();
        }
        else if (STATICS.SHOWSETTINGS)
        {

            STATICS.SHOWSETTINGS = false;
            Settings();
        }
        else
        {
            MainScreen.SetActive(true);
            LevelScreen.SetActive(false);
            TutorialScreen.SetActive(false);
        }
    }

    public void ReturnToMain()
    {
        // Fades the main screen in and the background from 0.5 back to 0, hiding every other
        // screen. The background duration is not set here, so it keeps the last value used.
        PlayButtonSound();

        // Ana Ekran
        MainScreen.SetActive(true);
        // Resetting before changing from and to restarts the fade even when a previous one is
        // still running.
        AlphaMainScreen.ResetToBeginning();
        AlphaMainScreen.from = 0f;
        AlphaMainScreen.to = 1;
        AlphaMainScreen.duration = 0.3f;
        AlphaMainScreen.Play(true);

        LevelScreen.SetActive(false);
        SettingsScreen.SetActive(false);
        TutorialScreen.SetActive(false);

        // Arka Plan
        AlphaBackground.ResetToBeginning();
        AlphaBackground.from = 0.5f;
        AlphaBackground.to = 0;
        AlphaBackground.Play(true);
    }

    public void StartGame()
    {
        // Unlock rules: level 1 needs a Level1 total of at least 0, which holds on a first visit.
        // Level 2 needs a Level1 total of at least 1000. Level 3 needs Level1 plus Level2 of at
        // least 3000, so 1200 + 1900 = 3100 unlocks it. Entries past the third only reflect their
        // stored lock.
        for (int i = 0; i < LevelList.Length; i++)
        {
            if (i == 0)
            {

                if (GetLevelLock(i) == 1)
                {
                    if (PlayerPrefs.GetInt("Level1_TOTALSCORE", 0) >= 0)
                    {
                        SetLevelLock(i, 0);
                    }
                }
            }

            if (i == 1)
            {

                if (GetLevelLock(i) == 1)
                {
                    if (PlayerPrefs.GetInt("Level1_TOTALSCORE", 0) >= 1000)
                    {
                        SetLevelLock(i, 0);
                    }
                }
            }

            if (i == 2)
            {

                if (GetLevelLock(i) == 1)
                {
                    if (PlayerPrefs.GetInt("Level1_TOTALSCORE", 0) + PlayerPrefs.GetInt("Level2_TOTALSCORE", 0) >= 3000)
                    {
                        SetLevelLock(i, 0);
                    }
                }
            }

            // For an unlocked level, the first child is hidden, the stored total is shown and the
            // fifth child's collider is enabled. A locked level gets that collider disabled.
            if (GetLevelLock(i) == 0)
            {
                LevelList[i].transform.GetChild(0).gameObject.SetActive(false);
                // The key uses i+1, so index 0 reads Level1_TOTALSCORE, the key
                // STATICS._TOTALSCORE writes while the scene Level1 is loaded.
                ScoreList[i].text = PlayerPrefs.GetInt("Level" + (i + 1) + "_TOTALSCORE", 0).ToString();
                LevelList[i].transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                LevelList[i].transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        PlayButtonSound();

        // Leveller Ekraný
        LevelScreen.SetActive(true);
        AlphaLevelScreen.ResetToBeginning();
        AlphaLevelScreen.from = 0f;
        AlphaLevelScreen.to = 1;
        AlphaLevelScreen.duration = 0.3f;
        AlphaLevelScreen.Play(true);

        // Arka Plan
        AlphaBackground.ResetToBeginning();
        AlphaBackground.from = 0;
        AlphaBackground.to = 0.5f;
        AlphaBackground.duration = 0.3f;
        AlphaBackground.Play(true);

        MainScreen.SetActive(false);
        SettingsScreen.SetActive(false);
        TutorialScreen.SetActive(false);
    }

    public void Settings()
    {
        PlayButtonSound();

        // The check marks mirror the stored volumes. MusicVolumeClick and SfxVolumeClick read the
        // check marks, so they start from the stored state.
        if (STATICS._MUSICVOLUME > 0)
        {
            MusicCheck.SetActive(true);
        }
        else
        {
            MusicCheck.SetActive(false);
        }

        if (STATICS._SFXVOLUME > 0)
        {
            SfxCheck.SetActive(true);
        }
        else
        {
            SfxCheck.SetActive(false);
        }

        // Seçenekler Ekraný

        SettingsScreen.SetActive(true);
        AlphaSettingsScreen.ResetToBeginning();
        AlphaSettingsScreen.from = 0f;
        AlphaSettingsScreen.to = 1;
        AlphaSettingsScreen.duration = 0.3f;
        AlphaSettingsScreen.Play(true);

        // Arka Plan
        AlphaBackground.ResetToBeginning();
        AlphaBackground.from = 0;
        AlphaBackground.to = 0.5f;
        AlphaBackground.duration = 0.3f;
        AlphaBackground.Play(true);

        MainScreen.SetActive(false);
        LevelScreen.SetActive(false);
        TutorialScreen.SetActive(false);
    }

    public void ShowAchivements()
    {
        AddonsController.ShowAchievements();
    }

    public void ShowLeaderboards()
    {
        AddonsController.ShowLeaderboards("YOUR_LEADERBOARD_ID");
    }

    public void Tutorials(int StartNumber, int Clicked = 0)
    {
        // Shows only the page whose index equals StartNumber; an index outside the array leaves
        // every page hidden. Clicked 0 opens the tutorial with fades and hides the other screens,
        // while Clicked 1, used by TutorialNext and TutorialBack, only swaps pages.
        TutorialScreen.SetActive(true);

        for (int i = 0; i < TutorialPages.Length; i++)
        {
            if (StartNumber == i)
            {
                TutorialPages[i].SetActive(true);
            }
            else
            {
                TutorialPages[i].SetActive(false);
            }
        }

        // Showing page 1 also activates the tutorial screen's fifth child.
        if (StartNumber == 1)
        {
            TutorialScreen.transform.GetChild(4).gameObject.SetActive(true);
        }

        if (Clicked == 0)
        {
            AlphaTutorialScreen.ResetToBeginning();
            AlphaTutorialScreen.from = 0f;
            AlphaTutorialScreen.to = 1;
            AlphaTutorialScreen.duration = 0.3f;
            AlphaTutorialScreen.Play(true);

            // Arka Plan
            AlphaBackground.ResetToBeginning();
            AlphaBackground.from = 0;
            AlphaBackground.to = 0.5f;
            AlphaBackground.duration = 0.3f;
            AlphaBackground.Play(true);

            MainScreen.SetActive(false);
            LevelScreen.SetActive(false);
            SettingsScreen.SetActive(false);
        }
    }

    public void TutorialNext()
    {
        PlayButtonSound();

        // Pages advance up to index 5 and go back down to 0. Presses past either end only play the
        // click.
        if (TutorialStart < 5)
        {
            TutorialStart = TutorialStart + 1;
            Tutorials(TutorialStart, 1);
        }
    }

    public void TutorialBack()
    {
        PlayButtonSound();

        if (TutorialStart > 0)
        {
            TutorialStart = TutorialStart - 1;
            Tutorials(TutorialStart, 1);
        }
    }

    public void MusicVolumeClick()
    {
        PlayButtonSound();

        // Toggles from the check mark's visibility rather than the stored volume. It stores 0 or 1
        // and stops or starts the theme to match.
        if (MusicCheck.activeSelf == true)
        {
            STATICS._MUSICVOLUME = 0;
            MusicCheck.SetActive(false);
            MainThemeMusic.Stop();
        }
        else
        {
            STATICS._MUSICVOLUME = 1;
            MusicCheck.SetActive(true);
            MainThemeMusic.Play();
        }
    }

    public void SfxVolumeClick()
    {
        // Turning effects off is silent. Turning them on clicks, because _SFXVOLUME is set to 1
        // before PlayButtonSound checks it.
        if (SfxCheck.activeSelf == true)
        {
            STATICS._SFXVOLUME = 0;
            SfxCheck.SetActive(false);
        }
        else
        {
            STATICS._SFXVOLUME = 1;
            SfxCheck.SetActive(true);
            PlayButtonSound();
        }
    }

    public void ExitGame()
    {
        PlayButtonSound();
        Application.Quit();
    }

    /// <summary>
    ///  SATIN ALMALAR
    /// </summary>

    public void Level1()
    {
        // The first press opens the tutorial instead of the level and stores the TUTORIAL flag, so
        // the next press loads Level1.
        if (PlayerPrefs.GetInt("TUTORIAL", 0) == 0)
        {
            Tutorials(TutorialStart, 0);
            PlayerPrefs.SetInt("TUTORIAL", 1);
        }
        else
        {
            PlayButtonSound();
            Application.LoadLevel("Level1");
            Resources.UnloadUnusedAssets();
        }
    }

    public void Level2()
    {
        Debug.Log("level 2 button");
        // A locked level 2 starts the purchase of item 0 instead of loading; Level3 does the same
        // with item 1.
        if (GetLevelLock(1) == 1)
        {
            BuyTheme2();
        }
        else
        {
            PlayButtonSound();
            Application.LoadLevel("Level2");
            Resources.UnloadUnusedAssets();
        }
    }

    public void Level3()
    {
        if (GetLevelLock(2) == 1)
        {
            BuyTheme3();
        }
        else
        {
            PlayButtonSound();
            Application.LoadLevel("Level3");
            Resources.UnloadUnusedAssets();
        }
    }

    public void Level4()
    {
        // Levels 4 and 5 have no purchase path: while locked, a press does nothing, not even the
        // click.
        if (GetLevelLock(3) == 1)
        {
            return;
        }

        PlayButtonSound();
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("Level4");
    }

    public void Level5()
    {
        if (GetLevelLock(4) == 1)
        {
            return;
        }

        PlayButtonSound();
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("Level5");
    }

    private void PlayButtonSound()
    {
        // Any positive effects volume counts as on.
        if (STATICS._SFXVOLUME > 0)
        {
            if (ButtonAudioSource != null)
            {
                ButtonAudioSource.Play();
            }
        }
    }

    public int GetLevelLock(int Level)
    {
        // Level is zero-based while the key is one-based, so index 0 reads LEVEL_1_LOCK. A missing
        // key returns 1, so every level counts as locked until 0 is stored.
        return PlayerPrefs.GetInt("LEVEL_" + (Level + 1) + "_LOCK", 1);
    }

    public void SetLevelLock(int Level, int Lock)
    {
        PlayerPrefs.SetInt("LEVEL_" + (Level + 1) + "_LOCK", Lock);
    }

    public void BuyTheme2()
    {
        Debug.Log("BuyTheme2");
        // The lock is not changed here; it stays 1 until StartGame or another caller stores 0
        // through SetLevelLock.
        AddonsController.PurchaseItem(0);
    }

    public void BuyTheme3()
    {
        Debug.Log("BuyTheme3");
        AddonsController.PurchaseItem(1);
    }
}
