// One test for each job of shared/JOBS.md, then the rules they rest on, played through the start's scenes
// and commands as a user would.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics (StaticClass, PlayerPrefs, Time, Engine), which is why the
/// tests run one at a time. Each test gets a new instance whose constructor resets that state and
/// reloads the menu.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Debug.Log, the Android stub's calls and OpenURL all write to the console. Tests search this
    /// text for lines such as "currentActivity.Move()".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        StaticClass.levelIndex = 1;
        StaticClass.carsdestroyed = 0;
        Time.timeScale = 1;
        MoveBehaviour.pantherattack = false;
        Engine.quit = false;
        // The console is redirected before the load, so anything printed while the menu wakes and
        // starts is captured. Run(0) then runs one frame so every script's Start has run.
        Console.SetOut(output);
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Run(0);
    }

    /// <summary>
    /// Through Program.Execute, each command but wait runs one frame, and a scene load adds one
    /// more.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    static GameObject Find(string name) => Engine.Find(name);
    /// <summary>
    /// This reads activeInHierarchy, so a child of a hidden screen counts as off even when it is
    /// active itself.
    /// </summary>
    static bool On(string name) => Find(name).activeInHierarchy;
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static bool Locked(string slot) => Find(slot).transform.GetChild(0).gameObject.activeSelf;

    /// <summary>
    /// The game needs 3 s of loading, and then the level stands paused on its objective until
    /// ObjectiveOK.
    /// </summary>
    static void Play(int level) => Do("Menu OnLevelButton " + level, "wait 3", "GameMenu OnButton ObjectiveOK");

    [Fact]
    public void MainMenuButtons()
    {
        // Play also calls the Android activity's Move, which the stub prints.
        Do("Menu OnButton Play");
        Assert.True(On("CharacterScreen") && !On("MainMenu"));
        Assert.Contains("currentActivity.Move()", output.ToString());
        Do("CharacterScreen OnButton Back", "Menu OnButton Settings");
        Assert.True(On("MainMenu") && On("Settings"));
        Do("Menu OnButton Cross", "Menu OnButton ControlGuide");
        Assert.True(!On("Settings") && On("ControlGuide"));
        Do("Menu OnButton ControlGuideOK", "Menu OnButton Exit");
        Assert.True(!On("ControlGuide") && On("ExitScreen"));
        Do("Menu OnButton No");
        // RateUs and MoreGames are checked only to leave the visible screen unchanged.
        var screen = Program.Screen();
        Do("Menu OnButton RateUs", "Menu OnButton MoreGames");
        Assert.Equal(screen, Program.Screen());
        Do("Menu OnButton Exit", "Menu OnButton Yes");
        // Yes reaches Application.Quit, which sets Engine.quit in the stub.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsSlidersAndReset()
    {
        // Each slider command sets the value and runs one frame. By then the menu has copied both
        // values into StaticClass and the music value into all three AudioSources.
        Do("slider MusicSlider 0.2", "slider SensitivitySlider 0.7");
        Assert.Equal((0.2f, 0.7f), (StaticClass.music, StaticClass.sensitivity));
        foreach (var name in new[] { "Menu", "CharacterScreen", "MainCamera" })
            Assert.Equal(0.2f, Find(name).GetComponent<AudioSource>().volume);
        Do("Menu OnButton Reset");
        Assert.Equal((0.5f, 0.5f), (StaticClass.music, StaticClass.sensitivity));
    }

    [Fact]
    public void BackKeyStepsBack()
    {
        // The back key steps back one screen at a time. From the main menu it opens the exit
        // screen, from the character screen it returns to the main menu, and from the levels it
        // returns to the character screen with its preview.
        Do("back");
        Assert.True(On("ExitScreen"));
        Do("Menu OnButton No", "Menu OnButton Play", "back");
        Assert.True(On("MainMenu") && !On("CharacterScreen"));
        Do("Menu OnButton Play", "CharacterScreen OnButton Next", "back");
        Assert.True(On("CharacterScreen") && On("CharacterPreview") && !On("LevelScreen"));
    }

    [Fact]
    public void BrowsingCharacters()
    {
        // The prefs are set before Play, so the character screen reads them when it opens.
        PlayerPrefs.SetInt("CharactersUnlocked", 2);
        PlayerPrefs.SetInt("CurrentCash", 250);
        Do("Menu OnButton Play", "CharacterScreen OnButton NextCharacter");
        // With two characters unlocked, the locks of slots 1 and 2 are hidden and slot 3 stays
        // locked.
        Assert.True(!Locked("Slot1") && !Locked("Slot2") && Locked("Slot3"));
        Assert.Equal("250", Find("Coins").GetComponent<Text>().text);
        Assert.True(On("Character2") && On("NextButton"));
        Do("CharacterScreen OnButton NextCharacter");
        // Browsing goes 1 → 2 → 3 → 1, and the Next button hides on character 3 because only two
        // are unlocked.
        Assert.True(On("Character3") && !On("NextButton"));
        Do("CharacterScreen OnButton NextCharacter");
        Assert.True(On("Character1") && !On("Character3") && On("NextButton"));
        Do("CharacterScreen OnButton NextCharacter", "CharacterScreen OnButton Back", "Menu OnButton Play");
        // Leaving and reopening the screen shows Character1 again, not the last one browsed.
        Assert.True(On("Character1") && !On("Character2"));
    }

    [Fact]
    public void PreviousHidesNextOnLockedCharacters()
    {
        // With nothing unlocked, Previous wraps from 1 to 3, and only character 1 shows Next.
        Do("Menu OnButton Play", "CharacterScreen OnButton PreviousCharacter");
        Assert.True(On("Character3") && !On("NextButton"));
        Do("CharacterScreen OnButton PreviousCharacter");
        Assert.True(On("Character2") && !On("NextButton"));
        Do("CharacterScreen OnButton PreviousCharacter");
        Assert.True(On("Character1") && On("NextButton"));
    }

    [Fact]
    public void BuyingCharacters()
    {
        PlayerPrefs.SetInt("CurrentCash", 1600);
        // Traced from the asserts: buying 1 costs 500 (1600 → 1100) and sets 2 unlocked, and
        // buying 2 costs 1000 (1100 → 100) and sets 3.
        Do("Menu OnButton Play", "CharacterScreen OnBuy 1");
        Assert.Equal((1100, 2), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
        Assert.False(Locked("Slot2"));
        Do("CharacterScreen OnBuy 2");
        Assert.Equal((100, 3), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
        Assert.False(Locked("Slot3") || On("LowCash"));
    }

    [Fact]
    public void BuyingNeverLowersTheUnlockCount()
    {
        PlayerPrefs.SetInt("CharactersUnlocked", 3);
        PlayerPrefs.SetInt("CurrentCash", 500);
        // With 3 already unlocked, buying 1 still takes its 500 but leaves the count at 3.
        Do("Menu OnButton Play", "CharacterScreen OnBuy 1");
        Assert.Equal((0, 3), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
    }

    /// <summary>
    /// Cash of 499 and 999 falls one short of the prices above, and id 3 is refused even with 5000.
    /// In each case nothing is spent or unlocked.
    /// </summary>
    [Theory]
    [InlineData(1, 499)]
    [InlineData(2, 999)]
    [InlineData(3, 5000)]
    public void LowCashOrUnknownSlotShowsTheNotice(int id, int cash)
    {
        PlayerPrefs.SetInt("CurrentCash", cash);
        Do("Menu OnButton Play", "CharacterScreen OnBuy " + id);
        Assert.Equal((cash, 0), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
        Assert.True(On("LowCash"));
        // The notice stays up 2 s: still on after 1.9 s and gone after 0.1 s more.
        Do("wait 1.9");
        Assert.True(On("LowCash"));
        Do("wait 0.1");
        Assert.False(On("LowCash"));
    }

    [Fact]
    public void ChoosingACharacterOpensTheLevels()
    {
        PlayerPrefs.SetInt("CharactersUnlocked", 2);
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        Do("Menu OnButton Play", "CharacterScreen OnButton NextCharacter", "CharacterScreen OnButton Next");
        // characterIndex is 1-based, so the second character gives 2.
        Assert.Equal(2, StaticClass.characterIndex);
        Assert.True(On("LevelScreen") && !On("CharacterScreen") && !On("CharacterPreview"));
        // With 3 levels unlocked, Level3's Lock (child 1) is hidden and Level4's is shown.
        Assert.False(Find("Level3").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Find("Level4").transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void PickingALevelLoadsTheGameAfterThreeSeconds()
    {
        Do("Menu OnButton Play", "CharacterScreen OnButton Next", "Menu OnButton LevelBack");
        Assert.True(On("CharacterScreen") && On("CharacterPreview") && !On("LevelScreen"));
        // Game3 only sets the level index, while OnLevelButton also shows Loading and loads the
        // game 3 s later.
        Do("Menu OnButton Game3");
        Assert.Equal(3, StaticClass.levelIndex);
        Do("Menu OnLevelButton 5", "wait 2.9");
        Assert.Equal(("Menu", 5), (Engine.scene, StaticClass.levelIndex));
        Assert.True(On("Loading"));
        Do("wait 0.1");
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void LevelNextPlaysTheCurrentLevel()
    {
        // The constructor's levelIndex of 1 is what makes LevelNext play level 1 here.
        Do("Menu OnButton Play", "CharacterScreen OnButton Next", "Menu OnButton LevelNext");
        Assert.True(On("Loading") && !On("LevelScreen"));
        Do("wait 3");
        Assert.True(On("Level1"));
    }

    [Fact]
    public void RewardedVideoPaysCoins()
    {
        Do("Menu RewardVideoFunction");
        Assert.Contains("currentActivity.Reward()", output.ToString());
        // RewardCoins adds 100 to cash that starts at 0.
        Do("Menu RewardCoins");
        Assert.Equal(100, Pref("CurrentCash"));
    }

    [Fact]
    public void EmailUsOpensAnEscapedMailtoLink()
    {
        Do("Menu EmailUs");
        var url = output.ToString();
        // Spaces must come out as %20 and not '+', and the slash in the subject as %2f.
        Assert.Contains("OpenURL mailto:feedback@studio.example?subject=FEEDBACK%2fSUGGESTION&body=Please%20Enter%20your%20message%20here", url);
        // The device model is escaped into the body, so this compares it with Uri.EscapeDataString
        // of the same model.
        Assert.Contains("Model%3a%20" + Uri.EscapeDataString(SystemInfo.deviceModel), url);
        Assert.DoesNotContain("+", url);
    }

    [Fact]
    public void LevelStartsPausedOnItsObjective()
    {
        // After loading, level 7 waits with time stopped. Its objective text has the car clause,
        // only Level7 is active, and the player stands at its spawn, x = 70.
        Do("Menu OnLevelButton 7", "wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Level 7: wreck the cars, then drop the goat's food", Find("Objective").GetComponent<Text>().text);
        Assert.True(On("Level7") && !On("Level6") && !On("Level8"));
        Assert.Equal(70, Find("Player").transform.position.x);
        Do("GameMenu OnButton ObjectiveOK");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("ObjectiveScreen"));
    }

    [Fact]
    public void InGameMenu()
    {
        Play(2);
        Do("GameMenu OnButton Pause");
        Assert.True(Time.timeScale == 0 && On("PauseMenu"));
        // The sliders are moved while paused. After Resume, the camera's vertical speed is 1 for
        // sensitivity 0.25, and the game menu plays at volume 0.3.
        Do("slider SensitivitySlider 0.25", "slider MusicSlider 0.3", "GameMenu OnButton Resume");
        Assert.True(Time.timeScale == 1 && !On("PauseMenu"));
        Assert.Equal(1f, Find("MainCamera").GetComponent<ThirdPersonOrbitCamBasic>().verticalAimingSpeed);
        Assert.Equal(0.3f, Find("GameMenu").GetComponent<AudioSource>().volume);
        StaticClass.carsdestroyed = 3;
        // Restart calls the Android Reward1, keeps level 2, zeroes the car count and shows the
        // objective again.
        Do("GameMenu OnButton Restart");
        Assert.Contains("currentActivity.Reward1()", output.ToString());
        Assert.Equal((2, 0), (StaticClass.levelIndex, StaticClass.carsdestroyed));
        Assert.True(On("ObjectiveScreen"));
        Do("GameMenu OnButton Next");
        Assert.True(On("Level3"));
        Do("GameMenu OnButton MainMenu");
        // Going back to the menu sets timeScale back to 1.
        Assert.Equal(("Menu", 1f), (Engine.scene, Time.timeScale));
    }

    [Fact]
    public void NextAfterLevelTenGoesToTheMenu()
    {
        Play(10);
        Do("GameMenu OnButton Next");
        // There is no level 11, so Next loads the menu and leaves levelIndex at 10.
        Assert.Equal(("Menu", 10), (Engine.scene, StaticClass.levelIndex));
    }

    [Fact]
    public void AttacksOnPedestriansCarsAndTrees()
    {
        Play(4);
        // Level 4 is a car level. With attack on, the pedestrian shows blood and loses its tag at
        // once, while the destructible car is counted and hidden only 2 s after the hit.
        Do("attack on", "touch Player Pedestrian", "touch Player DestructibleCar", "wait 1.9");
        Assert.True(On("Blood") && On("DestructibleCar"));
        Assert.NotEqual("Pedestrians", Find("Pedestrian").tag);
        Do("wait 0.1");
        Assert.Equal(1, StaticClass.carsdestroyed);
        Assert.False(On("DestructibleCar"));
        // A plain Car touched after waiting counts too (2), and so does another after 5 s more
        // (3).
        Do("wait 3", "touch Player Car", "touch Player Tree");
        Assert.Equal(2, StaticClass.carsdestroyed);
        Do("wait 5", "touch Player Car");
        Assert.Equal(3, StaticClass.carsdestroyed);
        // The scene builds the tree with no Rigidbody, so one was added by the touch above, with
        // mass 1. A second touch leaves the mass the test set.
        var tree = Find("Tree").GetComponent<Rigidbody>();
        Assert.Equal(1, tree.mass);
        tree.mass = 5;
        Do("touch Player Tree");
        Assert.Equal(5, tree.mass);
    }

    [Fact]
    public void NoKillWithoutAttackAndNoCarCountOffTheCarLevels()
    {
        // Level 5 has no car clause and attack stays off, so neither the kill nor the car count
        // happens.
        Play(5);
        Do("touch Player Pedestrian", "touch Player Car");
        Assert.False(On("Blood"));
        Assert.Equal(0, StaticClass.carsdestroyed);
    }

    [Fact]
    public void DroppingTheFoodWinsFiveSecondsLater()
    {
        Play(3);
        // Touching the goat moves the food to the ground at once. The win comes 5 s later, at 4.9
        // s not yet and at 5.0 s yes.
        Do("touch Player Goat", "wait 4.9");
        Assert.True(!On("FoodOnGoat") && On("GroundFood") && !On("LevelWin"));
        Do("wait 0.1");
        Assert.True(On("LevelWin") && Time.timeScale == 0);
        // Winning level 3 pays 100 and raises LevelsUnlocked to 4. It also stops time and sets
        // Customs to "4".
        Assert.Equal((100, 4), (Pref("CurrentCash"), Pref("LevelsUnlocked")));
        Assert.Equal("4", Find("Customs").GetComponent<Text>().text);
    }

    /// <summary>
    /// Level 10 leaves 0 unlocked at 0 and level 3 leaves 8 at 8, with 100 paid each time.
    /// </summary>
    [Theory]
    [InlineData(10, 0, 0)]
    [InlineData(3, 8, 8)]
    public void WinNeverLowersTheLevelsUnlocked(int level, int unlocked, int after)
    {
        PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
        Play(level);
        Do("touch Player Goat", "wait 5");
        Assert.Equal((100, after), (Pref("CurrentCash"), Pref("LevelsUnlocked")));
    }

    [Fact]
    public void StoppedTimeHoldsTheWin()
    {
        // Level 1 waits on its objective with time stopped, so the 6 s added nothing. After OK, 1
        // s passes, the pause holds another 6 s, and 4 s after Resume the 5 s are reached.
        Do("Menu OnLevelButton 1", "wait 3", "touch Player Goat", "wait 6");
        Assert.False(On("LevelWin"));
        Do("GameMenu OnButton ObjectiveOK", "wait 1", "GameMenu OnButton Pause", "wait 6");
        Assert.False(On("LevelWin"));
        Do("GameMenu OnButton Resume", "wait 4");
        Assert.True(On("LevelWin"));
    }

    [Fact]
    public void FailZoneShowsGameOverOnce()
    {
        Play(1);
        // The fail zone shows GameOver and stops time.
        Do("touch Player FailZone");
        Assert.True(On("GameOver") && Time.timeScale == 0);
        // A second touch after Resume does not stop time again.
        Do("GameMenu OnButton Resume", "touch Player FailZone");
        Assert.Equal(1, Time.timeScale);
    }
}
