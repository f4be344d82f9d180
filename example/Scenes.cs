/*
 * Builds every scene of the example in code. Register maps each scene name to a builder in
 * World.Scenes, and the stubbed Application.LoadLevel accepts only names found there. Menu and
 * Level create objects through Make, Add and At, hang them under their parents and fill the
 * scripts' public fields with the objects they need. Level first builds template objects for the
 * trap, shield item, enemies, chick and egg and hands them to World.Prefab. It then builds the UI,
 * spawners, chicken, cow and sleigh, which refer to those templates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The game's scenes, built in code as Unity's scene files would hold them: the objects that the
/// scripts look up or are wired with, their names, tags, children and Inspector values.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Builders are stored as methods and run only when their scene is loaded; a name missing
        // from this table cannot be loaded at all.
        World.Scenes["Main"] = Menu;
        // i from 1 to 5 gives Level1 to Level5, all mapped to the same builder, so the five scenes
        // get the same objects and Inspector values.
        for (int i = 1; i <= 5; i++)
        {
            World.Scenes["Level" + i] = Level;
        }
        // This scene is a single root object carrying its test script.
        World.Scenes["AddonsTestScene"] = () => Make("AddonsTestScene").AddComponent<AddonsTestScene>();
    }

    static void Menu()
    {
        GameObject root = Make("Main");
        Main main = root.AddComponent<Main>();
        root.AddComponent<AudioSource>();
        // Screen gives each screen a TweenAlpha of its own and hangs it directly under the Main
        // root.
        main.MainScreen = Screen("MainScreen", root);
        main.LevelScreen = Screen("LevelScreen", root);
        main.SettingsScreen = Screen("SettingsScreen", root);
        main.TutorialScreen = Screen("TutorialScreen", root);
        main.AlphaBlue = Screen("AlphaBlue", root);
        main.MainThemeMusic = Add<AudioSource>("MainThemeMusic", root);
        // These sit under SettingsScreen, so while that screen is inactive GameObject.Find cannot
        // reach them.
        main.MusicCheck = Make("MusicCheck", main.SettingsScreen);
        main.SfxCheck = Make("SfxCheck", main.SettingsScreen);
        main.LanguageList = Add<UIPopupList>("LanguageList", main.SettingsScreen);

        // Both arrays have one slot per level scene; index i holds Level(i+1). For example,
        // LevelList[0] is "Level1", and ScoreList[0] is the label on its child "Level1_Score".
        main.LevelList = new GameObject[5];
        main.ScoreList = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            string level = "Level" + (i + 1);
            GameObject entry = main.LevelList[i] = Make(level, main.LevelScreen);
            Make(level + "_Lock", entry);
            main.ScoreList[i] = Add<UILabel>(level + "_Score", entry);
            Make(level + "_Title", entry);
            Make(level + "_Picture", entry);
            // Only the start button gets a collider; Show marks it "collider off" once a script
            // disables it.
            Add<BoxCollider>(level + "_Start_Button", entry);
        }

        GameObject pages = Make("Pages", main.TutorialScreen);
        // Six pages, Page0 to Page5, become children of Pages and are stored in that order.
        main.TutorialPages = Enumerable.Range(0, 6).Select(i => Make("Page" + i, pages)).ToArray();
        Make("Background", main.TutorialScreen);
        Make("Title", main.TutorialScreen);
        Make("Next", main.TutorialScreen);
        // Back starts inactive, so Find("Back") gives null until something activates it.
        Make("Back", main.TutorialScreen).SetActive(false);

        Make("Addons").AddComponent<Addons>();
    }

    /// <summary>One layout for all five levels; UIObject starts before Traps, Coop and Enemies.</summary>
    static void Level()
    {
        // Make's third argument is the tag, so each template can be found by tag as well as by
        // name.
        GameObject trap = Make("Trap", null, "Trap");
        Trap trapScript = trap.AddComponent<Trap>();
        trapScript.TrapRight = Make("TrapRight", trap);
        trapScript.TrapLeft = Make("TrapLeft", trap);
        trapScript.SoundClap = trap.AddComponent<AudioSource>();
        trap.AddComponent<BoxCollider>();
        GameObject shieldItem = Make("ShieldItem", null, "ShieldItem");
        shieldItem.AddComponent<ShieldItem>();
        shieldItem.AddComponent<BoxCollider>();
        GameObject enemy = EnemyPrefab("Enemy");
        GameObject witch = EnemyPrefab("Witch");
        GameObject chick = Make("Chick", null, "Chick");
        // Chick and Egg share the Egg script, whose DestroyChick lowers STATICS.ACTIVEEGGCOUNT;
        // Coops raises that count once per chick it instantiates.
        chick.AddComponent<Egg>();
        chick.AddComponent<BoxCollider>();
        GameObject egg = Make("Egg", null, "Egg");
        egg.AddComponent<Egg>();
        new[] { trap, shieldItem, enemy, witch, chick, egg }.ToList().ForEach(p => World.Prefab(p));

        GameObject uiObject = Make("UIObject");
        UI ui = uiObject.AddComponent<UI>();
        ui.loader = Make("Loader", uiObject);
        // The loader starts hidden.
        ui.loader.SetActive(false);
        ui.GameConsole = Make("GameConsole", uiObject);
        ui.TopBar = Add<UISprite>("TopBar", ui.GameConsole);
        ui.TopBarCurrentScore = Add<UILabel>("TopBarCurrentScore", ui.GameConsole);
        ui.TopBarCurrentEnemyScore = Add<UILabel>("TopBarCurrentEnemyScore", ui.GameConsole);
        ui.TopBarPlayButton = Make("PlayButton", ui.GameConsole);
        ui.TopBarPauseButton = Make("PauseButton", ui.GameConsole);
        ui.GameResults = Make("GameResults", uiObject);
        ui.CurrentScore = Add<UILabel>("CurrentScore", ui.GameResults);
        ui.CurrentSubScore = Add<UILabel>("CurrentSubScore", ui.GameResults);
        ui.CurrentTotalScore = Add<UILabel>("CurrentTotalScore", ui.GameResults);
        ui.MaxScore = Add<UILabel>("MaxScore", ui.GameResults);
        ui.TotalScore = Add<UILabel>("TotalScore", ui.GameResults);
        Make("SubmitScore", ui.GameResults);
        ui.LBCountDown = Add<UILabel>("CountDown", uiObject);
        ui.RadarCanvas = Make("RadarCanvas", uiObject);
        ui.CountDownSound = Add<AudioSource>("CountDownSound", uiObject);

        Traps traps = Make("Traps").AddComponent<Traps>();
        traps.TrapCount = 1;
        traps.MyPeriod = 2;
        // The trap list holds both templates, the trap and the shield item.
        traps.TrapList = new List<GameObject> { trap, shieldItem };
        // At puts an object at height 0 at the given x and z, here the corners (-20, -20), (-20,
        // 20) and (20, -20).
        At(Make("PlaneXStart"), -20f, -20f);
        At(Make("PlaneZStart"), -20f, 20f);
        At(Make("PlaneXEnd"), 20f, -20f);

        // Coops turns MyPeriod into its timer interval in Awake, so 2 means a new batch of three
        // chicks can come every 2000 ms.
        Coops coop = At(Make("Coop"), -15f, 15f).AddComponent<Coops>();
        coop.Chick = chick;
        coop.EggCount = 3;
        coop.MyPeriod = 2;
        Enemies enemies = Make("Enemies").AddComponent<Enemies>();
        enemies.EnemyList = new List<GameObject> { enemy, witch };
        // The chained assignments set both the start value and the current value, giving one enemy
        // per wave and a 6000 ms timer in Enemies.
        enemies.EnemyStartCount = enemies.EnemyCount = 1;
        enemies.TimeStartPeriod = enemies.TimePeriod = 6;
        // The three spawn points share a name and are meant to be found by tag; Find("SpawnPoint")
        // would return only the first.
        At(Make("SpawnPoint", null, "SpawnPoint"), -20f, 0f);
        At(Make("SpawnPoint", null, "SpawnPoint"), 20f, 0f);
        At(Make("SpawnPoint", null, "SpawnPoint"), 0f, 20f);

        GameObject feedBox = At(Make("FeedBox"), 15f, -15f);
        FeedBoxScript feed = feedBox.AddComponent<FeedBoxScript>();
        // FeedBox is wired to the roots of the coop, the enemy spawner and the UI, not to their
        // scripts.
        feed.Coop = coop.gameObject;
        feed.Enemies = enemies.gameObject;
        feed.UIObject = uiObject;
        feed.SoundChickIn = feedBox.AddComponent<AudioSource>();
        feedBox.AddComponent<BoxCollider>();

        // The "Chicken" tag is what Enemy.Start searches for when an enemy has no Target set.
        GameObject chickenObject = Make("Chicken", null, "Chicken");
        Chicken chicken = chickenObject.AddComponent<Chicken>();
        chickenObject.AddComponent<ChickenAnimator>();
        chickenObject.AddComponent<Animator>();
        chickenObject.AddComponent<BoxCollider>();
        chicken.SoundMainTheme = Add<AudioSource>("SoundMainTheme", chickenObject);
        chicken.SoundAscent = Add<AudioSource>("SoundAscent", chickenObject);
        chicken.SoundDescent = Add<AudioSource>("SoundDescent", chickenObject);
        chicken.ChickenOriginalMesh = Make("ChickenMesh", chickenObject);
        chicken.Shield = Make("Shield", chickenObject);
        Shield shield = chicken.Shield.AddComponent<Shield>();
        shield.ShieldMesh = Make("ShieldMesh", chicken.Shield);
        shield.ChickenOriginalMesh = chicken.ChickenOriginalMesh;
        chicken.Shield.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // With the shield inactive at the start, Chicken.OnTriggerEnter treats an enemy contact as
        // the end of the game.
        chicken.Shield.SetActive(false);

        Arrow arrow = Make("Arrow").AddComponent<Arrow>();
        arrow.Quad = Make("Quad", arrow.gameObject);
        arrow.Target = feedBox.transform;

        GameObject cowObject = At(Make("Cow"), 10f, 10f);
        Cow cow = cowObject.AddComponent<Cow>();
        cow.Idle = Make("Idle", cowObject);
        cow.Walk = Make("Walk", cowObject);
        cow.Run = Make("Run", cowObject);
        cow.Eat = Make("Eat", cowObject);
        // Only the Idle child stays active; Walk, Run and Eat start hidden.
        new[] { cow.Walk, cow.Run, cow.Eat }.ToList().ForEach(o => o.SetActive(false));
        cowObject.AddComponent<NavMeshAgent>();
        cowObject.AddComponent<BoxCollider>();
        // Passing a null parent makes a root object, and the collider goes on the same object as
        // the script, so contacts reach it.
        Add<ScareCrow>("ScareCrow", null).gameObject.AddComponent<BoxCollider>();
        Add<FieldScript>("Field", null).gameObject.AddComponent<BoxCollider>();
        Add<TreeKiller>("Tree", null).gameObject.AddComponent<BoxCollider>();

        // The sleigh starts at z = -105; its drop points are placed at z = -30 and z = 30 through
        // their own positions.
        GameObject sleighObject = At(Make("Sleigh"), 0f, -105f);
        Sleigh sleigh = sleighObject.AddComponent<Sleigh>();
        sleighObject.AddComponent<BoxCollider>();
        sleigh.Stag1 = Stag("Stag1", sleighObject);
        sleigh.Stag2 = Stag("Stag2", sleighObject);
        sleigh.Stag3 = Stag("Stag3", sleighObject);
        sleigh.Stag4 = Stag("Stag4", sleighObject);
        sleigh.SantaLaugh = Add<AudioSource>("SantaLaugh", sleighObject);
        sleigh.Bells = Add<AudioSource>("Bells", sleighObject);
        // Items the sleigh drops are templates: an enemy, an egg and a shield item.
        sleigh.ItemsArray = new[] { enemy, egg, shieldItem };
        sleigh.EnemiesObject = enemies.gameObject;
        sleigh.DropStartPoint = At(Make("DropStartPoint", sleighObject), 0f, -30f).transform;
        sleigh.DropEndPoint = At(Make("DropEndPoint", sleighObject), 0f, 30f).transform;
        sleigh.RandomPoints = new List<float>();
        sleigh.Speed = 5;
        sleigh.TimePeriod = 3;
    }

    static GameObject EnemyPrefab(string name)
    {
        // The name doubles as the tag, so the two enemy kinds are tagged "Enemy" and "Witch".
        GameObject enemy = Make(name, null, name);
        enemy.AddComponent<Enemy>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<BoxCollider>();
        return enemy;
    }

    static GameObject Stag(string name, GameObject parent)
    {
        // Each stag is a child object carrying both a Deer script and an Animator.
        GameObject stag = Add<Deer>(name, parent).gameObject;
        stag.AddComponent<Animator>();
        return stag;
    }

    static GameObject Screen(string name, GameObject parent)
    {
        return Add<TweenAlpha>(name, parent).gameObject;
    }

    /// <summary>
    /// Add returns the new component, not its object; callers use .gameObject to get the object
    /// back.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject At(GameObject gameObject, float x, float z)
    {
        gameObject.transform.position = new Vector3(x, 0f, z);
        return gameObject;
    }

    /// <summary>
    /// The default tag is "Untagged". A null parent calls SetParent(null), which leaves the object
    /// at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }
}
