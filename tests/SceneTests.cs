// The scenes played through the host as it joins the scripts: boot, menus, story, tutorial,
// level select and the levels.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// The first three cases each expect their own main menu layout. 1280x800 has a ratio of 1.6
    /// and is expected to get the 800x480 layout (about 1.67) rather than 960x640 (1.5). The square
    /// 640x640 matches no layout, so the loaded level must stay Boot.
    /// </summary>
    [Theory]
    [InlineData(800, 480, "MainMenu800x480")]
    [InlineData(960, 640, "MainMenu960x640")]
    [InlineData(1024, 768, "MainMenu1024x768")]
    [InlineData(1280, 800, "MainMenu800x480")]
    [InlineData(640, 640, "Boot")]
    public void BootPicksTheLayoutByAspectRatio(int width, int height, string scene)
    {
        Play.Boot(width, height);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuNavigatesAndOpensTheWebAddress()
    {
        Host host = Play.MainMenu();
        // Play.Capture returns what the action prints, so the web button is checked by its printed
        // url line rather than by a change of scene.
        string printed = Play.Capture(() => Play.Tap(host, "ButtonWeb"));
        Assert.Contains("url: http://studio.example/games", printed);

        // The help button loads the tutorial. A fresh main menu host is then needed before the
        // play button can be tried.
        Play.Tap(host, "ButtonHelp");
        Assert.Equal("Tutorial800x480", Application.loadedLevelName);

        host = Play.MainMenu();
        Play.Tap(host, "ButtonPlay");
        Assert.Equal("Story800x480", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuTogglesSoundAndShowsCreditsThatScrollAndClose()
    {
        Host host = Play.MainMenu();
        // Each sound button shows the state it switches away from. Tapping ButtonSoundOn turns
        // sound off and disables the scene's audio, and ButtonSoundOff turns it back on and puts
        // ButtonSoundOn back on screen.
        Play.Tap(host, "ButtonSoundOn");
        Assert.False(AppData.SoundEnabled);
        Assert.False(host.Find<SceneGUI>().audio.enabled);
        Play.Tap(host, "ButtonSoundOff");
        Assert.True(AppData.SoundEnabled);
        Assert.True(Play.Drawn("ButtonSoundOn"));

        Play.Tap(host, "ButtonCredits");
        // Two frames are drawn so the "Game Design" label can be compared across them; a smaller y
        // on the second frame means the credits scroll upward. The menu background stays hidden
        // while the credits are open.
        host.Frame();
        float top = GUI.Calls.Single(c => c.Text == "Game Design").Rect.y;
        host.Frame();
        Assert.True(GUI.Calls.Single(c => c.Text == "Game Design").Rect.y < top);
        Assert.True(Play.Drawn("Our Players"));
        Assert.False(Play.Drawn("MainMenuBG"));

        // A tap anywhere closes the credits. After one frame the background is back and the level
        // name is unchanged, so closing does not load another scene.
        host.Tap(10, 10);
        host.Frame();
        Assert.True(Play.Drawn("MainMenuBG"));
        Assert.Equal("MainMenu800x480", Application.loadedLevelName);
    }

    [Fact]
    public void StoryShowsItsPicturesWithCaptionsThenTheLevelSelect()
    {
        Host host = Play.MainMenu();
        Play.Tap(host, "ButtonPlay");
        host.Frame();
        Assert.True(Play.Drawn("Story01"));
        Assert.Contains(GUI.Calls, c => c.Text.StartsWith("One day Tonty and Monty"));

        // The loop runs 15 * 30 = 450 frames, by which point the third picture and its caption
        // must be on screen.
        for (int i = 0; i < 15 * 30; i++)
        {
            host.Frame();
        }
        Assert.True(Play.Drawn("Story03"));
        Assert.Contains(GUI.Calls, c => c.Text.StartsWith("Now Tonty will have to rescue Monty"));
        // Runs at most 150 more frames and stops as soon as the level changes, so the story must
        // hand over to the level select by itself within that count.
        for (int i = 0; i < 5 * 30 && Application.loadedLevelName == "Story800x480"; i++)
        {
            host.Frame();
        }
        Assert.Equal("LevelSelect800x480", Application.loadedLevelName);

        host = Play.MainMenu();
        Play.Tap(host, "ButtonPlay");
        // A single tap during the story skips straight to the level select.
        host.Tap(10, 10);
        Assert.Equal("LevelSelect800x480", Application.loadedLevelName);

        // Booting at 960x640 gives the larger layout. After the same 450 frames, the last caption
        // must be drawn with a non-empty rect at that size.
        host = Play.Boot(960, 640);
        host.Frame();
        Play.Tap(host, "ButtonPlay");
        for (int i = 0; i < 15 * 30; i++)
        {
            host.Frame();
        }
        Assert.Contains(GUI.Calls, c => c.Text.StartsWith("Now Tonty") && c.Rect.width > 0 && c.Rect.height > 0);
    }

    [Fact]
    public void TutorialTurnsItsPagesAndGoesBackWhereItCameFrom()
    {
        Host host = Play.MainMenu();
        Play.Tap(host, "ButtonHelp");
        host.Frame();
        Assert.True(Play.Drawn("Tutorial01"));
        // Each tap turns one tutorial page. The tap after the third page returns to the main menu
        // the tutorial was opened from.
        host.Tap(10, 10);
        Assert.True(Play.Drawn("Tutorial02"));
        host.Tap(10, 10);
        Assert.True(Play.Drawn("Tutorial03"));
        host.Tap(10, 10);
        Assert.Equal("MainMenu800x480", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectShowsProgressLocksLevelsShowsQuestsAndLoads()
    {
        // Seeds saved values as tab-separated key and value strings: best scores of 120 for Mix
        // and 55 for Pineapple, two objectives done in Mix, and NextUnlockedLevelId set to 1.
        Host host = Play.MainMenu("HighScoreInLevelMix\t120", "HighScoreInLevelPineapple\t55",
            "NumberCompletedObjectiveInMix\t2", "NextUnlockedLevelId\t1");
        Play.Tap(host, "ButtonPlay");
        host.Tap(10, 10);
        host.Frame();
        // Each best score is drawn under its level at x 40 and x 190. Their sum, 120 + 55 = 175,
        // is drawn as the total at x 600.
        Assert.Contains(GUI.Calls, c => c.Text == "120" && c.Rect.x == 40);
        Assert.Contains(GUI.Calls, c => c.Text == "55" && c.Rect.x == 190);
        Assert.Contains(GUI.Calls, c => c.Text == "175" && c.Rect.x == 600);
        Assert.Equal(60, Play.Draws("Star03").Single().Rect.x);
        // With NextUnlockedLevelId at 1, the test expects three level icons to carry a lock.
        Assert.Equal(3, Play.Draws("LevelLock").Count);

        // A tap at (400, 170) must neither load a level nor show the loading text.
        host.Tap(400, 170);
        host.Frame();
        Assert.Equal("LevelSelect800x480", Application.loadedLevelName);
        Assert.DoesNotContain(GUI.Calls, c => c.Text == "Loading...");

        // A tap at (250, 300) shows the quest lines for that level, one of which is checked here.
        host.Tap(250, 300);
        Assert.Contains(GUI.Calls, c => c.Text == " * Splash first 4 fruits");

        // Holding on the Pineapple icon shows "Loading...", but only the release loads the level.
        host.Hold(250, 170);
        Assert.Contains(GUI.Calls, c => c.Text == "Loading...");
        host.Release();
        Assert.Equal("PineappleLevel800x480", Application.loadedLevelName);
    }

    [Fact]
    public void AStoneSplashesAThrownFruitAndTheHudCounts()
    {
        Host host = Play.Level(0);
        SceneGamePlay scene = Play.Scene(host);
        // ShootFruit reports whether a stone was thrown, and the stone leaves the hand at once.
        Assert.True(Play.ShootFruit(host));
        Assert.Equal(AppData.InitialStoneInLevel - 1, scene.Player.StoneInHand);
        for (int i = 0; i < 15 && scene.HUD.NumberOfFruitsHit == 0; i++)
        {
            host.Frame();
        }
        Assert.Equal(1, scene.HUD.NumberOfFruitsHit);
        Assert.True(Play.Drawn("Splash01") || Play.Drawn("Splash02"));
        // A splash gives the stone back, so the hand returns to its starting count and the HUD
        // draws that count at x 496. Exactly one of the four fruit counters has risen by one.
        Assert.Equal(AppData.InitialStoneInLevel, scene.Player.StoneInHand);
        Assert.Contains(GUI.Calls, c => c.Text == AppData.InitialStoneInLevel.ToString() && c.Rect.x == 496);
        Assert.Equal(1, scene.HUD.NumberOfLemon + scene.HUD.NumberOfMango + scene.HUD.NumberOfOrange + scene.HUD.NumberOfPineApple);
        Assert.True(scene.HUD.AchivedPointsInLevel > 0);
    }

    [Fact]
    public void WithNoStoneLeftATapThrowsNothingAndTheLevelIsLost()
    {
        Host host = Play.Level(0);
        SceneGamePlay scene = Play.Scene(host);
        // Holding shows the aiming arrow; the release throws a stone and hides the arrow.
        host.Hold(400, 0);
        Assert.True(Play.Drawn("Arrow"));
        host.Release();
        Assert.False(Play.Drawn("Arrow"));
        // Together with the throw on release, this makes fifteen throw attempts, after which the
        // hand must be empty.
        for (int i = 1; i < 15; i++)
        {
            host.Tap(400, 0);
        }
        Assert.Equal(0, scene.Player.StoneInHand);
        // In GUI coordinates y grows downward, so a trail centred below its stone means the stone
        // is flying upward.
        Assert.True(Play.Draws("StoneTrail")[0].Rect.center.y > Play.Draws("Stone")[0].Rect.center.y);
        int flying = Play.Draws("Stone").Count;
        // With an empty hand this tap must add no stone. The test expects one fewer stone drawn
        // than before, and the HUD shows 0 at x 496.
        host.Tap(400, 0);
        Assert.Equal(flying - 1, Play.Draws("Stone").Count);
        Assert.Contains(GUI.Calls, c => c.Text == "0" && c.Rect.x == 496);

        // Waits up to 30 frames for the game-over pop-up. Its play-again button must reload the
        // mix level with a new scene object.
        for (int i = 0; i < 30 && !scene.GameOverPopUp.Visible; i++)
        {
            host.Frame();
        }
        Assert.True(Play.Drawn("ButtonPlayAgain"));
        Assert.Contains(GUI.Calls, c => c.Text == "Total Fruit: 21");
        Play.Tap(host, "ButtonPlayAgain");
        Assert.Equal("MixFruitLevel800x480", Application.loadedLevelName);
        Assert.NotSame(scene, Play.Scene(host));
    }

    /// <summary>
    /// Advances frames until done returns true or most frames have run. done is checked before
    /// every frame, so nothing runs if it is already true. With a done that is always false,
    /// exactly most frames are played.
    /// </summary>
    private static void FramesUntil(Host host, System.Func<bool> done, int most = 600)
    {
        for (int i = 0; i < most && !done(); i++)
        {
            host.Frame();
        }
    }

    [Fact]
    public void TheHiveBreaksAndItsObjectiveShowsItsBanner()
    {
        Host host = Play.Level(4);
        SceneGamePlay scene = Play.Scene(host);
        host.Frame();
        // Level 4 starts with three bees, counted across both bee images.
        Assert.Equal(3, Play.Draws("Bee01").Count + Play.Draws("Bee02").Count);
        // Tapping the hive breaks it within 30 frames. That completes objective index 1, and its
        // banner and the ObjectiveDone sound follow.
        Play.Tap(host, "Behive");
        FramesUntil(host, () => Play.Drawn("BehiveBroken"), 30);
        Assert.True(scene.Objectives[1].ObjectiveCompleted);
        Assert.Contains(GUI.Calls, c => c.Text == "Completed:\nDiscoverable objective for the true explorars!");
        Assert.Equal("ObjectiveDone", scene.audio.lastOneShot.name);
    }

    [Fact]
    public void FreezeStopsFruitWhileStonesFlyTwice()
    {
        Host host = Play.Level(2);
        SceneGamePlay scene = Play.Scene(host);
        // Waits for any fruit on screen, because the freeze is measured against one.
        FramesUntil(host, () => Play.FruitNames.Any(Play.Drawn));
        Play.Tap(host, "ButtonFreeze");
        // Freeze sets timeScale to 0 and shows the glass. Across a frame the fruit keeps its y,
        // while a stone thrown during the freeze is expected above y 340.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Drawn("Glass"));
        Rect fruit = GUI.Calls.First(c => Play.FruitNames.Contains(c.Text)).Rect;
        host.Tap(400, 0);
        host.Frame();
        Assert.Equal(fruit.y, GUI.Calls.First(c => Play.FruitNames.Contains(c.Text)).Rect.y);
        Assert.True(Play.Draws("Stone").Single().Rect.y < 340);

        // The freeze ends by itself within 120 frames and restores timeScale 1. It can be used a
        // second time, after which the button shows its used image and tapping it no longer brings
        // the glass back.
        FramesUntil(host, () => !Play.Drawn("Glass"), 120);
        Assert.Equal(1, Time.timeScale);
        Play.Tap(host, "ButtonFreeze");
        Assert.True(Play.Drawn("Glass"));
        Assert.True(Play.Drawn("ButtonFreezeUsed"));
        FramesUntil(host, () => !Play.Drawn("Glass"), 120);
        Play.Tap(host, "ButtonFreezeUsed");
        Assert.False(Play.Drawn("Glass"));
    }

    [Fact]
    public void TheNetCatchesEveryFruitInTheAirOnce()
    {
        Host host = Play.Level(3);
        SceneGamePlay scene = Play.Scene(host);
        FramesUntil(host, () => Play.FruitNames.Count(Play.Drawn) > 0);
        // Counts the fruit in the air at the moment of the tap. Each one caught by the net counts
        // as a hit and returns a stone, so the hand grows by exactly that count.
        int flying = GUI.Calls.Count(c => Play.FruitNames.Contains(c.Text));
        Play.Tap(host, "ButtonNet");
        Assert.Equal(flying, scene.HUD.NumberOfFruitsHit);
        Assert.Equal(AppData.InitialStoneInLevel + flying, scene.Player.StoneInHand);
        Assert.True(Play.Drawn("ButtonNetUsed"));
        Assert.True(Play.Drawn("Sparkle01") || Play.Drawn("Sparkle02") || Play.Drawn("Sparkle03"));
    }

    [Fact]
    public void TheBasketButtonCallsThePorterWhoseBasketGivesStones()
    {
        Host host = Play.Level(1);
        SceneGamePlay scene = Play.Scene(host);
        host.Frame();
        // No porter exists before the basket button is used. The tap brings one in and switches
        // the button to its used image.
        Assert.DoesNotContain(GUI.Calls, c => c.Text.StartsWith("Porter"));
        Play.Tap(host, "ButtonBusket");
        Assert.Contains(GUI.Calls, c => c.Text.StartsWith("Porter"));
        Assert.True(Play.Drawn("ButtonBusketUsed"));
        // Waits up to the default 600 frames for the basket to appear.
        FramesUntil(host, () => Play.Drawn("Busket"));
        // Freezing holds the basket and the fruit in place while stones are thrown at it.
        Play.Tap(host, "ButtonFreeze");
        int stones = scene.Player.StoneInHand;
        // Fruit frozen in the way burst first.
        for (int i = 0; i < 5 && Play.Drawn("Busket"); i++)
        {
            // Up to five taps at the basket, each followed by up to 30 frames for the stone to
            // land. The assertion allows one stone spent and five gained.
            Play.Tap(host, "Busket");
            FramesUntil(host, () => !Play.Drawn("Stone"), 30);
        }
        Assert.True(scene.Player.StoneInHand >= stones - 1 + 5);
        Assert.Contains(GUI.Calls, c => c.Text == "Completed:\nSplash fruit busket and achieve 5 stones!");
    }

    [Fact]
    public void PauseStopsTheLevelAndResumeGoesOn()
    {
        Host host = Play.Level(0);
        SceneGamePlay scene = Play.Scene(host);
        // Pause sets timeScale to 0, stops the music and shows its background, and Time.time must
        // not advance across a frame. Resume undoes all three and leaves the stone count as it
        // was.
        Assert.True(scene.audio.isPlaying);
        Play.Tap(host, "ButtonPause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.audio.isPlaying);
        Assert.True(Play.Drawn("PauseBG"));
        float time = Time.time;
        host.Frame();
        Assert.Equal(time, Time.time);

        Play.Tap(host, "ButtonResume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.audio.isPlaying);
        Assert.False(Play.Drawn("PauseBG"));
        Assert.Equal(AppData.InitialStoneInLevel, scene.Player.StoneInHand);
    }

    [Fact]
    public void AWonLevelSavesProgressAndUnlocksTheNextLevel()
    {
        // Level 2 uses the Mango keys. It is seeded with an old best of 5, and the next unlocked
        // id is set to 2 after the host starts.
        Host host = Play.Level(2, 800, 480, "HighScoreInLevelMango\t5", "StoneInHand05\t1");
        PlayerPrefs.SetInt("NextUnlockedLevelId", 2);
        SceneGamePlay scene = Play.Scene(host);
        // Shoots with six frames between shots until a pop-up shows or ShootFruit returns false.
        // It then waits up to 600 frames for either pop-up.
        while (!scene.WinnerPopUp.Visible && !scene.GameOverPopUp.Visible && Play.ShootFruit(host))
        {
            FramesUntil(host, () => false, 6);
        }
        FramesUntil(host, () => scene.WinnerPopUp.Visible || scene.GameOverPopUp.Visible);
        Assert.True(scene.WinnerPopUp.Visible);
        // A win must save the reached points as the new best, set the 80 percent flag and store
        // the objective count.
        Assert.Equal(scene.HUD.AchivedPointsInLevel, PlayerPrefs.GetInt("HighScoreInLevelMango", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("AchivePointMangoPercent80", 0));
        Assert.Equal(scene.Objectives.Count(o => o.ObjectiveCompleted) + (scene.Objectives[1].ObjectiveCompleted ? 0 : 1),
            PlayerPrefs.GetInt("NumberCompletedObjectiveInMango", 0));
        // The next unlocked id moves from 2 to 3, and NextLevel names the orange level.
        Assert.Equal(3, PlayerPrefs.GetInt("NextUnlockedLevelId", 0));
        Assert.Equal("OrangeLevel", PlayerPrefs.GetString("NextLevel", ""));

        // Next returns to the level select. There the new score is drawn at x 340, Level4 is shown
        // and only one lock remains.
        Play.Tap(host, "ButtonNext");
        host.Frame();
        Assert.Equal("LevelSelect800x480", Application.loadedLevelName);
        Assert.Contains(GUI.Calls, c => c.Text == scene.HUD.AchivedPointsInLevel.ToString() && c.Rect.x == 340);
        Assert.True(Play.Drawn("Level4"));
        Assert.Single(Play.Draws("LevelLock"));
    }
}
