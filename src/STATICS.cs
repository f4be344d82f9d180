/*
 * Holds game-wide state as static fields shared by the menu and gameplay scripts, plus properties
 * stored in PlayerPrefs. Each property getter reads PlayerPrefs directly rather than its private
 * backing field, so a value set in one scene is seen in the next. Score keys are prefixed with the
 * loaded scene's name, so each level keeps its own max and total.
 */
using UnityEngine;

public class STATICS
{
    public static bool STARTGAME = false;
    public static bool PAUSEGAME = false;

    private static int MAXSCORE = 0;
    private static int TOTALSCORE = 0;
    public static bool SHOWLEVELS = false;
    public static bool SHOWSETTINGS = false;
    public static int _CURRENTSCORE = 0;
    public static int _CURRENTSUBSCORE = 0;
    public static bool _COOPISOPEN = false;

    public static int _MAXSCORE
    {
        get
        {
            return PlayerPrefs.GetInt(Application.loadedLevelName + "_MAXSCORE", 0);
        }
        set
        {
            MAXSCORE = value;
            PlayerPrefs.SetInt(Application.loadedLevelName + "_MAXSCORE", MAXSCORE);
        }
    }

    public static int _TOTALSCORE
    {
        get
        {
            return PlayerPrefs.GetInt(Application.loadedLevelName + "_TOTALSCORE", 0);
        }
        set
        {
            // Each new total is reported to AddonsController.CheckScore with the scene name before
            // it is stored. In scene Level1 the key is Level1_TOTALSCORE, which Main reads to
            // unlock levels.
            AddonsController.CheckScore(Application.loadedLevelName, value);

            TOTALSCORE = value;
            PlayerPrefs.SetInt(Application.loadedLevelName + "_TOTALSCORE", TOTALSCORE);
        }
    }

    private static float MUSICVOLUME = 1;
    private static float SFXVOLUME = 1;

    public static float _MUSICVOLUME
    {
        get
        {
            // Defaults to 1 when nothing is stored; Main only ever writes 0 or 1.
            return PlayerPrefs.GetFloat("MUSICVOLUME", 1);
        }
        set
        {
            MUSICVOLUME = value;
            PlayerPrefs.SetFloat("MUSICVOLUME", MUSICVOLUME);
        }
    }

    public static float _SFXVOLUME
    {
        get
        {
            return PlayerPrefs.GetFloat("SFXVOLUME", 1);
        }
        set
        {
            SFXVOLUME = value;
            PlayerPrefs.SetFloat("SFXVOLUME", SFXVOLUME);
        }
    }

    public static int SETLANGUAGE = 0;
    public static int _SETLANGUAGE
    {
        get
        {
            // 0 means no language has been chosen yet; Main stores 1 after matching the system
            // language.
            return PlayerPrefs.GetInt("SETLANGUAGE", 0);
        }
        set
        {
            SETLANGUAGE = value;
            PlayerPrefs.SetInt("SETLANGUAGE", SETLANGUAGE);
        }
    }

    /// <summary>
    /// Sleigh increments these when it drops an enemy or an egg, and Traps reads the enemy count to
    /// size each batch.
    /// </summary>
    public static int ACTIVEENEMYCOUNT = 0;
    public static int ACTIVEEGGCOUNT = 0;
}
