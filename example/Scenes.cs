// The scenes, built in code as Unity's scene files would hold them: each behaviour with the values
// an inspector would set, and blank placeholder textures named and sized as the art would be.
// A scene's name carries the resolution suffix the scripts append; the larger layouts are the
// 800x480 one with its rects and texture sizes scaled.
using System.Collections.Generic;
using UnityEngine;

public class Scenes
{
    /// <summary>
    /// Only names ending in one of these are built. Width/800 and height/480 give the scale, e.g.
    /// 960x640 gives 1.2 and about 1.333.
    /// </summary>
    private static readonly string[] Resolutions = { "800x480", "960x640", "1024x768" };
    /// <summary>
    /// Level scene names by level index. The index also picks the row in each table below and
    /// becomes the GameplaySceneType.
    /// </summary>
    private static readonly string[] LevelScenes = { "MixFruitLevel", "PineappleLevel", "MangoLevel", "OrangeLevel", "LemonLevel" };

    // Each level's monkeys, their fruit as letters (Lemon, Mango, Orange, Pineapple); fruit of the
    // level's target kind are its target fruit. Then its objectives, in the order of its saved keys.
    private static readonly string[][] LevelFruit =
    {
        new string[] { "LMOPLMO", "MOPLMOP", "OPLMOPL" },
        new string[] { "PLPO", "MPPL", "PMOP" },
        new string[] { "MLMO", "PMMO", "MLOM" },
        new string[] { "OLOMO", "POOLM", "OMPOL" },
        new string[] { "LMLOL", "PLLOM", "LOLPL" }
    };
    /// <summary>
    /// Target kind per level, at the same index; the mixed level has Undefined.
    /// </summary>
    private static readonly CObj.FruitTType[] LevelTargets =
    {
        CObj.FruitTType.Undefined, CObj.FruitTType.Pinapple, CObj.FruitTType.Mango, CObj.FruitTType.Orange, CObj.FruitTType.Lemon
    };
    /// <summary>
    /// Objectives per level, in the same order as SceneGamePlay.ObjectiveKeys, so objective i saves
    /// under key i of its row.
    /// </summary>
    private static readonly CGameObjective.Objective[][] LevelObjectives =
    {
        new[] { CGameObjective.Objective.HitAny40, CGameObjective.Objective.StoneInHand03, CGameObjective.Objective.AchivePointPercent80 },
        new[] { CGameObjective.Objective.DoNotMissFirst10, CGameObjective.Objective.SliceFruitBasket, CGameObjective.Objective.AchivePointPercent80 },
        new[] { CGameObjective.Objective.DoNotMissFirstTargetFruit15, CGameObjective.Objective.StoneInHand07, CGameObjective.Objective.AchivePointPercent80 },
        new[] { CGameObjective.Objective.DoNotMissFirstTargetFruit20, CGameObjective.Objective.StoneInHand08, CGameObjective.Objective.AchivePointPercent80 },
        new[] { CGameObjective.Objective.DoNotMissFirst20, CGameObjective.Objective.HitBehive, CGameObjective.Objective.AchivePointPercent80 }
    };

    /// <summary>
    /// Factors from the 800x480 layout to this scene's resolution, applied to positions and texture
    /// sizes alike.
    /// </summary>
    private float ScaleX;
    private float ScaleY;
    /// <summary>
    /// Textures by name for this one scene build; a name asked for twice gives the same Texture2D.
    /// </summary>
    private Dictionary<string, Texture2D> Textures = new Dictionary<string, Texture2D>();

    private Scenes(float scaleX, float scaleY)
    {
        ScaleX = scaleX;
        ScaleY = scaleY;
    }

    // The scene's behaviours in the order their Start runs, or null for a name with no scene.
    public static List<MonoBehaviour> Build(string name)
    {
        // Boot and Loading carry no resolution suffix, and Loading is an empty scene.
        if (name == "Boot")
        {
            return new List<MonoBehaviour> { new FruitBandit() };
        }
        if (name == "Loading")
        {
            return new List<MonoBehaviour>();
        }
        // E.g. "MainMenu960x640" ends with 960x640, so the "MainMenu" layout is built at 1.2 by
        // about 1.333 once the suffix is stripped. Each call makes a new Scenes, so textures are
        // never shared between two builds.
        foreach (string res in Resolutions)
        {
            if (name.EndsWith(res))
            {
                string[] sides = res.Split('x');
                Scenes scenes = new Scenes(int.Parse(sides[0]) / 800.0f, int.Parse(sides[1]) / 480.0f);
                return scenes.BuildScene(name.Substring(0, name.Length - res.Length));
            }
        }
        return null;
    }

    private List<MonoBehaviour> BuildScene(string name)
    {
        switch (name)
        {
            case "MainMenu":
                return MainMenu();
            case "Story":
                return new List<MonoBehaviour> { Story() };
            case "LevelSelect":
                return new List<MonoBehaviour> { LevelSelect() };
            case "Tutorial":
                return new List<MonoBehaviour> { new CTutorial { TutorialTexs = Frames("Tutorial", 3, 800, 480) } };
        }
        // Any other name must be a level name, and its index becomes the level type, e.g.
        // "MangoLevel" gives 2.
        int level = System.Array.IndexOf(LevelScenes, name);
        return level < 0 ? null : new List<MonoBehaviour> { Level((SceneGamePlay.GameplaySceneType)level) };
    }

    private Texture2D Tex(string name, int width, int height)
    {
        Texture2D texture;
        if (!Textures.TryGetValue(name, out texture))
        {
            // The first request fixes the size: width and height are scaled and truncated, e.g.
            // 800 at scale 1.2 gives 960.
            texture = new Texture2D((int)(width * ScaleX), (int)(height * ScaleY)) { name = name };
            Textures[name] = texture;
        }
        return texture;
    }

    private Texture2D[] Frames(string name, int count, int width, int height)
    {
        Texture2D[] frames = new Texture2D[count];
        for (int i = 0; i < count; i++)
        {
            // Frames are numbered from 01 in two digits, e.g. Frames("Story", 3, ...) gives
            // Story01 to Story03.
            frames[i] = Tex(name + (i + 1).ToString("00"), width, height);
        }
        return frames;
    }

    private Rect R(float x, float y, float width, float height)
    {
        // All four values scale, so a rect authored for 800x480 lands in the same place on a
        // larger screen.
        return new Rect(x * ScaleX, y * ScaleY, width * ScaleX, height * ScaleY);
    }

    private Vector2 V(float x, float y)
    {
        return new Vector2(x * ScaleX, y * ScaleY);
    }

    private CButton Button(string texture, float x, float y, int size)
    {
        // Width and height are left at 0. SceneGamePlay.Start sizes in-game buttons from their
        // texture, and the tag holds the texture name.
        return new CButton { ButtonTex = Tex(texture, size, size), ButtonRect = R(x, y, 0, 0), ButtonTag = texture };
    }

    private CButton NavButton(string texture, float x, float y, int size, string scene)
    {
        // Tapped, such a button loads the named scene.
        CButton button = Button(texture, x, y, size);
        button.NavToScene = true;
        button.SceneName = scene;
        return button;
    }

    private CButton SoundButton(float x, float y, int size)
    {
        CButton button = Button("ButtonSoundOn", x, y, size);
        button.BtnType = CButton.ButtonType.ButtonInGame;
        button.InGameBtnType = CButton.InGameButtonType.InGameSound;
        // Normal and alternate textures are the sound-on and sound-off images. SceneGamePlay picks
        // between them by AppData.SoundEnabled.
        button.ButtonNormalTex = button.ButtonTex;
        button.ButtonAltTex = Tex("ButtonSoundOff", size, size);
        return button;
    }

    private static T WithAudio<T>(T behaviour, string clip) where T : MonoBehaviour
    {
        // Gives the behaviour's game object an audio source whose clip carries only a name.
        behaviour.gameObject.audio = new AudioSource { clip = new AudioClip { name = clip } };
        return behaviour;
    }

    private SceneGUI Menu(SceneGUI.GUISceneType type, string background)
    {
        // Settings shared by both menus. LevelSelect replaces the empty score and star arrays, and
        // MainMenu replaces the empty animation.
        return new SceneGUI
        {
            GUIScene = type,
            BG = Tex(background, 800, 480),
            AnimatedBG = new Texture2D[0],
            ScoreRect = R(600, 16, 180, 40),
            AchivementRect = R(600, 56, 180, 40),
            GUITextStyle = new GUIStyle(),
            GUIScoreTextStyle = new GUIStyle(),
            GUILoadTextStyle = new GUIStyle(),
            GUIObjectiveHintTextStyle = new GUIStyle(),
            RectScores = new Rect[0],
            ObjectiveStars = new CGameObjectiveStar[0]
        };
    }

    private List<MonoBehaviour> MainMenu()
    {
        SceneGUI menu = WithAudio(Menu(SceneGUI.GUISceneType.GUIMenuMain, "MainMenuBG"), "MenuMusic");
        // The main menu animates its background with four leaf frames.
        menu.AnimatedBG = Frames("MainMenuLeaves", 4, 800, 480);

        CButton credits = Button("ButtonCredits", 560, 360, 96);
        credits.BtnType = CButton.ButtonType.ButtonInGame;
        credits.InGameBtnType = CButton.InGameButtonType.InGameCredit;

        CButton web = Button("ButtonWeb", 144, 360, 96);
        web.NavToWeb = true;
        web.WebAddress = "http://studio.example/games";

        // Play leads to the story and Help to the tutorial. Credits and sound act inside the
        // scene, and the web button opens its address.
        menu.Buttons = new CButton[]
        {
            NavButton("ButtonPlay", 320, 180, 160, "Story"),
            NavButton("ButtonHelp", 32, 360, 96, "Tutorial"),
            SoundButton(672, 360, 96),
            credits,
            web
        };

        string[,] credited =
        {
            { "Game Design", "The Design Team" }, { "Programming", "The Programming Team" }, { "Art", "The Art Team" },
            { "Animation", "The Animation Team" }, { "Music and Sound", "The Sound Team" }, { "Special Thanks", "Our Players" }
        };
        // One title per row of credited, each with a single name.
        CTitleRecord[] titles = new CTitleRecord[credited.GetLength(0)];
        for (int i = 0; i < titles.Length; i++)
        {
            titles[i] = new CTitleRecord { TitleName = credited[i, 0], Stuffs = new CStuffRecord[] { new CStuffRecord { Name = credited[i, 1] } } };
        }
        menu.CreditView = new CCreditController { Titles = titles, TitleStyle = new GUIStyle(), CreditStyle = new GUIStyle() };

        // The credit controller is a behaviour of its own. It is listed after the menu, so its
        // Start, Update and OnGUI follow the menu's in every frame.
        return new List<MonoBehaviour> { menu, menu.CreditView };
    }

    private SceneCenamatic Story()
    {
        // Shows three cut-scene frames, then goes to the level select.
        return new SceneCenamatic
        {
            Buttons = new CButton[0],
            BG = Tex("StoryBG", 800, 480),
            Mask = Tex("StoryMask", 800, 480),
            AnimatedCutScene = Frames("Story", 3, 800, 480),
            GotoScene = "LevelSelect",
            DialogStyle = new GUIStyle(),
            SubtitleStyle = new GUIStyle()
        };
    }

    private SceneGUI LevelSelect()
    {
        SceneGUI menu = WithAudio(Menu(SceneGUI.GUISceneType.GUIMenuLevelSelect, "LevelSelectBG"), "MenuMusic");
        List<CButton> buttons = new List<CButton>();
        // One score rect and one star set per level, at the level's index.
        menu.RectScores = new Rect[LevelScenes.Length];
        menu.ObjectiveStars = new CGameObjectiveStar[LevelScenes.Length];

        for (int i = 0; i < LevelScenes.Length; i++)
        {
            // Level buttons sit 150 apart from x 40 (40, 190, 340, 490, 640), and each loads its
            // level scene.
            CButton level = NavButton("Level" + (i + 1), 40 + 150 * i, 110, 120, LevelScenes[i]);
            level.BtnType = CButton.ButtonType.ButtonMenuLevelSelect;
            level.ButtonNormalTex = level.ButtonTex;
            // These buttons carry the level image as their normal texture and LevelLock as their
            // alternate.
            level.ButtonAltTex = Tex("LevelLock", 120, 120);
            buttons.Add(level);

            menu.RectScores[i] = R(40 + 150 * i, 240, 120, 30);
            // Stars use four frames and sit 20 to the right of the score rect, 40 lower.
            menu.ObjectiveStars[i] = new CGameObjectiveStar { ObjectiveStars = Frames("Star", 4, 80, 40), ObjRect = R(60 + 150 * i, 280, 0, 0) };
        }
        buttons.Add(NavButton("ButtonBack", 24, 368, 96, "MainMenu"));
        buttons.Add(NavButton("ButtonHelp", 680, 368, 96, "Tutorial"));

        menu.Buttons = buttons.ToArray();
        // This is the same array as LevelScenes, not a copy.
        menu.UnlockedLevels = LevelScenes;
        return menu;
    }

    private T PopUp<T>(T popUp, string background, string button) where T : CPopUpMenu
    {
        popUp.Tag = background;
        popUp.BG = Tex(background, 400, 300);
        // Zero size, as with buttons. 200,90 centres a 400x300 background on 800x480.
        popUp.BGRect = R(200, 90, 0, 0);
        popUp.AnimatedBG = new Texture2D[0];
        popUp.AnimatedFG = new Texture2D[0];
        // Init places the button itself at 800x480 and 1024x768; 960x640 keeps this position.
        popUp.Buttons = new CButton[] { Button(button, 350, 175, 100) };
        return popUp;
    }

    private T Fruit<T>(T fruit, string texture, int hitPoint) where T : CObj
    {
        // All fruit are 56 square, and HitPoint is what a hit adds to the score.
        fruit.ObjTex = Tex(texture, 56, 56);
        fruit.AnimTexGeneric = new Texture2D[0];
        fruit.HitPoint = hitPoint;
        fruit.ThrowSpeed = 1.0f;
        return fruit;
    }

    private T PowerUp<T>(T button, string texture, float x, float y) where T : CButton
    {
        button.ButtonTex = Tex(texture, 64, 64);
        // Each power-up pairs its texture with a "Used" variant, e.g. ButtonFreeze and
        // ButtonFreezeUsed.
        button.ButtonAltTex = Tex(texture + "Used", 64, 64);
        button.ButtonRect = R(x, y, 0, 0);
        button.ButtonTag = texture;
        return button;
    }

    private SceneGamePlay Level(SceneGamePlay.GameplaySceneType type)
    {
        // All three tables are read at the level's index.
        string[] fruit = LevelFruit[(int)type];
        CObj.FruitTType target = LevelTargets[(int)type];
        CGameObjective.Objective[] objectives = LevelObjectives[(int)type];

        SceneGamePlay scene = WithAudio(new SceneGamePlay(), "LevelMusic");
        scene.GameplayScene = type;
        scene.TargetFruit = target;
        scene.BG = Tex(LevelScenes[(int)type] + "BG", 800, 480);
        // The scene's music is the clip that WithAudio just attached.
        scene.SceneSFX = scene.audio.clip;

        CButton pause = Button("ButtonPause", 736, 8, 56);
        pause.BtnType = CButton.ButtonType.ButtonInGame;
        pause.InGameBtnType = CButton.InGameButtonType.InGamePause;
        // Pause and sound are the ordinary buttons. Freeze and net are kept in their own fields,
        // and Start adds them after these.
        scene.Buttons = new CButton[] { pause, SoundButton(672, 8, 56) };
        scene.FreezeButton = PowerUp(new CFreezeButton(), "ButtonFreeze", 728, 320);
        scene.NetButton = PowerUp(new CNetButton(), "ButtonNet", 728, 400);

        // One monkey for each string in the level's row, three in every level here.
        scene.Monkeys = new CMonkey[fruit.Length];
        for (int i = 0; i < fruit.Length; i++)
        {
            CMonkey monkey = new CMonkey { Tag = "Monkey" + (i + 1), AnimTexIdle = Frames("MonkeyIdle", 4, 96, 96), AnimTexThrow = Frames("MonkeyThrow", 16, 96, 96) };
            monkey.ObjTex = monkey.AnimTexIdle[0];
            // Monkeys stand 200 apart from x 100 (100, 300, 500). Each aims at a point 48 to the
            // right of its x, half its 96 texture, and 400 down.
            monkey.ObjRect = R(100 + 200 * i, 40, 0, 0);
            monkey.Target = V(148 + 200 * i, 400);
            monkey.AquireFruits = new AcquisitionData[fruit[i].Length];
            for (int j = 0; j < fruit[i].Length; j++)
            {
                // The letter's place in "LMOP" is cast to the fruit kind, e.g. 'O' gives 2. A
                // fruit is a target only when its kind equals the level's target, so the pineapple
                // level's "PLPO" holds two target fruit.
                CObj.FruitTType kind = (CObj.FruitTType)"LMOP".IndexOf(fruit[i][j]);
                monkey.AquireFruits[j] = new AcquisitionData { FruitObjType = kind, FruitTarget = kind == target ? CObj.FruitTargetType.Target : CObj.FruitTargetType.NonTarget };
            }
            scene.Monkeys[i] = monkey;
        }

        // Frames are left, front and right; the front one, index 1, is shown first.
        scene.Player = new CPlayer { Tag = "Player", AnimTexGeneric = new Texture2D[] { Tex("PlayerLeft", 64, 96), Tex("PlayerFront", 64, 96), Tex("PlayerRight", 64, 96) }, ProgrammableFrameID = 1 };
        scene.Player.ObjTex = scene.Player.AnimTexGeneric[1];
        scene.Player.ObjRect = R(368, 376, 0, 0);

        // Stone speed is in pixels per real second and scales with screen height, e.g. 1920 at
        // 1024x768.
        scene.RefStone = new CStone { ObjTex = Tex("Stone", 24, 24), TrailTex = Tex("StoneTrail", 16, 48), AnimTexGeneric = new Texture2D[0], ThrowSpeed = 1200 * ScaleY };
        // Hit points are lemon 5, orange 8, mango 10 and pineapple 12. The mango level's 12 fruit
        // (6 mango, 2 lemon, 3 orange, 1 pineapple) total 60+10+24+12 = 106 points.
        scene.RefLemon = Fruit(new CLemon(), "Lemon", 5);
        scene.RefMango = Fruit(new CMango(), "Mango", 10);
        scene.RefOrange = Fruit(new COrange(), "Orange", 8);
        scene.RefPinaple = Fruit(new CPinaple(), "Pineapple", 12);
        scene.RefSplash = new CGfxFruitSplash { ObjTex = Tex("Splash01", 96, 96), AnimTexGeneric = Frames("Splash", 4, 96, 96) };
        scene.Arrow = new CGUIArrow { ObjTex = Tex("Arrow", 32, 96) };
        // The glass covers the whole screen, and the level draws it while frozen.
        scene.Glass = new CGUIGlass { ObjTex = Tex("Glass", 800, 480) };

        // Each fruit and the stones have an icon, and the sparkle uses three frames.
        scene.HUD = new CHUD
        {
            StoneIcon = Tex("IconStone", 48, 48),
            MangoIcon = Tex("IconMango", 32, 32),
            LemonIcon = Tex("IconLemon", 32, 32),
            OrangeIcon = Tex("IconOrange", 32, 32),
            PineapleIcon = Tex("IconPineapple", 32, 32),
            Sparkle = new CGfxSparkle { ObjTex = Tex("Sparkle01", 64, 64), AnimTexGeneric = Frames("Sparkle", 3, 64, 64) },
            GUITextStyle = new GUIStyle()
        };

        scene.Objectives = new CGameObjective[objectives.Length];
        for (int i = 0; i < objectives.Length; i++)
        {
            // Each objective gets its own clip named ObjectiveDone.
            scene.Objectives[i] = new CGameObjective { ObjectiveType = objectives[i], SuccessSFX = new AudioClip { name = "ObjectiveDone" } };
        }

        // The pause, game-over and win pop-ups share one layout and differ only in background and
        // button.
        scene.ResumePopUp = PopUp(new CPopUpMenu(), "PauseBG", "ButtonResume");
        scene.GameOverPopUp = PopUp(new CGameOverPopUp(), "GameOverBG", "ButtonPlayAgain");
        scene.WinnerPopUp = PopUp(new CWinnerPopUp(), "WinnerBG", "ButtonNext");

        // Only the pineapple level has the basket porter, and only the lemon level has the beehive
        // and bees.
        if (type == SceneGamePlay.GameplaySceneType.ScenePineapple)
        {
            // The porter waits hidden until the basket button calls it.
            scene.Porter = new CFruitBusketPorter
            {
                Tag = "Porter",
                CharacterRole = CObj.CharacterRoleType.RolePorter,
                AnimTexIdle = Frames("PorterIdle", 4, 128, 128),
                AnimTexThrow = Frames("PorterThrow", 110, 128, 128),
                FruitBusketTex = Tex("Busket", 80, 64),
                Target = V(400, 400),
                Enabled = false,
                Visible = false
            };
            scene.Porter.ObjTex = scene.Porter.AnimTexIdle[0];
            scene.Porter.ObjRect = R(648, 96, 0, 0);
            // The basket reuses the porter's basket texture, and a hit on it gives back 5 stones.
            scene.RefBusket = new CFruitBusket { ObjTex = scene.Porter.FruitBusketTex, AnimTexGeneric = new Texture2D[0], StoneGenerate = 5, ThrowSpeed = 1.0f };
            scene.BusketButton = PowerUp(new FruitBusketButton(), "ButtonBusket", 656, 400);
        }
        else if (type == SceneGamePlay.GameplaySceneType.SceneLemon)
        {
            // The lemon level's point objective, third in its list, needs 90 percent, matching its
            // saved key.
            scene.Objectives[2].PercentPointNeeds = 90;
            // "Behive" is asked for twice, but Tex returns the one cached texture.
            scene.Behive = new CBehive { ObjTex = Tex("Behive", 64, 80), AnimTexGeneric = new Texture2D[] { Tex("Behive", 64, 80), Tex("BehiveBroken", 64, 80) }, ObjRect = R(700, 110, 0, 0) };
            scene.Bees = new CBee[3];
            for (int i = 0; i < scene.Bees.Length; i++)
            {
                // Three bees, at x 680, 716 and 752, alternately at y 84 and 104.
                scene.Bees[i] = new CBee { ObjTex = Tex("Bee01", 24, 24), AnimTexGeneric = Frames("Bee", 2, 24, 24), ObjRect = R(680 + 36 * i, 84 + 20 * (i % 2), 0, 0) };
            }
        }

        return scene;
    }
}
