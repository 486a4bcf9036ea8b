/*
 * Runs one level of the fruit game. Start sizes and places buttons and characters from their
 * textures, adds up the level's fruit, target fruit and points into the HUD, and prepares the
 * objectives and the three pop-ups. Each Update takes the real time step and passes input to the
 * pop-ups. Unless the game is paused or over, Update then moves the freeze, the throwers, flying
 * fruit and stones, handles a tap, and checks whether the level has ended. Hits and misses go
 * through SplashFruit and DecideFruit to HandleObjectives. At the end, stone objectives are
 * judged, progress is written to PlayerPrefs and the win or game-over pop-up is shown.
 * Time.timeScale is set to 0 both to pause and to freeze.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneGamePlay : MonoBehaviour
{
    /// <summary>
    /// Values index LevelNames and ObjectiveKeys. Scenes builds the first five from level indexes 0
    /// to 4.
    /// </summary>
    public enum GameplaySceneType
    {
        SceneMixFruit,
        ScenePineapple,
        SceneMango,
        SceneOrange,
        SceneLemon,
        Bonus_1
    }

    public GameplaySceneType GameplayScene = GameplaySceneType.SceneMixFruit;
    public CObj.FruitTType TargetFruit = CObj.FruitTType.Undefined;

    public Rect BGRect;
    public Texture2D BG;

    /// <summary>
    /// The ordinary buttons; the three power-ups follow them in AllButtons.
    /// </summary>
    public CButton[] Buttons;
    public CFreezeButton FreezeButton;
    public CNetButton NetButton;
    public FruitBusketButton BusketButton;

    public CMonkey[] Monkeys;
    public CFruitBusketPorter Porter;
    public CPlayer Player;
    public CBehive Behive;
    public CBee[] Bees;

    /// <summary>
    /// Templates: thrown fruit, stones, baskets and splashes take their textures and values from
    /// these.
    /// </summary>
    public CStone RefStone;
    public CLemon RefLemon;
    public CMango RefMango;
    public COrange RefOrange;
    public CPinaple RefPinaple;
    public CFruitBusket RefBusket;
    public CGfxFruitSplash RefSplash;

    public CGUIArrow Arrow;
    public CGUIGlass Glass;
    public CHUD HUD;
    public CGameObjective[] Objectives;

    public CPopUpMenu ResumePopUp;
    public CGameOverPopUp GameOverPopUp;
    public CWinnerPopUp WinnerPopUp;

    public AudioClip SceneSFX;

    /// <summary>
    /// Seconds of real time that a freeze lasts.
    /// </summary>
    public float FreezeInterval = 3.0f;

    /// <summary>
    /// Prepared with the monkey count in Start and stepped each frame before the monkeys animate.
    /// </summary>
    private CAnimationState MonkeyState = new CAnimationState();
    /// <summary>
    /// Buttons in hit-test and draw order; the first button under a tap takes it.
    /// </summary>
    private List<CButton> AllButtons = new List<CButton>();

    private List<CObj> Flying = new List<CObj>(); // fruit and baskets in the air
    /// <summary>
    /// Stones in flight. Each stays until it hits something or leaves the screen.
    /// </summary>
    private List<CStone> Stones = new List<CStone>();
    private List<CGfxFruitSplash> Splashes = new List<CGfxFruitSplash>();

    // Fruit in the order they were hit or missed, which the "first fruits" objectives read.
    private List<CObj> DecidedFruits = new List<CObj>();
    private List<CObj> DecidedTargetFruits = new List<CObj>();
    /// <summary>
    /// Baskets thrown, for the basket objective, and the beehive, for the beehive objective.
    /// Nothing is ever removed from either.
    /// </summary>
    private List<CObj> Baskets = new List<CObj>();
    private List<CObj> Hive = new List<CObj>();

    /// <summary>
    /// Freeze time left, in real seconds; above zero means frozen.
    /// </summary>
    private float FreezeTimeOut;
    private float LastRealTime;
    /// <summary>
    /// Set once the level ends. From then on, Update only passes input to the pop-ups.
    /// </summary>
    private bool bLevelEnded;

    // Level ids follow the star order of the level select: Mix, Pineapple, Mango, Orange, Lemon.
    private static string[] LevelNames = { "Mix", "Pineapple", "Mango", "Orange", "Lemon" };
    /// <summary>
    /// Scene names without resolution. After a win, the next level's name is saved as NextLevel.
    /// </summary>
    private static string[] LevelScenes = { "MixFruitLevel", "PineappleLevel", "MangoLevel", "OrangeLevel", "LemonLevel" };

    // The PlayerPrefs flag of each level's objectives, in the order of its Objectives.
    private static string[][] ObjectiveKeys =
    {
        new string[] { "HitAny", "StoneInHand03", "AchivePointMixPercent80" },
        new string[] { "DoNotMissFirst10", "SliceFruitBasket", "AchivePointPineapplePercent80" },
        new string[] { "DoNotMissFirstTargetFruit15", "StoneInHand05", "AchivePointMangoPercent80" },
        new string[] { "DoNotMissFirstTargetFruit20", "StoneInHand08", "AchivePointOrangePercent80" },
        new string[] { "DoNotMissFirst20", "HitBehive", "AchivePointLemonPercent90" }
    };

    void Start()
    {
        // Reset because a pause or freeze in the scene left behind could have left the time scale
        // at 0.
        Time.timeScale = 1.0f;

        // The background takes its texture size times the image scale, and its position stays at
        // 0,0.
        BGRect.width = BG.width * AppData.ImageScaleX;
        BGRect.height = BG.height * AppData.ImageScaleY;

        // Ordinary buttons come first, then freeze, net and basket where the level has them.
        AllButtons.AddRange(Buttons);
        if (FreezeButton != null) AllButtons.Add(FreezeButton);
        if (NetButton != null) AllButtons.Add(NetButton);
        if (BusketButton != null) AllButtons.Add(BusketButton);

        foreach (CButton current_button in AllButtons)
        {
            // Only buttons with a texture are sized, placed, shown and enabled here.
            if (current_button.ButtonTex != null)
            {
                current_button.ButtonRect.width = current_button.ButtonTex.width * AppData.ImageScaleX;
                current_button.ButtonRect.height = current_button.ButtonTex.height * AppData.ImageScaleY;

                current_button.ButtonRect.x = current_button.ButtonRect.x * AppData.ImageScaleX;
                current_button.ButtonRect.y = current_button.ButtonRect.y * AppData.ImageScaleY;

                current_button.Visible = true;
                current_button.Enabled = true;

                // The sound button shows on or off according to the saved setting.
                if (current_button.InGameBtnType == CButton.InGameButtonType.InGameSound)
                {
                    current_button.ButtonTex = AppData.SoundEnabled ? current_button.ButtonNormalTex : current_button.ButtonAltTex;
                }
            }
        }

        foreach (CMonkey monkey in Monkeys)
        {
            PrepareObj(monkey);
            monkey.Target.x *= AppData.ImageScaleX;
            monkey.Target.y *= AppData.ImageScaleY;
            // Each monkey starts holding its whole list. The totals below feed the HUD, e.g. the
            // mango level gives 12 fruit, 6 of them targets, and 106 points.
            monkey.FruitsInHand = monkey.AquireFruits.Length;

            foreach (AcquisitionData Aquire in monkey.AquireFruits)
            {
                HUD.NumberOfFruits++;
                HUD.TotalPointsInLevel += RefFruitOfType(Aquire.FruitObjType).HitPoint;
                if (Aquire.FruitTarget == CObj.FruitTargetType.Target)
                {
                    HUD.NumberOfTargetFruits++;
                }
            }
        }
        MonkeyState.PrepareAnimationState(Monkeys.Length);

        // Available counts start equal to the totals and drop as fruit are thrown.
        HUD.NumberOfFruitAvilable = HUD.NumberOfFruits;
        HUD.NumberOfTargetFruitsAvilable = HUD.NumberOfTargetFruits;
        HUD.Prepare(TargetFruit);

        if (Porter != null)
        {
            PrepareObj(Porter);
            Porter.Target.x *= AppData.ImageScaleX;
            Porter.Target.y *= AppData.ImageScaleY;
        }

        if (Behive != null)
        {
            Behive.PrepareHive();
            Hive.Add(Behive);
        }

        if (Bees != null)
        {
            foreach (CBee Bee in Bees)
            {
                PrepareObj(Bee);
            }
        }

        PrepareObj(Player);
        // The stone count starts from AppData, and the HUD copies it every frame.
        Player.StoneInHand = AppData.InitialStoneInLevel;
        HUD.NumberStoneAvilable = Player.StoneInHand;

        foreach (CGameObjective Objective in Objectives)
        {
            // Objectives get the level's point total before any fruit is decided, which the
            // percent objective needs.
            Objective.Init(HUD.TotalPointsInLevel);
        }

        foreach (CPopUpMenu PopUp in new CPopUpMenu[] { ResumePopUp, GameOverPopUp, WinnerPopUp })
        {
            // The owner is set before Init.
            PopUp.MenuOwner = this;
            PopUp.Init();
        }

        // Taken last, so the first Update's real step starts from here.
        LastRealTime = Time.realtimeSinceStartup;
        PlayBG(SceneSFX);
    }

    // Size follows the texture and the authored position is scaled, as the menus do for buttons.
    void PrepareObj(CObj Obj)
    {
        Obj.ObjRect.width = Obj.ObjTex.width * AppData.ImageScaleX;
        Obj.ObjRect.height = Obj.ObjTex.height * AppData.ImageScaleY;

        Obj.ObjRect.x *= AppData.ImageScaleX;
        Obj.ObjRect.y *= AppData.ImageScaleY;
    }

    /// <summary>
    /// Maps a kind to its template. Any kind not listed, Undefined included, falls to pineapple;
    /// NewFruit maps the same way but returns a fresh object.
    /// </summary>
    CObj RefFruitOfType(CObj.FruitTType FruitType)
    {
        switch (FruitType)
        {
            case CObj.FruitTType.Lemon:
                return RefLemon;
            case CObj.FruitTType.Mango:
                return RefMango;
            case CObj.FruitTType.Orange:
                return RefOrange;
            default:
                return RefPinaple;
        }
    }

    CObj NewFruit(CObj.FruitTType FruitType)
    {
        switch (FruitType)
        {
            case CObj.FruitTType.Lemon:
                return new CLemon();
            case CObj.FruitTType.Mango:
                return new CMango();
            case CObj.FruitTType.Orange:
                return new COrange();
            default:
                return new CPinaple();
        }
    }

    void Update()
    {
        // Real time, so that stones and the freeze go on while Time.timeScale is 0.
        float RealDeltaTime = Time.realtimeSinceStartup - LastRealTime;
        LastRealTime = Time.realtimeSinceStartup;

        // Read before the pop-ups take input, so in the frame where resume is tapped the game is
        // still skipped and the tap throws no stone.
        bool bPaused = ResumePopUp.Visible;

        ResumePopUp.HandleInput();
        GameOverPopUp.HandleInput();
        WinnerPopUp.HandleInput();

        if (bPaused || bLevelEnded)
        {
            return;
        }

        // Order matters. Fruit move before stones, so hits test this frame's positions, and a
        // stone thrown by this frame's tap first moves in the next frame.
        HandleFreeze(RealDeltaTime);
        HandleCharacters();
        HandlePorter();
        HandleFlying();
        HandleStones(RealDeltaTime);
        HandleInput();

        // Copied after input, so a stone just thrown or won back shows at once.
        HUD.NumberStoneAvilable = Player.StoneInHand;

        // Checked last, once every stone and fruit has moved.
        HandleLevelEnd();
    }

    void HandleFreeze(float RealDeltaTime)
    {
        if (FreezeTimeOut > 0)
        {
            // Counts real time, because game time stops while frozen. At 30 frames a second, a 3
            // second freeze lasts 90 frames, then timeScale goes back to 1.
            FreezeTimeOut -= RealDeltaTime;
            Time.timeScale = FreezeTimeOut > 0 ? 0.0f : 1.0f;
        }
    }

    void HandleCharacters()
    {
        MonkeyState.LoopState(Monkeys);

        foreach (CMonkey monkey in Monkeys)
        {
            monkey.Animate(10.0f);

            if (monkey.CanThrowFruit())
            {
                // A null acquisition means nothing is handed out, and the throw is reset instead.
                AcquisitionData Aquire = monkey.AquireFruitOfTypeFromSystem();

                if (Aquire != null)
                {
                    CObj RefFruit = RefFruitOfType(Aquire.FruitObjType);
                    CObj Fruit = NewFruit(Aquire.FruitObjType);

                    // The new fruit takes its target flag from the level data, and its points and
                    // stones from the template.
                    monkey.PrepareFruit(Fruit, RefFruit);
                    Fruit.FruitTarget = Aquire.FruitTarget;
                    Fruit.HitPoint = RefFruit.HitPoint;
                    Fruit.StoneGenerate = RefFruit.StoneGenerate;
                    monkey.Throw(RefFruit.ThrowSpeed);

                    Flying.Add(Fruit);
                    // Counts of fruit still to come drop as each one is thrown.
                    HUD.NumberOfFruitAvilable--;
                    if (Fruit.FruitTarget == CObj.FruitTargetType.Target)
                    {
                        HUD.NumberOfTargetFruitsAvilable--;
                    }
                }
                else
                {
                    monkey.ResetThrow();
                }
            }
        }

        Player.Animate(10.0f);

        if (Behive != null)
        {
            Behive.Animate(10.0f);
        }

        if (Bees != null)
        {
            foreach (CBee Bee in Bees)
            {
                Bee.Animate(10.0f);
            }
        }
    }

    void HandlePorter()
    {
        // The porter works only once the basket button has called it, and hides itself after
        // its throw.
        if (Porter == null || !Porter.Enabled)
        {
            return;
        }

        Porter.Animate(10.0f);

        if (Porter.CanThrowFruit())
        {
            CFruitBusket Busket = new CFruitBusket();

            Porter.PrepareBusket(Busket, RefBusket);
            Busket.HitPoint = RefBusket.HitPoint;
            Busket.StoneGenerate = RefBusket.StoneGenerate;
            Porter.Throw(RefBusket.ThrowSpeed);

            Flying.Add(Busket);
            // A basket goes into Flying, to move and be hit, and into Baskets, for the basket
            // objective.
            Baskets.Add(Busket);
        }
    }

    void HandleFlying()
    {
        // A copy is walked, so misses can be removed inside the loop.
        foreach (CObj Fruit in Flying.ToArray())
        {
            Fruit.Animate(10.0f);
            Fruit.UpdateMotionPath();

            // Fruit that falls out of the bottom of the screen unhit is missed.
            if (Fruit.ObjRect.y > Screen.height)
            {
                // A miss is decided like a hit but scores nothing, and a missed basket is just
                // dropped.
                Flying.Remove(Fruit);
                Fruit.Enabled = false;
                Fruit.Visible = false;

                if (Fruit.FruitObjType != CObj.FruitTType.FruitBusket)
                {
                    DecideFruit(Fruit);
                }
            }
        }

        foreach (CGfxFruitSplash Splash in Splashes.ToArray())
        {
            Splash.Animate(10.0f);
            Splash.Update();

            // Splashes are removed once they set Dispose.
            if (Splash.Dispose)
            {
                Splashes.Remove(Splash);
            }
        }
    }

    void HandleStones(float RealDeltaTime)
    {
        // Stones are dropped once they no longer overlap the screen.
        Rect ScreenRect = new Rect(0, 0, Screen.width, Screen.height);

        foreach (CStone Stone in Stones.ToArray())
        {
            // Moves by real time, e.g. at 800x480 a speed of 1200 over a 1/30 second step moves 40
            // pixels.
            Stone.ObjRect.center = Stone.ObjRect.center + Stone.Forward * (Stone.ThrowSpeed * RealDeltaTime);

            // Only the first overlapping object in Flying is hit, and that uses up the stone.
            CObj HitObj = Flying.Find(Fruit => Fruit.ObjRect.Overlaps(Stone.ObjRect));

            if (HitObj != null)
            {
                Stones.Remove(Stone);
                SplashFruit(HitObj);
            }
            else if (Behive != null && !Behive.HasCollision && Behive.ObjRect.Overlaps(Stone.ObjRect))
            {
                // The beehive can be hit only once, since HasCollision stops later stones.
                Stones.Remove(Stone);
                Behive.DestroyHive();
                Behive.HasCollision = true;
                HandleObjectives();
            }
            else if (!Stone.ObjRect.Overlaps(ScreenRect))
            {
                Stones.Remove(Stone);
            }
        }
    }

    // A hit fruit or basket bursts, and the player gets its stones back.
    void SplashFruit(CObj Fruit)
    {
        // Removed from Flying first, so it is not moved, hit or decided again.
        Flying.Remove(Fruit);
        Fruit.HasCollision = true;
        Fruit.Enabled = false;
        Fruit.Visible = false;

        CGfxFruitSplash Splash = new CGfxFruitSplash();
        Splash.CopySplash(RefSplash);
        Splash.PrepareSplash(Fruit.ObjRect.center);
        Splashes.Add(Splash);

        // Stones come back even for a basket, e.g. 5 for the pineapple level's basket.
        Player.StoneInHand += Fruit.StoneGenerate;
        HUD.ShowSparkle();

        if (Fruit.FruitObjType == CObj.FruitTType.FruitBusket)
        {
            // A basket counts toward no fruit tally and no points; only the objectives are
            // checked.
            HandleObjectives();
            return;
        }

        HUD.NumberOfFruitsHit++;
        HUD.AchivedPointsInLevel += Fruit.HitPoint;

        switch (Fruit.FruitObjType)
        {
            case CObj.FruitTType.Lemon:
                HUD.NumberOfLemon++;
                break;
            case CObj.FruitTType.Mango:
                HUD.NumberOfMango++;
                break;
            case CObj.FruitTType.Orange:
                HUD.NumberOfOrange++;
                break;
            case CObj.FruitTType.Pinapple:
                HUD.NumberOfPineApple++;
                break;
        }

        if (Fruit.FruitTarget == CObj.FruitTargetType.Target)
        {
            HUD.NumberOfTargetFruitsHit++;
        }

        // Hits and misses both end here.
        DecideFruit(Fruit);
    }

    void DecideFruit(CObj Fruit)
    {
        DecidedFruits.Add(Fruit);

        if (Fruit.FruitTarget == CObj.FruitTargetType.Target)
        {
            DecidedTargetFruits.Add(Fruit);
        }

        HandleObjectives();
    }

    void HandleObjectives()
    {
        foreach (CGameObjective Objective in Objectives)
        {
            // Completed objectives are disabled, so each one completes only once.
            if (!Objective.Enabled)
            {
                continue;
            }

            bool bCompleted = false;

            // Stone objectives have no case here; HandleLevelEnd judges them.
            switch (Objective.CommonObjectiveType)
            {
                case CGameObjective.GenaralObjective.HitAny:
                case CGameObjective.GenaralObjective.DoNotMissFirst:
                    bCompleted = Objective.CalculateObjective(DecidedFruits);
                    break;
                case CGameObjective.GenaralObjective.DoNotMissFirstTargetFruit:
                    bCompleted = Objective.CalculateTargetObjective(DecidedTargetFruits);
                    break;
                case CGameObjective.GenaralObjective.SliceFruitBasket:
                    bCompleted = Objective.CalculateFruitBusketObjective(Baskets);
                    break;
                case CGameObjective.GenaralObjective.HitBehive:
                    bCompleted = Objective.CalculateHitBehiveObjective(Hive);
                    break;
                case CGameObjective.GenaralObjective.AchivePointPercent:
                    bCompleted = Objective.CalculateAchivePercentPointObjective(HUD.AchivedPointsInLevel, HUD.TotalPointsInLevel);
                    break;
            }

            if (bCompleted)
            {
                CompleteObjective(Objective);
            }
        }
    }

    void CompleteObjective(CGameObjective Objective)
    {
        Objective.ObjectiveCompleted = true;
        Objective.Enabled = false;

        HUD.OnObjectiveComplete(Objective);

        // The sound plays only when the scene has audio and sound is on.
        if (audio && AppData.SoundEnabled)
        {
            audio.PlayOneShot(Objective.SuccessSFX);
        }
    }

    void HandleInput()
    {
        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }

        // Mouse y counts from the bottom, so it is flipped to the top-down y of the rects.
        Vector2 touchPos = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));

        foreach (CButton current_button in AllButtons)
        {
            Vector2 CurrentButtonRectCenter = current_button.ButtonRect.center;
            // Buttons are hit as circles of half their width around their centre. E.g. a 56-wide
            // button centred at 700,36 takes a tap at 710,40, about 10.8 away.
            float CurrentButtonRadius = (current_button.ButtonRect.xMax - CurrentButtonRectCenter.x) * 1.0f;
            float DistanceToClick = (touchPos - CurrentButtonRectCenter).magnitude;

            // A tap on a button, even a used one, throws no stone.
            if (current_button.Visible && DistanceToClick < CurrentButtonRadius)
            {
                if (current_button.Enabled)
                {
                    HandleButton(current_button);
                }
                return;
            }
        }

        // A release on no button throws a stone toward that point.
        ThrowStone(touchPos);
    }

    void HandleButton(CButton current_button)
    {
        if (current_button == FreezeButton)
        {
            // Use decides whether the power-up can still be used; only then does the freeze start,
            // stopping game time at once.
            if (FreezeButton.Use())
            {
                FreezeTimeOut = FreezeInterval;
                Time.timeScale = 0.0f;
            }
        }
        else if (current_button == NetButton)
        {
            // The net catches every fruit in the air as if it were hit.
            if (NetButton.Use())
            {
                // Baskets in the air are caught too.
                foreach (CObj Fruit in Flying.ToArray())
                {
                    SplashFruit(Fruit);
                }
            }
        }
        else if (current_button == BusketButton)
        {
            if (BusketButton.Use())
            {
                // The basket button exists only where Scenes builds a porter.
                Porter.Enabled = true;
                Porter.Visible = true;
                Porter.PrepareAnimation(CObj.AnimationType.Loop);
            }
        }
        else if (current_button.InGameBtnType == CButton.InGameButtonType.InGamePause)
        {
            // Pausing stops game time and music. While the resume pop-up is visible, Update skips
            // the game.
            Time.timeScale = 0.0f;
            if (audio)
            {
                audio.Stop();
            }
            ResumePopUp.Visible = true;
        }
        else if (current_button.InGameBtnType == CButton.InGameButtonType.InGameSound)
        {
            AppData.SoundEnabled = !AppData.SoundEnabled;
            current_button.ButtonTex = AppData.SoundEnabled ? current_button.ButtonNormalTex : current_button.ButtonAltTex;

            if (AppData.SoundEnabled)
            {
                // Turning sound on plays the scene music again through PlayBG.
                PlayBG(SceneSFX);
            }
            else if (audio)
            {
                audio.Stop();
            }
        }
        else if (current_button.NavToScene && current_button.SceneName != string.Empty)
        {
            LoadScene(current_button.SceneName);
        }
        else if (current_button.NavToWeb && current_button.WebAddress != string.Empty)
        {
            Application.OpenURL(current_button.WebAddress);
        }
    }

    void ThrowStone(Vector2 touchPos)
    {
        CStone Stone = new CStone();
        Player.PrepareStone(Stone, RefStone);

        // Stones start at the player's top centre and fly toward the tap.
        Vector2 From = new Vector2(Player.ObjRect.center.x, Player.ObjRect.y);

        // The stone is kept, and the player turned, only when Player.Throw reports a throw. The
        // player looks left or right when the tap is beside it, and up otherwise.
        if (Player.Throw(From, (touchPos - From).normalized, RefStone.ThrowSpeed))
        {
            Stones.Add(Stone);

            if (touchPos.x < Player.ObjRect.x)
            {
                Player.LookLeft();
            }
            else if (touchPos.x > Player.ObjRect.xMax)
            {
                Player.LookRight();
            }
            else
            {
                Player.LookUp();
            }
        }
    }

    void HandleLevelEnd()
    {
        // Throws remain while anything flies, the called porter still holds a basket, or any
        // monkey still holds fruit.
        bool bThrowsLeft = Flying.Count > 0 || (Porter != null && Porter.Enabled && Porter.BusketInHand > 0);

        foreach (CMonkey monkey in Monkeys)
        {
            if (monkey.FruitsInHand > 0)
            {
                bThrowsLeft = true;
            }
        }

        bool bOutOfStones = Player.StoneInHand == 0 && Stones.Count == 0;

        // Play goes on while stones remain in hand or in flight and something is still to come or
        // a stone still flies. E.g. with 3 stones in hand, every monkey empty and nothing flying,
        // the level ends.
        if (!bOutOfStones && (bThrowsLeft || Stones.Count > 0))
        {
            return;
        }

        bLevelEnded = true;

        bool bWon = false;

        foreach (CGameObjective Objective in Objectives)
        {
            // Stones in hand count only once the level is over.
            if (Objective.Enabled && Objective.CommonObjectiveType == CGameObjective.GenaralObjective.StoneInHand &&
                Player.StoneInHand >= Objective.StoneNeedsInHand)
            {
                CompleteObjective(Objective);
            }

            if (Objective.ObjectiveCompleted && Objective.CommonObjectiveType == CGameObjective.GenaralObjective.AchivePointPercent)
            {
                // Winning needs a completed point objective; the other objectives only add to the
                // saved progress.
                bWon = true;
            }
        }

        // Progress is saved before the pop-up shows.
        SaveProgress(bWon);

        if (bWon)
        {
            WinnerPopUp.Visible = true;
        }
        else
        {
            GameOverPopUp.Visible = true;
        }
    }

    // Writes the keys that the level select reads in SceneGUI.Start.
    void SaveProgress(bool bWon)
    {
        int LevelId = (int)GameplayScene;
        string Level = LevelNames[LevelId];
        int CompletedObjectives = 0;

        for (int i = 0; i < Objectives.Length; i++)
        {
            if (Objectives[i].ObjectiveCompleted)
            {
                // Flags are only ever set, so an objective done once stays done.
                PlayerPrefs.SetInt(ObjectiveKeys[LevelId][i], 1);
            }
            // The count adds up the saved flags, old ones included. E.g. the first objective done
            // before and the second done now gives 2.
            CompletedObjectives += PlayerPrefs.GetInt(ObjectiveKeys[LevelId][i], 0);
        }

        PlayerPrefs.SetInt("NumberCompletedObjectiveIn" + Level, CompletedObjectives);

        // The high score only rises.
        if (HUD.AchivedPointsInLevel > PlayerPrefs.GetInt("HighScoreInLevel" + Level, 0))
        {
            PlayerPrefs.SetInt("HighScoreInLevel" + Level, HUD.AchivedPointsInLevel);
        }

        if (bWon)
        {
            // The last level, 4, has no next and points at itself.
            int NextLevelId = LevelId < 4 ? LevelId + 1 : 4;

            // The unlocked id only rises, so replaying an early level locks nothing.
            if (NextLevelId > PlayerPrefs.GetInt("NextUnlockedLevelId", 0))
            {
                PlayerPrefs.SetInt("NextUnlockedLevelId", NextLevelId);
            }
            PlayerPrefs.SetString("NextLevel", LevelScenes[NextLevelId]);
        }
    }

    public void PlayBG(AudioClip clip)
    {
        // Nothing plays with sound off or without audio, and the clip loops.
        if (audio && AppData.SoundEnabled)
        {
            audio.clip = clip;
            audio.loop = true;
            audio.Play();
        }
    }

    public void ReloadLevel()
    {
        // Reloads the current scene by its full name, resolution included.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void LoadLevelSelect()
    {
        LoadScene("LevelSelect");
    }

    // Through scene 19, as the menus load, after noting where the next scene came from.
    void LoadScene(string SceneName)
    {
        AppData.LoadedFromScene = Application.loadedLevelName;
        Application.LoadLevel(19);
        // AppData.LoadRes is appended because Scenes.Build needs a name ending in a resolution.
        Application.LoadLevel(SceneName + AppData.LoadRes);
    }

    void DrawObj(CObj Obj)
    {
        // Hidden objects and objects without a texture are skipped.
        if (Obj.Visible && Obj.ObjTex != null)
        {
            GUI.DrawTexture(Obj.ObjRect, Obj.ObjTex);
        }
    }

    void OnGUI()
    {
        // Drawn back to front: background, beehive and bees, monkeys, porter, fruit, stones,
        // splashes and player, then glass, HUD, buttons and pop-ups on top.
        GUI.DrawTexture(BGRect, BG);

        if (Behive != null)
        {
            DrawObj(Behive);
        }

        if (Bees != null)
        {
            foreach (CBee Bee in Bees)
            {
                DrawObj(Bee);
            }
        }

        foreach (CMonkey monkey in Monkeys)
        {
            DrawObj(monkey);
        }

        if (Porter != null)
        {
            DrawObj(Porter);
        }

        foreach (CObj Fruit in Flying)
        {
            DrawObj(Fruit);
        }

        foreach (CStone Stone in Stones)
        {
            // The trail is drawn first, so the stone sits on top of it.
            Stone.DrawTrail(AppData.ImageScaleX);
            DrawObj(Stone);
        }

        foreach (CGfxFruitSplash Splash in Splashes)
        {
            DrawObj(Splash);
        }

        DrawObj(Player);

        // While the button is held, the arrow shows where a stone would go.
        if (Input.GetMouseButton(0) && !ResumePopUp.Visible && !bLevelEnded)
        {
            // The arrow starts at the player's top centre and points toward the pointer, in
            // top-down y.
            Arrow.ObjRect.x = Player.ObjRect.center.x;
            Arrow.ObjRect.y = Player.ObjRect.y;
            Arrow.DrawArrow(new Vector2(Input.mousePosition.x - Arrow.ObjRect.x, (Screen.height - Input.mousePosition.y) - Arrow.ObjRect.y), AppData.ImageScaleX);
        }

        if (FreezeTimeOut > 0)
        {
            // While frozen, the glass covers the scene but stays under the HUD and buttons.
            GUI.DrawTexture(BGRect, Glass.ObjTex);
        }

        HUD.RenderHUD(GameplayScene);
        HUD.RenderSparkle();

        foreach (CButton current_button in AllButtons)
        {
            if (current_button.Visible)
            {
                GUI.DrawTexture(current_button.ButtonRect, current_button.ButtonTex);
            }
        }

        if (bLevelEnded)
        {
            // Statistics show only after the level ends.
            HUD.RenderStatistics();
        }

        // Pop-ups are drawn last, over everything else.
        ResumePopUp.Render();
        GameOverPopUp.Render();
        WinnerPopUp.Render();
    }
}
