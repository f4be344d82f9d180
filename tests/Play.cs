using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new run of the game and plays the example's commands on it.
/// </summary>
static class Play
{
    public static StringWriter Log;

    /// <summary>An empty scene, no saved data, and the static state as the game starts with it.</summary>
    public static void NewRun()
    {
        World.Reset();
        PlayerPrefs.DeleteAll();
        STATICS.STARTGAME = STATICS.PAUSEGAME = STATICS.SHOWLEVELS = STATICS.SHOWSETTINGS = STATICS._COOPISOPEN = false;
        STATICS._CURRENTSCORE = STATICS._CURRENTSUBSCORE = STATICS.ACTIVEENEMYCOUNT = STATICS.ACTIVEEGGCOUNT = 0;
        AddonsController.last_display_time = 0f;
        AddonsController.intersitial_rate = 70f;
        NPBinding.Billing = new Billing();
        NPBinding.GameServices = new GameServices();
        Scenes.Register();
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    /// <summary>The game's first scene, as the example starts it.</summary>
    public static void Menu()
    {
        NewRun();
        Run("load Main");
    }

    /// <summary>Level 1 from the menu, its countdown just begun.</summary>
    public static void Level()
    {
        Menu();
        Run("load Level1");
    }

    /// <summary>Level 1 once its countdown is over.</summary>
    public static void Running()
    {
        Level();
        Run("wait 3");
        WaitFor(() => STATICS.STARTGAME);
        Assert.True(STATICS.STARTGAME);
    }

    /// <summary>A wave of enemies of one prefab of the list only (0: enemies, 1: witches), right now.</summary>
    public static void EnemyWave(int index = 0)
    {
        Enemies enemies = Get<Enemies>("Enemies");
        enemies.EnemyList = new List<GameObject> { enemies.EnemyList[index] };
        enemies.EnemiesTimer.Interval = 100;
        WaitFor(() => STATICS.ACTIVEENEMYCOUNT > 0);
    }

    /// <summary>The traps' next wave, of one kind of item only (0: traps, 1: shield pickups), right now.</summary>
    public static void TrapWave(int index)
    {
        Traps traps = Get<Traps>("Traps");
        traps.TrapList = new List<GameObject> { traps.TrapList[index] };
        traps.TrapsTimer.Interval = 100;
        WaitFor(() => Count("Trap") + Count("ShieldItem") > 0);
    }

    /// <summary>The coop's next release, right now.</summary>
    public static void Chicks()
    {
        Get<Coops>("Coop").CoopTimer.Interval = 100;
        WaitFor(() => Count("Chick") > 0);
    }

    /// <summary>Runs frames until the game gets there, for two seconds at the most.</summary>
    public static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 20 && !done(); i++)
        {
            Run("wait 0.1");
        }
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        return Get<UILabel>(name).text;
    }

    public static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }
}
