// The two scenes that the scripts load, built as Unity would load them from the editor: a GameObject for
// each screen, button and thing (no art), with the scripts' public fields wired.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Both builders must be registered before Engine.Load is called with their names; Program.Main
    /// and the test constructor call this first.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Game", Game);
    }

    /// <summary>
    /// A new GameObject starts active, so SetActive(true) returns at once and wakes nothing.
    /// Scripts added after Make are woken later, by Engine.Load enabling the roots once the builder
    /// returns. SetActive(false) only marks the object, so its scripts first wake when a script
    /// turns it on. A null parent makes a root, and a null tag keeps Untagged.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.tag = tag ?? g.tag;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Every slider starts at 0.5. That is also the value the settings Reset is tested to restore.
    /// </summary>
    static GameObject Slider(string name, GameObject parent)
    {
        var g = Make(name, parent);
        g.AddComponent<Slider>().value = 0.5f;
        return g;
    }

    /// <summary>
    /// The Collider is what lets the touch command find the object; without it Program.Find prints
    /// that it has no Collider.
    /// </summary>
    static GameObject Thing(string name, string tag = null)
    {
        var g = Make(name, tag: tag);
        g.AddComponent<Collider>();
        return g;
    }

    static void Menu()
    {
        // One clip is shared by the menu and the character screen. Each of them also gets its own
        // AudioSource, as does the camera, and the settings test checks the volume of all three.
        var click = new AudioClip { name = "Click" };
        Make("MainCamera", tag: "MainCamera").AddComponent<AudioSource>();
        var menu = Make("Menu").AddComponent<MenuSceneHandler>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.buttonSound = click;
        menu.mainMenu = Make("MainMenu");
        menu.mainMenu.AddComponent<AudioSource>();
        menu.WatchVideo = Make("WatchVideo", menu.mainMenu);
        menu.exitScreen = Make("ExitScreen", active: false);
        menu.settings = Make("Settings", active: false);
        menu.musicSlider = Slider("MusicSlider", menu.settings);
        menu.sensitivitySlider = Slider("SensitivitySlider", menu.settings);
        menu.controlGuide = Make("ControlGuide", active: false);
        // The preview is wired into both MenuSceneHandler and CharacterSelectionHandler, so either
        // one can show or hide the same object.
        var preview = menu.characterPreview = Make("CharacterPreview");

        var screen = menu.characterScreen = Make("CharacterScreen", active: false);
        screen.AddComponent<AudioSource>();
        var characters = screen.AddComponent<CharacterSelectionHandler>();
        characters.buttonSound = click;
        characters.mainMenu = menu.mainMenu;
        characters.characterPreview = preview;
        // Three characters under the preview, and only Character1 starts active.
        characters.characters = Enumerable.Range(1, 3).Select(i => Make("Character" + i, preview, i == 1)).ToArray();
        // Each slot gets Lock1 to Lock3 as children in that order, so the tests' Locked helper
        // reads child 0, Lock1.
        characters.characterProperties = Enumerable.Range(1, 3).Select(i =>
        {
            var slot = Make("Slot" + i, screen);
            for (int j = 1; j <= 3; j++) Make("Lock" + j, slot);
            return slot;
        }).ToArray();
        characters.coins = Make("Coins", screen);
        characters.coins.AddComponent<Text>();
        characters.nextButton = Make("NextButton", screen);
        // LowCash starts hidden. LowCashHandler wakes only when a script turns it on.
        characters.lowCoins = Make("LowCash", screen, false);
        characters.lowCoins.AddComponent<LowCashHandler>();

        // The chained assignment hands the same level screen to the menu handler and to the
        // character handler.
        var levels = menu.levelScreen = characters.levelScreen = Make("LevelScreen", active: false);
        // Each of the ten level buttons has Number as child 0 and Lock as child 1, the index the
        // tests read.
        levels.AddComponent<LevelSelectionHandler>().levels = Enumerable.Range(1, 10).Select(i =>
        {
            var button = Make("Level" + i, levels);
            Make("Number", button);
            Make("Lock", button);
            return button;
        }).ToArray();
        // The same Loading object is shared by the menu and the character screen.
        menu.loading = characters.loadingScreen = Make("Loading", active: false);
        menu.loading.AddComponent<LoadingHandler>();
    }

    /// <summary>
    /// Only these level numbers get the car clause in their objective text; for example i = 7 gives
    /// "Level 7: wreck the cars, then drop the goat's food".
    /// </summary>
    static readonly int[] carLevels = { 4, 7, 8, 10 };

    static void Game()
    {
        // Only this camera carries ThirdPersonOrbitCamBasic, whose aiming speed Program.Show
        // prints.
        var camera = Make("MainCamera", tag: "MainCamera");
        camera.AddComponent<ThirdPersonOrbitCamBasic>();
        camera.AddComponent<AudioSource>();
        var menu = Make("GameMenu").AddComponent<GameMenuHandler>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.pauseMenu = Make("PauseMenu", active: false);
        menu.music = Slider("MusicSlider", menu.pauseMenu);
        menu.sensitivity = Slider("SensitivitySlider", menu.pauseMenu);
        menu.objectiveScreen = Make("ObjectiveScreen", active: false);

        // The player is tagged Player and carries DogAttackHandler. Each LevelStartHandler below
        // holds it as myplayer.
        var player = Thing("Player", "Player");
        player.AddComponent<DogAttackHandler>();
        var master = Make("LevelMaster", tag: "Levels").AddComponent<LevelMasterHandler>();
        master.objectiveScreen = menu.objectiveScreen;
        master.objectiveStatement = Make("Objective", menu.objectiveScreen).AddComponent<Text>();
        // Level 5 is not in carLevels and gives "Level 5: drop the goat's food".
        master.objectiveStatements = Enumerable.Range(1, 10).Select(i => $"Level {i}: "
            + (carLevels.Contains(i) ? "wreck the cars, then " : "") + "drop the goat's food").ToArray();
        master.levelWin = Make("LevelWin", active: false);
        master.customs = Make("Customs", master.levelWin).AddComponent<Text>();
        master.levels = Enumerable.Range(1, 10).Select(i =>
        {
            // Ten inactive levels under LevelMaster, each with a Spawn child at x = 10 × i. For
            // example, level 7 spawns at (70, 0, 0).
            var level = Make("Level" + i, master.gameObject, false);
            var start = level.AddComponent<LevelStartHandler>();
            start.myplayer = player;
            start.playerposition = Make("Spawn", level).transform;
            start.playerposition.position = new Vector3(10 * i, 0, 0);
            return level;
        }).ToArray();

        // The Blood child starts hidden under the pedestrian tagged Pedestrians.
        var pedestrian = Thing("Pedestrian", "Pedestrians");
        pedestrian.AddComponent<PadestrianHandler>();
        Make("Blood", pedestrian, false);
        // Both cars are tagged car, but only DestructibleCar has ObjectDestruction. The Tree gets
        // a Collider and no Rigidbody.
        Thing("Car", "car");
        Thing("DestructibleCar", "car").AddComponent<ObjectDestruction>();
        Thing("Tree", "tree");
        // The goat has no tag. The food on it starts shown and the ground food hidden.
        var goat = Thing("Goat").AddComponent<dropfood>();
        goat.foodongoat = Make("FoodOnGoat", goat.gameObject);
        goat.groundfood = Make("GroundFood", goat.gameObject, false);
        // GameOver is an inactive root, handed to levelfail to show.
        Thing("FailZone").AddComponent<levelfail>().gameover = Make("GameOver", active: false);
    }
}
