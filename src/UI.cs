/*
 * Runs the in-game HUD and match flow: a start countdown, an elapsed-seconds game timer, pausing,
 * scoring and the results panel. Both System.Timers timers tick once a second on a worker thread,
 * and the countdown handler only raises a flag. FixedUpdate, on Unity's main thread, consumes that
 * flag, steps the counter and label, and at zero opens the top bar, raises _OnStart_Game and sets
 * the global STATICS start and pause flags. Start creates both timers, so OnDisable depends on it
 * having run.
 */
using UnityEngine;
using System.Timers;

public class UI : MonoBehaviour {

    public delegate void OnStart_Game();
    public delegate void OnPause_Game();
    /// <summary>
    /// Static, so subscribers hear it no matter which UI instance raises it; FixedUpdate raises it
    /// when the countdown reaches zero.
    /// </summary>
    public static event OnStart_Game _OnStart_Game;
    public static event OnPause_Game _OnPause_Game;

    public GameObject loader;
    /// <summary>
    /// Incremented by GameTimer_Elapsed on the timer's worker thread while MyTimer runs; nothing in
    /// this class resets it.
    /// </summary>
    public int TimerSecond;
    int LastSecond;
    /// <summary>
    /// Set by the worker-thread countdown handler and cleared by FixedUpdate, which handles one
    /// tick each time it sees the flag set.
    /// </summary>
    private bool MyCountdownStart_flag = false;
    /// <summary>
    /// Counts down from startCounter: with 3, StartGame shows "3", and the next ticks show "2", "1"
    /// and "0", after which the game starts.
    /// </summary>
    private int DelaySecond = 3;
    private int startCounter = 3;
    Timer MyTimer;
    Timer MyCountdownStart;
    public GameObject GameResults;
    public GameObject GameConsole;
    public UISprite TopBar;
    public UILabel TopBarCurrentScore;
    public UILabel TopBarCurrentEnemyScore;
    public GameObject TopBarPlayButton;
    public GameObject TopBarPauseButton;
    public UILabel CurrentScore;
    public UILabel CurrentSubScore;
    public UILabel CurrentTotalScore;
    public UILabel MaxScore;
    public UILabel TotalScore;
    public UILabel LBCountDown;
    public GameObject RadarCanvas;

    private bool TopBarPauseButtonEnabled = false;
    private bool TopBarPlayButtonEnabled = false;
    bool OpenTopBar = false;
    bool OpenResults = false;
    public AudioSource CountDownSound;

    /// <summary>
    /// Unsubscribes and disposes both timers; both must exist, which holds only after Start has
    /// run.
    /// </summary>
    void OnDisable()
    {
        MyCountdownStart.Stop();
        MyCountdownStart.Elapsed -= new ElapsedEventHandler(Countdown_Elapsed_Start);
        MyCountdownStart.Dispose();
        MyTimer.Stop();
        MyTimer.Elapsed -= new ElapsedEventHandler(GameTimer_Elapsed);
        MyTimer.Dispose();
    }

    void Start () {
        RadarCanvas.SetActive(false);

        // Keeps audio filters on the source and listener from altering the countdown beep.
        CountDownSound.bypassEffects = true;
        CountDownSound.bypassListenerEffects = true;

        MyTimer = new Timer();
        MyTimer.Interval = 1000; // 1000 ms is one second
        MyTimer.Elapsed += new ElapsedEventHandler(GameTimer_Elapsed);

        MyCountdownStart = new Timer();
        MyCountdownStart.Interval = 1000; // 1000 ms is one second
        MyCountdownStart.Elapsed += new ElapsedEventHandler(Countdown_Elapsed_Start);

        // Hides the HUD and results, then begins the countdown as soon as the scene starts.
        _CloseTopBar();
        _CloseResults();

        StartGame();
    }
	
	void FixedUpdate ()
    {
        // Polled here because the Unity objects touched below should be changed on the main
        // thread, not from the timer's thread-pool thread.
        if (MyCountdownStart_flag)
        {          
            // Plays only when sound effects are audible and no beep is still playing.
            if (STATICS._SFXVOLUME > 0 && !CountDownSound.isPlaying)
            {
                CountDownSound.Play();
            }
            MyCountdownStart_flag = false;
            DelaySecond--;
            LBCountDown.text = DelaySecond.ToString();
            // At zero the countdown timer stops, the label hides, and _OpenTopBar swaps the play
            // button for the pause button.
            if (DelaySecond == 0)
            {
                MyCountdownStart.Stop();
                LBCountDown.gameObject.SetActive(false);
                TopBarPlayButton.SetActive(true);
                _OpenTopBar();

                //invoke the start game event
                if (_OnStart_Game != null)
                {
                    _OnStart_Game();
                }
                STATICS.STARTGAME = true;
                STATICS.PAUSEGAME = false;
            }
        }
    }

    void GameTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        TimerSecond++;//increment the timer count
    }

    public void StartTimer()
    {
        MyTimer.Start();
    }

    public void StopTimer()
    {
        LastSecond = TimerSecond;
        MyTimer.Stop();
    }

    /// <summary>
    /// Starts the countdown and the trap, coop and enemy timers. It also resets enemy count and
    /// spawn period to their start values.
    /// </summary>
    public void StartGame()
    {
        LBCountDown.gameObject.SetActive(true);
        MyCountdownStart.Start();
        DelaySecond = startCounter;
        LBCountDown.text = DelaySecond.ToString();
        TopBarPlayButton.SetActive(false);
        // GameObject.Find returns null if no active object has this name, so the chained call
        // would then throw.
        GameObject.Find("Traps").GetComponent<Traps>().TrapsTimer.Start();
        GameObject.Find("Coop").GetComponent<Coops>().CoopTimer.Start();
        GameObject EnemiesObject = GameObject.Find("Enemies");
        EnemiesObject.GetComponent<Enemies>().EnemiesTimer.Start();
        EnemiesObject.GetComponent<Enemies>().EnemyCount = EnemiesObject.GetComponent<Enemies>().EnemyStartCount;
        EnemiesObject.GetComponent<Enemies>().TimePeriod = EnemiesObject.GetComponent<Enemies>().TimeStartPeriod;
        // Scores and active counts reset only for a fresh start. After PauseGame sets PAUSEGAME,
        // calling this again resumes with scores kept.
        if (!STATICS.PAUSEGAME)
        {
            STATICS._CURRENTSCORE = 0;
            TopBarCurrentScore.text = "0";

            STATICS._CURRENTSUBSCORE = 0;
            TopBarCurrentEnemyScore.text = "0";
            //update active enemy count
            STATICS.ACTIVEENEMYCOUNT = 0;
            STATICS.ACTIVEEGGCOUNT = 0;
        }
    }

    private void Countdown_Elapsed_Start(object sender, ElapsedEventArgs e)
    {
        MyCountdownStart_flag = true;
    }

    /// <summary>
    /// Shows an interstitial, closes results and frees cached assets before starting again. Scores
    /// reset only if PAUSEGAME is false.
    /// </summary>
    public void RestartGame()
    {
        AddonsController.showIntersitial();
        _CloseResults();

        DelaySecond = startCounter;
        Resources.UnloadUnusedAssets();
        Caching.ClearCache();
        StartGame();

    }

    public void PauseGame()
    {

        // Drops any countdown tick not yet handled by FixedUpdate.
        MyCountdownStart_flag = false;

        TopBarPauseButton.SetActive(false);
        TopBarPlayButton.SetActive(true);

        STATICS.STARTGAME = false;
        STATICS.PAUSEGAME = true;

        Resources.UnloadUnusedAssets();
    }

    public void _OpenResults()
    {
        CurrentScore.text = STATICS._CURRENTSCORE.ToString();
        CurrentSubScore.text = STATICS._CURRENTSUBSCORE.ToString();
        // Combined score, e.g. 12 points plus 5 enemy points shows 17.
        CurrentTotalScore.text = (STATICS._CURRENTSCORE + STATICS._CURRENTSUBSCORE).ToString();
        MaxScore.text = STATICS._MAXSCORE.ToString();
        TotalScore.text = STATICS._TOTALSCORE.ToString();
        GameResults.SetActive(true);
    }

    public void _CloseResults()
    {
        GameResults.SetActive(false);
    }

    public void _OpenTopBar()
    {
        GameConsole.SetActive(true);
        TopBarPauseButton.SetActive(true);
        TopBarPlayButton.SetActive(false);
        RadarCanvas.SetActive(true);
    }

    public void _CloseTopBar()
    {
        GameConsole.SetActive(false);
        RadarCanvas.SetActive(false);
    }

    /// <summary>
    /// Raises the current and lifetime totals. Max updates when the combined score beats it: max
    /// 10, current 6 and sub 4 become 7 + 4 = 11, so max becomes 11.
    /// </summary>
    public void UpdateCurrentScore()
    {
        STATICS._CURRENTSCORE++;

        STATICS._TOTALSCORE++;

        if ( (STATICS._CURRENTSCORE+STATICS._CURRENTSUBSCORE) > STATICS._MAXSCORE )
        {
            STATICS._MAXSCORE = STATICS._CURRENTSCORE + STATICS._CURRENTSUBSCORE;
        }
        TopBarCurrentScore.text = STATICS._CURRENTSCORE.ToString();
    }

    /// <summary>
    /// Same as UpdateCurrentScore, but counts toward the enemy sub-score.
    /// </summary>
    public void UpdateCurrentEnemyScore()
    {
        STATICS._CURRENTSUBSCORE++;

        STATICS._TOTALSCORE++;

        if ((STATICS._CURRENTSCORE + STATICS._CURRENTSUBSCORE) > STATICS._MAXSCORE)
        {
            STATICS._MAXSCORE = STATICS._CURRENTSCORE + STATICS._CURRENTSUBSCORE;
        }
        TopBarCurrentEnemyScore.text = STATICS._CURRENTSUBSCORE.ToString();
    }

    public void CountDown()
    {
        
    }

    public void MainMenu()
    {
        // Clearing the pause flag makes the next StartGame reset the scores.
        STATICS.PAUSEGAME = false;
        Resources.UnloadUnusedAssets();
        Caching.ClearCache();
        Application.LoadLevel("Main");
        Resources.UnloadUnusedAssets();
    }

    public void LevelsMenu()
    {
        // Static flag that survives the load into the Main scene.
        STATICS.SHOWLEVELS = true;
        Application.LoadLevel("Main");
    }

    public void SettingsMenu()
    {
        STATICS.SHOWSETTINGS = true;
        Application.LoadLevel("Main");
    }

    public void SubmitScore()
    {
        // Submits the combined score, not only the main score.
        AddonsController.SubmitScore(STATICS._CURRENTSCORE + STATICS._CURRENTSUBSCORE);
    }

    public void LoaderEnable()
    {
        loader.SetActive(true);
    }

    public void LoaderDisable()
    {
        loader.SetActive(false);
    }
}
