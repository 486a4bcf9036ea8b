// The rules the scenes rest on: objectives, the monkeys' throw pattern, throw frames and curves,
// the splash animation, the HUD banner, pop-up placement and the power-up buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects by hand and drives them through Time.time, Time.deltaTime and the
/// GUI record, with no host running; these statics are shared between tests, and the assembly turns
/// off parallel runs, so the tests run one at a time.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from the 800x480 layout at
    /// scale 1, normal time speed and one host frame per deltaTime, whatever an earlier test left
    /// in these statics.
    /// </summary>
    public RuleTests()
    {
        AppData.LoadRes = "800x480";
        AppData.ImageScaleX = 1.0f;
        AppData.ImageScaleY = 1.0f;
        Time.timeScale = 1.0f;
        Time.deltaTime = Host.FrameTime;
    }

    /// <summary>
    /// Makes one fruit per character, in throw order: 'x' is a hit (HasCollision set) and any other
    /// character is a miss, so "xxo" is two hits and then a miss.
    /// </summary>
    private static List<CObj> Decided(string hits)
    {
        return hits.Select(h => new CObj { HasCollision = h == 'x' }).ToList();
    }

    /// <summary>
    /// Init receives the total points the level offers; the score-target tests pass their own
    /// total, and the others use 100.
    /// </summary>
    private static CGameObjective Objective(CGameObjective.Objective type, float totalPoints = 100)
    {
        CGameObjective objective = new CGameObjective { ObjectiveType = type };
        objective.Init(totalPoints);
        return objective;
    }

    /// <summary>
    /// The last case shows that a percent objective counts as HitAny and still sets a hit target of
    /// 40.
    /// </summary>
    [Theory]
    [InlineData(CGameObjective.Objective.HitAny40, CGameObjective.GenaralObjective.HitAny, 20)]
    [InlineData(CGameObjective.Objective.DoNotMissFirst10, CGameObjective.GenaralObjective.DoNotMissFirst, 4)]
    [InlineData(CGameObjective.Objective.DoNotMissFirst20, CGameObjective.GenaralObjective.DoNotMissFirst, 5)]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit15, CGameObjective.GenaralObjective.DoNotMissFirstTargetFruit, 4)]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit20, CGameObjective.GenaralObjective.DoNotMissFirstTargetFruit, 5)]
    [InlineData(CGameObjective.Objective.SliceFruitBasket, CGameObjective.GenaralObjective.SliceFruitBasket, 1)]
    [InlineData(CGameObjective.Objective.HitBehive, CGameObjective.GenaralObjective.HitBehive, 1)]
    [InlineData(CGameObjective.Objective.AchivePointPercent90, CGameObjective.GenaralObjective.HitAny, 40)]
    public void ObjectiveInitSetsItsKindAndHitsNeeded(CGameObjective.Objective type, CGameObjective.GenaralObjective kind, int hits)
    {
        CGameObjective objective = Objective(type);
        Assert.Equal(kind, objective.CommonObjectiveType);
        Assert.Equal(hits, objective.HitNeeds);
        Assert.True(objective.Enabled);
    }

    [Fact]
    public void ObjectiveInitSetsStonesAndScoreTargets()
    {
        Assert.Equal(3, Objective(CGameObjective.Objective.StoneInHand08).StoneNeedsInHand);
        // 124 is 80 percent of 155, and the message carries that number.
        CGameObjective points = Objective(CGameObjective.Objective.AchivePointPercent80, 155);
        Assert.Equal(124, points.TargetScoreToAchive);
        Assert.Equal("Achieved score 124", points.Message);
    }

    /// <summary>
    /// DoNotMissFirst10 needs 4 hits. "xxx" is one short, while "xxxx" and "xxxxo" succeed because
    /// a miss after the first four no longer counts, and "xxox" fails on its third fruit. A
    /// completed objective turns itself off.
    /// </summary>
    [Theory]
    [InlineData("xxx", false)]
    [InlineData("xxxx", true)]
    [InlineData("xxxxo", true)]
    [InlineData("xxox", false)]
    public void DoNotMissFirstNeedsItsFirstFruitAllHit(string hits, bool done)
    {
        CGameObjective objective = Objective(CGameObjective.Objective.DoNotMissFirst10);
        Assert.Equal(done, objective.CalculateObjective(Decided(hits)));
        Assert.Equal(!done, objective.Enabled);
    }

    [Theory]
    [InlineData(19, false)]
    [InlineData(20, true)]
    public void HitAnyCountsHitsAnywhere(int hits, bool done)
    {
        CGameObjective objective = Objective(CGameObjective.Objective.HitAny40);
        // For 19 the list is "oo", 19 hits and "o", which is 19 hits in all. For 20 it is "oo", 20
        // hits and "oxx", which is 22 hits with misses before and between them, and those hits
        // must still count.
        string decided = "oo" + new string('x', hits) + "oxx".Substring(0, done ? 3 : 1);
        Assert.Equal(done, objective.CalculateObjective(Decided(decided)));
    }

    /// <summary>
    /// TargetFruit15 needs 4 and TargetFruit20 needs 5, so "xxxx" passes the first and falls one
    /// short of the second. "xoxxx" fails on its early miss, and an objective of another kind gives
    /// false even with four hits.
    /// </summary>
    [Theory]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit15, "xxxx", true)]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit15, "xxxxo", true)]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit15, "xoxxx", false)]
    [InlineData(CGameObjective.Objective.DoNotMissFirstTargetFruit20, "xxxx", false)]
    [InlineData(CGameObjective.Objective.DoNotMissFirst10, "xxxx", false)]
    public void TargetObjectiveNeedsTheFirstTargetFruitHit(CGameObjective.Objective type, string hits, bool done)
    {
        Assert.Equal(done, Objective(type).CalculateTargetObjective(Decided(hits)));
    }

    /// <summary>
    /// A single hit after a miss completes the basket objective. The last case shows that the
    /// basket check answers false for a hive objective, even on a hit.
    /// </summary>
    [Theory]
    [InlineData(CGameObjective.Objective.SliceFruitBasket, "ox", true)]
    [InlineData(CGameObjective.Objective.SliceFruitBasket, "o", false)]
    [InlineData(CGameObjective.Objective.HitBehive, "x", false)]
    public void BasketObjectiveNeedsABasketHit(CGameObjective.Objective type, string hits, bool done)
    {
        CGameObjective objective = Objective(type);
        Assert.Equal(done, objective.CalculateFruitBusketObjective(Decided(hits)));
        Assert.Equal(done, objective.ObjectiveCompleted);
    }

    /// <summary>
    /// In the same way, the hive check succeeds only for the hive objective and only on a hit.
    /// </summary>
    [Theory]
    [InlineData(CGameObjective.Objective.HitBehive, "x", true)]
    [InlineData(CGameObjective.Objective.HitBehive, "o", false)]
    [InlineData(CGameObjective.Objective.SliceFruitBasket, "x", false)]
    public void HiveObjectiveNeedsTheHiveHit(CGameObjective.Objective type, string hits, bool done)
    {
        Assert.Equal(done, Objective(type).CalculateHitBehiveObjective(Decided(hits)));
    }

    /// <summary>
    /// 160 is 80 percent of 200, so one point less fails.
    /// </summary>
    [Theory]
    [InlineData(160, true)]
    [InlineData(159, false)]
    public void PercentObjectiveNeedsItsShareOfThePoints(int points, bool done)
    {
        CGameObjective objective = Objective(CGameObjective.Objective.AchivePointPercent80, 200);
        Assert.Equal(done, objective.CalculateAchivePercentPointObjective(points, 200));
    }

    /// <summary>
    /// Three monkeys give a three-bit throw pattern, with bit j set when monkey j throws; the
    /// expected order counts from 1 to 7 and ends with none throwing.
    /// </summary>
    [Fact]
    public void AnimationStateThrowsByTheBitsOfEachState()
    {
        CMonkey[] monkeys = { new CMonkey(), new CMonkey(), new CMonkey() };
        CAnimationState state = new CAnimationState();
        state.PrepareAnimationState(monkeys.Length);
        List<int> patterns = new List<int>();
        // Half a second per call moves the state's clock along, and the loop stops after 40 calls
        // or 8 patterns.
        Time.deltaTime = 0.5f;
        for (int i = 0; i < 40 && patterns.Count < 8; i++)
        {
            CObj.CharacterModeType[] before = monkeys.Select(m => m.CharacterMode).ToArray();
            // Undefined marks the first monkey before each call. If LoopState leaves it, the modes
            // did not change on this call and the old mode is put back; otherwise the new modes
            // are read as a pattern.
            monkeys[0].CharacterMode = CObj.CharacterModeType.Undefined;
            state.LoopState(monkeys);
            if (monkeys[0].CharacterMode != CObj.CharacterModeType.Undefined)
            {
                patterns.Add(Enumerable.Range(0, 3).Sum(j => monkeys[j].CharacterMode == CObj.CharacterModeType.Throw ? 1 << j : 0));
            }
            else
            {
                monkeys[0].CharacterMode = before[0];
            }
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 0 }, patterns);
    }

    /// <summary>
    /// A normal thrower has 16 throw frames and lets go on frame 15; a porter has 110 and lets go
    /// on frame 105.
    /// </summary>
    [Theory]
    [InlineData(CObj.CharacterRoleType.RoleNormal, 16, 15)]
    [InlineData(CObj.CharacterRoleType.RolePorter, 110, 105)]
    public void ThrowIsReleasedAtItsRolesFrame(CObj.CharacterRoleType role, int frames, int releaseFrame)
    {
        CMonkey thrower = new CMonkey { CharacterRole = role, CharacterMode = CObj.CharacterModeType.Throw };
        thrower.AnimTexIdle = new Texture2D[] { new Texture2D(8, 8) };
        thrower.AnimTexThrow = Enumerable.Range(0, frames).Select(i => new Texture2D(8, 8) { name = "Throw" + i }).ToArray();
        int released = -1;
        // Animate is called with 10 each time, and the cap of frames * 4 calls makes a thrower
        // that never releases fail the test instead of looping on.
        for (int i = 0; i < frames * 4 && released < 0; i++)
        {
            thrower.Animate(10.0f);
            if (thrower.CanThrowFruit())
            {
                released = thrower.ThrowFrameID;
            }
        }
        Assert.Equal(releaseFrame, released);
        // After the release, a normal thrower is expected to switch itself off, while a porter is
        // still on after as many calls again.
        for (int i = 0; i < frames * 4 && thrower.Enabled; i++)
        {
            thrower.Animate(10.0f);
        }
        Assert.Equal(role != CObj.CharacterRoleType.RolePorter, thrower.Enabled);
    }

    [Fact]
    public void FruitFallsOnItsCurveToTheThrowTarget()
    {
        // Forward is the target minus the start, (100 - 300, 225 - 50) = (-200, 175), which is the
        // whole path covered in one second.
        CLemon fruit = new CLemon { ObjRect = new Rect(0, 0, 20, 20), Forward = new Vector2(-200, 175) };
        Time.time = 10.0f;
        // The throw starts at 10 s. At 10.5 s, x is halfway at 200, and y has fallen 0.5 × 350 ×
        // 0.5² = 43.75 from 50, using the same 350 as Play.ShootFruit's aim. At 11 s the fall is
        // 0.5 × 350 × 1 = 175, which lands exactly on 225.
        fruit.PrepareMotionPath(new Vector2(300, 50), new Vector2(100, 225));
        Time.time = 10.5f;
        fruit.UpdateMotionPath();
        Assert.Equal(200, fruit.ObjRect.center.x, 2);
        Assert.Equal(50 + 0.5f * 350 * 0.25f, fruit.ObjRect.center.y, 2);
        Time.time = 11.0f;
        fruit.UpdateMotionPath();
        Assert.Equal(100, fruit.ObjRect.center.x, 2);
        Assert.Equal(225, fruit.ObjRect.center.y, 2);
    }

    [Fact]
    public void SplashPlaysFromItsFirstFrameAtItsFrameRate()
    {
        // The reference holds eight named frames; CopySplash hands them to a fresh splash, which
        // the test then starts.
        CGfxFruitSplash reference = new CGfxFruitSplash { ObjTex = new Texture2D(8, 8) };
        reference.AnimTexGeneric = Enumerable.Range(0, 8).Select(i => new Texture2D(8, 8) { name = "Splash" + i }).ToArray();
        CGfxFruitSplash splash = new CGfxFruitSplash();
        splash.CopySplash(reference);
        // Starting at an arbitrary clock shows that the frames count from PrepareSplash. At 10
        // frames a second, 0.25 s later gives 2.5, so frame 2.
        Time.time = 123.4f;
        splash.PrepareSplash(new Vector2(50, 50));
        splash.Animate(10.0f);
        Assert.Equal("Splash0", splash.ObjTex.name);
        Time.time = 123.65f;
        splash.Animate(10.0f);
        Assert.Equal("Splash2", splash.ObjTex.name);
    }

    [Theory]
    [InlineData("800x480", 0)]
    [InlineData("960x640", 0)]
    [InlineData("1024x768", 1)]
    public void HudBannerShowsForItsWholeIntervalAtEveryLayout(string layout, int layoutCheck)
    {
        // The banner that follows a completed objective must stay up through the last frame under
        // 4.9 s and be gone by 5.1 s, at each layout. The first two layouts place the pineapple
        // icon at x 70, and 1024x768 places it at 17.5.
        AppData.LoadRes = layout;
        CHUD hud = new CHUD
        {
            StoneIcon = new Texture2D(48, 48), MangoIcon = new Texture2D(32, 32), LemonIcon = new Texture2D(32, 32),
            OrangeIcon = new Texture2D(32, 32), PineapleIcon = new Texture2D(32, 32) { name = "Pineapple" },
            Sparkle = new CGfxSparkle(), GUITextStyle = new GUIStyle()
        };
        hud.Prepare(CObj.FruitTType.Pinapple);
        hud.OnObjectiveComplete(new CGameObjective { Message = "Done" });
        float start = Time.time;
        // Each step clears the GUI record first, so after the loop it holds only the frame nearest
        // 4.9 s.
        for (float t = 0; t < 4.9f; t += Host.FrameTime)
        {
            Time.time = start + t;
            GUI.BeginFrame();
            hud.RenderHUD(SceneGamePlay.GameplaySceneType.SceneMango);
        }
        Assert.Contains(GUI.Calls, c => c.Text == "Completed:\nDone!");
        Assert.Equal(layoutCheck == 0 ? 70 : 17.5f, GUI.Calls.First(c => c.Text == "Pineapple").Rect.x);
        Time.time = start + 5.1f;
        GUI.BeginFrame();
        hud.RenderHUD(SceneGamePlay.GameplaySceneType.SceneMango);
        Assert.DoesNotContain(GUI.Calls, c => c.Text == "Completed:\nDone!");
    }

    [Theory]
    [InlineData("800x480", 0, 200, 100, CButton.InGameButtonType.InGamePlayAgain)]
    [InlineData("1024x768", 0, 300, 200, CButton.InGameButtonType.InGamePlayAgain)]
    [InlineData("800x480", 1, 200, 100, CButton.InGameButtonType.InGameWinner)]
    [InlineData("800x480", 2, 350, 175, CButton.InGameButtonType.InGamePlay)]
    [InlineData("1024x768", 2, 512, 275, CButton.InGameButtonType.InGamePlay)]
    [InlineData("960x640", 2, 40, 30, CButton.InGameButtonType.InGamePlay)]
    public void PopUpInitPlacesItsButtonAndAction(string layout, int kind, float x, float y, CButton.InGameButtonType action)
    {
        // The image scale is 2 across and 1.5 down, so each expected position is scaled and the
        // 10×20 texture becomes 20×30. For 960x640, the plain pop-up keeps the button's own (40,
        // 30), giving (80, 45).
        AppData.LoadRes = layout;
        AppData.ImageScaleX = 2.0f;
        AppData.ImageScaleY = 1.5f;
        CPopUpMenu popUp = kind == 0 ? new CGameOverPopUp() : kind == 1 ? new CWinnerPopUp() : new CPopUpMenu();
        // A button with no texture keeps its rectangle untouched.
        CButton blank = new CButton { ButtonRect = new Rect(1, 2, 3, 4) };
        popUp.Buttons = new CButton[] { new CButton { ButtonTex = new Texture2D(10, 20), ButtonRect = new Rect(40, 30, 0, 0) }, blank };
        popUp.Init();
        Assert.Equal(new Rect(x * 2, y * 1.5f, 20, 30), popUp.Buttons[0].ButtonRect);
        Assert.Equal(action, popUp.Buttons[0].InGameBtnType);
        // Plain pop-ups make menu buttons, while game-over and winner pop-ups make in-game ones.
        Assert.Equal(kind == 2 ? CButton.ButtonType.ButtonMenu : CButton.ButtonType.ButtonInGame, popUp.Buttons[0].BtnType);
        Assert.Equal(new Rect(1, 2, 3, 4), blank.ButtonRect);
    }

    [Fact]
    public void FreezeWorksTwiceAndNetAndBasketOnce()
    {
        // Freeze gives two uses, and net and basket give one each. Once spent, each button turns
        // off and shows its ButtonAltTex, the very texture it was given.
        Texture2D used = new Texture2D(1, 1);
        CFreezeButton freeze = new CFreezeButton { ButtonAltTex = used };
        CNetButton net = new CNetButton { ButtonAltTex = used };
        FruitBusketButton basket = new FruitBusketButton { ButtonAltTex = used };

        Assert.Equal(new[] { true, true, false }, new[] { freeze.Use(), freeze.Use(), freeze.Use() });
        Assert.Equal(new[] { true, false }, new[] { net.Use(), net.Use() });
        Assert.Equal(new[] { true, false }, new[] { basket.Use(), basket.Use() });
        foreach (CButton button in new CButton[] { freeze, net, basket })
        {
            Assert.False(button.Enabled);
            Assert.Same(used, button.ButtonTex);
        }
    }
}
