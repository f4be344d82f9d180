/*
 * Plays Level 1 through the Play helper and checks the game's reactions by object names, tags, UI
 * label text, PlayerPrefs keys and the STATICS flags and counters. Each test starts from
 * Play.Level, with the countdown just begun, or from Play.Running, with the countdown over and
 * STARTGAME set. It then shortens the coop, enemy or trap timer with Play.Chicks, EnemyWave or
 * TrapWave, so that a release comes within the two seconds WaitFor polls. Events are given as
 * "enter", "exit", "click", "load" and "wait" lines, which Play.Run hands one by one to
 * Commands.Run.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>A level: countdown, chicks, enemies, traps, shield, sleigh, cow, scarecrow, field and tree.</summary>
public class LevelTests
{
    [Fact]
    public void TheCountdownStartsTheGame()
    {
        Play.Level();
        // Play.Level has only loaded Level1, so the label still shows the first count and the
        // in-game console is not found yet.
        Assert.Equal("3", Play.Text("CountDown"));
        Assert.False(Play.Shown("GameConsole"));
        Assert.True(Play.Get<AudioSource>("SoundMainTheme").isPlaying);
        // The count steps from 3 to 2 within the first 1.5 seconds, then down once per further
        // second, and the game starts after about 3.5 seconds in all.
        Play.Run("wait 1.5");
        Assert.Equal("2", Play.Text("CountDown"));
        Play.Run("wait 1");
        Assert.Equal("1", Play.Text("CountDown"));
        Assert.False(STATICS.STARTGAME);
        Play.Run("wait 1");

        Assert.True(STATICS.STARTGAME);
        Assert.False(Play.Shown("CountDown"));
        Assert.True(Play.Shown("PauseButton"));
        Assert.True(Play.Shown("RadarCanvas"));
        Assert.Equal("0", Play.Text("TopBarCurrentScore"));
        // Once STARTGAME is set, the traps, coop and enemy timers are all running, which the tests
        // below rely on when they shorten those timers' intervals.
        Assert.True(Play.Get<Traps>("Traps").TrapsTimer.Enabled);
        Assert.True(Play.Get<Coops>("Coop").CoopTimer.Enabled);
        Assert.True(Play.Get<Enemies>("Enemies").EnemiesTimer.Enabled);
    }

    [Fact]
    public void PauseAndResumeKeepTheScore()
    {
        // One chick is fed before the pause, so the score of 1 checked at the end shows that
        // pausing and resuming did not reset it.
        Play.Running();
        Play.Chicks();
        Play.Run("enter FeedBox Chick(Clone)", "click UIObject PauseGame");
        Assert.False(STATICS.STARTGAME);
        Assert.True(Play.Shown("PlayButton"));
        Assert.False(Play.Shown("PauseButton"));

        // Resuming waits the same three seconds and then polls for STARTGAME, just as Play.Running
        // does after the level loads.
        Play.Run("click UIObject StartGame", "wait 3");
        Play.WaitFor(() => STATICS.STARTGAME);
        Assert.True(STATICS.STARTGAME);
        Assert.Equal("1", Play.Text("TopBarCurrentScore"));
    }

    [Fact]
    public void AChickInTheFeedBoxScores()
    {
        Play.Running();
        Play.Chicks();
        Play.Run("enter FeedBox Chick(Clone)");

        Assert.Equal("1", Play.Text("TopBarCurrentScore"));
        // A single fed chick already writes both the level's total and best score to PlayerPrefs,
        // under the keys with the Level1 prefix.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1_TOTALSCORE", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1_MAXSCORE", 0));
        // A release puts three chicks out, so one fed chick leaves two, and ACTIVEEGGCOUNT follows
        // that number.
        Assert.Equal(2, Play.Count("Chick"));
        Assert.Equal(2, STATICS.ACTIVEEGGCOUNT);
    }

    [Fact]
    public void EveryEggCountChicksMakeTheWavesBiggerAndFasterDownTo5Seconds()
    {
        Play.Running();
        Enemies enemies = Play.Get<Enemies>("Enemies");
        for (int i = 0; i < 6; i++)
        {
            // The coop releases only when no chick is out, so a new release is asked for only
            // after all three chicks of the last one are fed.
            if (Play.Count("Chick") == 0)
            {
                Play.Chicks();
            }
            Play.Run("enter FeedBox Chick(Clone)");
            // The asserted wave size is 1 after feeds 1 and 2, 2 after feeds 3 to 5, and 3 after
            // feed 6. It grows after every third fed chick, which is one full release.
            Assert.Equal(i < 2 ? 1 : i < 5 ? 2 : 3, enemies.EnemyCount);
        }
        // After six feeds the enemy period stands at 5 seconds, the floor named by the test.
        Assert.Equal(5f, enemies.TimePeriod);
    }

    [Fact]
    public void TheBestScoreIsTheBestSumOfBothScores()
    {
        Play.Level();
        // The best score is preset to 2, so the first sum must beat it before MAXSCORE changes.
        PlayerPrefs.SetInt("Level1_MAXSCORE", 2);
        UI ui = Play.Get<UI>("UIObject");
        // After one chick point and one enemy point the sum is 1 + 1 = 2. That does not beat the
        // stored 2, so MAXSCORE stays 2. A second enemy point makes 1 + 2 = 3, and both MAXSCORE
        // and TOTALSCORE become 3.
        ui.UpdateCurrentScore();
        ui.UpdateCurrentEnemyScore();
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_MAXSCORE", 0));
        ui.UpdateCurrentEnemyScore();
        Assert.Equal(3, PlayerPrefs.GetInt("Level1_MAXSCORE", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1_TOTALSCORE", 0));
    }

    [Fact]
    public void TheCoopReleasesChicksOnlyWhenNoneIsOutAndTheArrowShowsTheWay()
    {
        Play.Running();
        // Quad is found only while chicks are out, so it is checked before and after the release.
        Assert.False(Play.Shown("Quad"));
        Play.Chicks();
        Assert.Equal(3, Play.Count("Chick"));
        Assert.Equal(3, STATICS.ACTIVEEGGCOUNT);
        Assert.True(Play.Shown("Quad"));
        // The arrow's yaw is compared to 135 degrees to one decimal place.
        Assert.Equal(135f, Play.Get<Transform>("Arrow").eulerAngles.y, 1);

        // Two of the three chicks are fed, so the one left still blocks the coop. Feeding it lets
        // the next release bring the count back to three.
        Play.Run("wait 0.3", "enter FeedBox Chick(Clone)", "enter FeedBox Chick(Clone)", "wait 0.3");
        Assert.Equal(1, Play.Count("Chick"));
        Play.Run("enter FeedBox Chick(Clone)");
        Play.WaitFor(() => Play.Count("Chick") > 0);
        Assert.Equal(3, Play.Count("Chick"));
    }

    [Fact]
    public void EnemiesComeInWavesFromTheSpawnPointsAndChaseTheChicken()
    {
        Play.Running();
        // The wave size is set directly, so two enemies come at once without any chicks being fed.
        Play.Get<Enemies>("Enemies").EnemyCount = 2;
        Play.EnemyWave();
        Assert.Equal(2, Play.Count("Enemy"));
        Assert.Equal(2, STATICS.ACTIVEENEMYCOUNT);

        Transform enemy = Play.Get<Transform>("Enemy(Clone)");
        // The sum of |x| and |z| measures the enemy's distance from the world origin in the ground
        // plane. After 0.3 seconds it must have dropped by at least 0.5.
        float distance = System.Math.Abs(enemy.position.x) + System.Math.Abs(enemy.position.z);
        Play.Run("wait 0.3");
        Assert.InRange(System.Math.Abs(enemy.position.x) + System.Math.Abs(enemy.position.z), 0f, distance - 0.5f);
    }

    [Fact]
    public void AnEnemyTouchingTheChickenEndsTheGame()
    {
        Play.Running();
        Play.EnemyWave();
        // A trap wave places two traps, and the end of the game must remove every trap and shield
        // pickup.
        Play.TrapWave(0);
        Assert.Equal(2, Play.Count("Trap"));

        Play.Run("enter Chicken Enemy(Clone)");
        Assert.False(STATICS.STARTGAME);
        Assert.False(Play.Shown("GameConsole"));
        Assert.True(Play.Shown("GameResults"));
        // The result labels show 0 because nothing was fed or caught before the enemy reached the
        // chicken.
        Assert.Equal("0", Play.Text("CurrentScore"));
        Assert.Equal("0", Play.Text("CurrentTotalScore"));
        Assert.Equal(0, Play.Count("Trap") + Play.Count("ShieldItem"));
    }

    [Fact]
    public void TheShieldKeepsEnemiesOff()
    {
        Play.Running();
        Play.EnemyWave();
        Play.TrapWave(1);
        // The pickup touches the chicken first, so the enemy contact that follows must leave
        // STARTGAME set and the results hidden.
        Play.Run("enter ShieldItem(Clone) Chicken", "enter Chicken Enemy(Clone)");

        Assert.True(STATICS.STARTGAME);
        Assert.False(Play.Shown("GameResults"));
    }

    [Fact]
    public void RestartClosesTheResultsAndCountsDownAgain()
    {
        Play.Running();
        Play.Chicks();
        Play.EnemyWave();
        // The game is scored, lost and restarted in one go. The score is then checked both in
        // STATICS and on the top bar label.
        Play.Run("enter FeedBox Chick(Clone)", "enter Chicken Enemy(Clone)", "click UIObject RestartGame");

        Assert.False(Play.Shown("GameResults"));
        Assert.Equal("3", Play.Text("CountDown"));
        Assert.Equal(0, STATICS._CURRENTSCORE);
        Assert.Equal("0", Play.Get<UI>("UIObject").TopBarCurrentScore.text);
        // The console text is captured in Play.Log, the writer NewRun installs with
        // Console.SetOut.
        Assert.Contains("Intersitial dont displayed", Play.Log.ToString());
    }

    [Fact]
    public void TheLevelsMenuButtonsReopenTheMenuOnTheirScreen()
    {
        Play.Level();
        // Each button is clicked from a fresh load of Level1, and each checks both that Main is
        // loaded and which screen it opens on.
        Play.Run("click UIObject LevelsMenu");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.True(Play.Shown("LevelScreen"));

        Play.Run("load Level1", "click UIObject SettingsMenu");
        Assert.True(Play.Shown("SettingsScreen"));

        Play.Run("load Level1", "click UIObject MainMenu");
        Assert.True(Play.Shown("MainScreen"));
        Assert.False(Play.Shown("LevelScreen"));
    }

    [Fact]
    public void ATrapCatchesAnEnemyAndGoesAway()
    {
        Play.Running();
        Play.EnemyWave();
        Play.TrapWave(0);
        Assert.Equal(2, Play.Count("Trap"));

        Trap trap = Play.Get<Trap>("Trap(Clone)");
        Play.Run("enter Trap(Clone) Enemy(Clone)");
        // After the catch the right jaw's z angle is 295 degrees, the clap sound plays, and the
        // enemy score label counts the catch.
        Assert.Equal(295f, trap.TrapRight.transform.eulerAngles.z, 1);
        Assert.True(trap.SoundClap.isPlaying);
        Assert.Equal(0, Play.Count("Enemy"));
        Assert.Equal(0, STATICS.ACTIVEENEMYCOUNT);
        Assert.Equal("1", Play.Text("TopBarCurrentEnemyScore"));

        // After 2.1 seconds the trap is gone. It is compared with == so that a destroyed component
        // reads as null.
        Play.Run("wait 2.1");
        Assert.True(trap == null);
    }

    [Fact]
    public void AClosedTrapKeepsItsJawsAnglesAndCatchesNoOther()
    {
        Play.Running();
        Play.Get<Enemies>("Enemies").EnemyCount = 2;
        Play.EnemyWave();
        Play.TrapWave(0);

        Trap trap = Play.Get<Trap>("Trap(Clone)");
        // The left jaw's x and y angles are set first, so the test can check that closing the trap
        // changes neither of them.
        trap.TrapLeft.transform.rotation = Quaternion.Euler(30f, 20f, 0f);
        // With two enemies, the second contact with the already closed trap must not catch, so one
        // enemy is left.
        Play.Run("enter Trap(Clone) Enemy(Clone)", "enter Trap(Clone) Enemy(Clone)");
        Assert.Equal(30f, trap.TrapLeft.transform.eulerAngles.x, 1);
        Assert.Equal(20f, trap.TrapLeft.transform.eulerAngles.y, 1);
        Assert.Equal(1, Play.Count("Enemy"));
    }

    [Fact]
    public void TheShieldPickupShieldsTheChickenForItsTimeout()
    {
        Play.Running();
        Play.EnemyWave();
        Play.TrapWave(1);
        Play.Run("wait 1.6");
        Assert.True(Play.Get<Transform>("ShieldItem(Clone)").position.y > 0f);

        Chicken chicken = Play.Get<Chicken>("Chicken");
        // The shield's timeout is shortened to 0.5 seconds before the pickup. The 2.5-second wait
        // that follows is then enough for the shield to run out.
        chicken.Shield.GetComponent<Shield>().Timeout = 0.5f;
        Play.Run("enter ShieldItem(Clone) Chicken", "wait 0.2");
        Assert.Equal(1, Play.Count("ShieldItem"));
        Assert.True(chicken.Shield.activeSelf);
        Assert.True(chicken.Shield.transform.localScale.x > 0.5f);
        Assert.False(chicken.ChickenOriginalMesh.activeSelf);
        // While shielded, the main theme plays at pitch 1.2 and the chicken's usual mesh is
        // hidden. Both return to normal when the shield ends.
        Assert.Equal(1.2f, chicken.SoundMainTheme.pitch);
        Assert.True(chicken.SoundAscent.isPlaying);

        Play.Run("wait 2.5");
        Assert.False(chicken.Shield.activeSelf);
        Assert.True(chicken.ChickenOriginalMesh.activeSelf);
        Assert.Equal(1f, chicken.SoundMainTheme.pitch);
    }

    [Fact]
    public void TheSleighCrossesDropsAndKills()
    {
        Play.Running();
        // A 60-second enemy interval holds the regular waves off, so the one enemy counted later
        // is the sleigh's drop.
        Play.Get<Enemies>("Enemies").EnemiesTimer.Interval = 60000;
        Sleigh sleigh = Play.Get<Sleigh>("Sleigh");
        sleigh.ItemsArray = new[] { sleigh.ItemsArray[0] };
        // The drop start and end points are both set to the origin, and the sleigh timer to 100
        // ms, so the drop comes early and at a known place.
        sleigh.DropStartPoint.position = sleigh.DropEndPoint.position = new Vector3(0f, 0f, 0f);
        sleigh.SleighTimer.Interval = 100;
        Play.Run("wait 1.3");

        Assert.True(sleigh.Bells.isPlaying);
        Assert.True(sleigh.SantaLaugh.isPlaying);
        Assert.Equal(DeerMovement.Run, sleigh.Stag1.GetComponent<Deer>().MoveAction);
        Assert.True(sleigh.transform.position.z > 0f);
        Assert.Equal(1, Play.Count("Enemy"));
        Assert.Equal(1, STATICS.ACTIVEENEMYCOUNT);

        // Touching the sleigh removes the enemy and lowers ACTIVEENEMYCOUNT.
        Play.Run("enter Sleigh Enemy(Clone)");
        Assert.Equal(0, Play.Count("Enemy"));
        Assert.Equal(0, STATICS.ACTIVEENEMYCOUNT);
    }

    [Fact]
    public void TheCowRunsFromEnemiesAndEatsAtHome()
    {
        Play.Level();
        Transform cow = Play.Get<Transform>("Cow");
        Vector3 home = cow.position;
        cow.position = new Vector3(0f, 0f, 0f);
        Play.Run("wait 0.1");
        // Before the game starts, the cow moved to the origin is back at home within 0.1 seconds.
        Assert.True(cow.position == home);

        Play.Run("wait 3");
        Play.WaitFor(() => STATICS.STARTGAME);
        Play.EnemyWave();
        Play.Run("enter Cow Enemy(Clone)", "wait 0.3");
        Assert.True(Play.Shown("Run"));
        // While an enemy touches the cow, the cow targets an object tagged SpawnPoint. After the
        // enemy leaves, the cow returns home and shows the Eat object.
        Assert.Equal("SpawnPoint", Play.Get<Cow>("Cow").Target.tag);
        Assert.False(cow.position == home);

        Play.Run("exit Cow Enemy(Clone)", "wait 1");
        Assert.True(cow.position == home);
        Assert.True(Play.Shown("Eat"));
    }

    [Fact]
    public void TheScareCrowSendsEnemiesAwayWhileTheChickenIsThere()
    {
        Play.Running();
        Play.EnemyWave();
        Enemy enemy = Play.Get<Enemy>("Enemy(Clone)");
        Play.Run("enter ScareCrow Chicken");
        // While the chicken is in the scarecrow, enemies target a SpawnPoint. Leaving switches
        // them back to the chicken.
        Assert.Equal("SpawnPoint", enemy.Target.tag);

        Play.Run("exit ScareCrow Chicken");
        Assert.Equal("Chicken", enemy.Target.tag);

        // An enemy that dies while the chicken is there is passed over when it leaves.
        Play.Get<Enemies>("Enemies").EnemiesTimer.Interval = 100;
        // A second enemy is needed so that one is still alive when the first is marked dead.
        Play.WaitFor(() => Play.Count("Enemy") > 1);
        Play.Run("enter ScareCrow Chicken");
        enemy.IsAlive = false;
        Play.Run("wait 0.1", "exit ScareCrow Chicken");
        Assert.Equal("Chicken", Play.Get<Enemy>("Enemy(Clone)").Target.tag);
    }

    [Fact]
    public void TheFieldSlowsEnemiesDown()
    {
        Play.Running();
        Play.EnemyWave();
        NavMeshAgent agent = Play.Get<NavMeshAgent>("Enemy(Clone)");
        Play.Run("enter Field Enemy(Clone)");
        // Inside the field the agent's speed is halved, 3.5 to 1.75, and leaving restores 3.5.
        Assert.Equal(1.75f, agent.speed);

        Play.Run("exit Field Enemy(Clone)");
        Assert.Equal(3.5f, agent.speed);
    }

    [Fact]
    public void ATreeKillsAWitch()
    {
        Play.Running();
        // Index 1 narrows the wave to witches. The tree's kill then counts toward the sub score,
        // not the main one.
        Play.EnemyWave(1);
        Play.Run("enter Tree Witch(Clone)");

        Assert.Equal(0, Play.Count("Witch"));
        Assert.Equal(0, STATICS.ACTIVEENEMYCOUNT);
        Assert.Equal(1, STATICS._CURRENTSUBSCORE);
    }

    [Fact]
    public void AnimatorsFollowTheScripts()
    {
        Play.Level();
        Deer deer = Play.Get<Deer>("Stag1");
        deer.MoveAction = DeerMovement.Walk;
        Play.Run("wait 0.1");
        Animator animator = deer.GetComponent<Animator>();
        // One frame after MoveAction is set to Walk, the deer's Animator has Deer_Walk on and
        // Deer_Idle off.
        Assert.True(animator.GetBool("Deer_Walk"));
        Assert.False(animator.GetBool("Deer_Idle"));
        // The ChickenAnimator's field must refer to the same Animator component found on the
        // Chicken object.
        Assert.Same(Play.Get<Animator>("Chicken"), Play.Get<ChickenAnimator>("Chicken")._ChickenAnimator);
    }
}
