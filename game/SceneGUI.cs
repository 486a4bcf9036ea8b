/*
 * Drives a menu scene's immediate-mode GUI from Inspector-set textures, rects and buttons. Start
 * scales layout rects by AppData.ImageScaleX/Y, and in level-select mode it loads saved progress
 * from PlayerPrefs into AppData, the score labels and the objective stars, and locks level buttons
 * that are not yet unlocked. OnGUI draws the layers, buttons, scores, stars, a loading label and a
 * timed quest panel, while Update hit-tests taps against circles inscribed in the button and star
 * rects. Level loading is spread over frames by bLoadingLevel, bLoadOnce and bLoadLevel so
 * "Loading..." is drawn before the load starts. An enabled CreditView stops both drawing and
 * input.
 */
using System;
using UnityEngine;

public class SceneGUI : MonoBehaviour
{
    public enum GUISceneType
    {
        GUIMenuMain,
        GUIMenuLevelSelect,
        Undefined
    }

    /// <summary>
    /// Only GUIMenuLevelSelect is ever tested, so GUIMenuMain and Undefined behave the same and get
    /// just the shared drawing and input handling.
    /// </summary>
    public GUISceneType GUIScene = GUISceneType.Undefined;

    /// <summary>
    /// While its enabled flag is set, OnGUI and HandleInput return at once. Start disables it, and
    /// the credit button enables it on release.
    /// </summary>
    public CCreditController CreditView;

    public Texture2D AchivementTex;
    public Rect RectAchivementTex;

    /// <summary>
    /// Scene names in unlock order. Entries 0 through AppData.NextUnlockedLevelId count as unlocked
    /// when Start matches them against level-button SceneName values, so the array needs more than
    /// NextUnlockedLevelId entries.
    /// </summary>
    public string[] UnlockedLevels;
    public CButton[] Buttons;

    /// <summary>
    /// Score label rects are authored for 800x480 and scaled in place in Start. Start writes Scores
    /// 0 to 4 as Mix, Pineapple, Mango, Orange and Lemon, so level-select mode needs at least five
    /// rects.
    /// </summary>
    public Rect[] RectScores;
    /// <summary>
    /// Created only in level-select mode, and OnGUI reads it only in that mode.
    /// </summary>
    private string[] Scores;
    public Rect ScoreRect;
    public Rect AchivementRect;

    public GUIStyle GUITextStyle;
    public GUIStyle GUIScoreTextStyle;
    public GUIStyle GUILoadTextStyle;
    public GUIStyle GUIObjectiveHintTextStyle;

    /// <summary>
    /// One rect is shared by BG, the animated BG frames and FG, so all three layers stretch over
    /// the same area. Start scales only its size, not its position.
    /// </summary>
    public Rect BGRect;
    public Texture2D BG;
    public Texture2D FG;

    /// <summary>
    /// OnGUI cycles these frames at 12 per second and skips null entries.
    /// </summary>
    public Texture2D[] AnimatedBG;
    public Texture2D[] AnimatedFG;

    public Texture2D[] AnimatedCutScene;

    private int BGFrameID;
    private int FGFrameID;

    private float ScreenAspectRatio = 1.0f;
    private int SelectedScreenWidth = 800;
    private int SelectedScreenHeight = 480;

    /// <summary>
    /// Set when a level button is held. From then on HandleInput ignores input and OnGUI keeps the
    /// loading state.
    /// </summary>
    private bool bLoadingLevel;
    private bool bLoadLevel; //flag to delay load frame screen 1 frame
    /// <summary>
    /// Makes OnGUI raise bLoadLevel only once, even though OnGUI can run several times per frame
    /// and on every later frame.
    /// </summary>
    private bool bLoadOnce = true;

    /// <summary>
    /// The chosen level button's SceneName with AppData.LoadRes appended. It is consumed when
    /// bLoadLevel fires.
    /// </summary>
    private string loadscene;

    /// <summary>
    /// Start indexes entries 0 to 4 directly and binds them to Mix, Pineapple, Mango, Orange and
    /// Lemon in that order, so level-select mode needs at least five stars.
    /// </summary>
    public CGameObjectiveStar[] ObjectiveStars;

    private string[] ObjectiveHintsMix;
    private string[] ObjectiveHintsPineapple;
    private string[] ObjectiveHintsMango;
    private string[] ObjectiveHintsOrange;
    private string[] ObjectiveHintsLemon;
    /// <summary>
    /// The hint set the quest panel shows, picked by HandleStarPress from the pressed star's
    /// ForScene. It stays null until a star is pressed, which keeps the panel hidden.
    /// </summary>
    private string[] ObjectiveHints;

    /// <summary>
    /// The Time.time value at which the quest panel hides. A star press sets it ten seconds ahead.
    /// </summary>
    private float HudTimeOut;

    private bool DisplayHints = true;

    void Start()
    {
        Time.timeScale = 1.0f;

        //Revert Time because, Android doesn't call OnLevelLoaded()
        if (GUIScene == GUISceneType.GUIMenuLevelSelect)
        {
            // Every score label starts as "000" so it has text. Rects are multiplied in place, so
            // these values are only right if Start runs once; for example, x 100 at ImageScaleX
            // 1.5 becomes 150.
            Scores = new string[RectScores.Length];
            

            for (int i = 0; i < RectScores.Length; i++)
            {
                RectScores[i].x *= AppData.ImageScaleX;
                RectScores[i].y *= AppData.ImageScaleY;

                RectScores[i].width *= AppData.ImageScaleX;
                RectScores[i].height *= AppData.ImageScaleY;

                Scores[i] = "000";
            }
        }

        if (GUIScene == GUISceneType.GUIMenuLevelSelect)
        {
            ObjectiveHintsMix = new string[] { "Splash any 20 fruits", "Keep 3 stones in hand at the end of level", "Achieve score 125" };

            ObjectiveHintsPineapple = new string[] { "Splash first 4 fruits", "Splash fruit busket and achieve 5 stones", "Achieve score 175" };

            ObjectiveHintsMango = new string[] { "Splash First 4 Mangoes", "Keep 3 stones in hand at the end of level", "Achieve score 283" };

            ObjectiveHintsOrange = new string[] { "Splash First 5 Oranges", "Keep 3 stones in hand at the end of level", "Achieve score 390" };

            ObjectiveHintsLemon = new string[] { "Splash First 5 fruits", "Discoverable objective for the true explorars", "Achieve score 546" };

            for (int i = 0; i < ObjectiveStars.Length; i++)
            {
                ObjectiveStars[i].Prepare();
            }

            // Missing keys default to 0 completed objectives. Each star then shows its own level's
            // count, using the same index-to-level order as the ForScene bindings below.
            AppData.NumberCompletedObjectiveInLemon = PlayerPrefs.GetInt("NumberCompletedObjectiveInLemon", 0);
            AppData.NumberCompletedObjectiveInOrange = PlayerPrefs.GetInt("NumberCompletedObjectiveInOrange", 0);
            AppData.NumberCompletedObjectiveInMango = PlayerPrefs.GetInt("NumberCompletedObjectiveInMango", 0);
            AppData.NumberCompletedObjectiveInPineapple = PlayerPrefs.GetInt("NumberCompletedObjectiveInPineapple", 0);
            AppData.NumberCompletedObjectiveInMix = PlayerPrefs.GetInt("NumberCompletedObjectiveInMix", 0);

            ObjectiveStars[0].SetCurrentStar(AppData.NumberCompletedObjectiveInMix);
            ObjectiveStars[1].SetCurrentStar(AppData.NumberCompletedObjectiveInPineapple);
            ObjectiveStars[2].SetCurrentStar(AppData.NumberCompletedObjectiveInMango);
            ObjectiveStars[3].SetCurrentStar(AppData.NumberCompletedObjectiveInOrange);
            ObjectiveStars[4].SetCurrentStar(AppData.NumberCompletedObjectiveInLemon);

            ObjectiveStars[0].ForScene = SceneGamePlay.GameplaySceneType.SceneMixFruit;
            ObjectiveStars[1].ForScene = SceneGamePlay.GameplaySceneType.ScenePineapple;
            ObjectiveStars[2].ForScene = SceneGamePlay.GameplaySceneType.SceneMango;
            ObjectiveStars[3].ForScene = SceneGamePlay.GameplaySceneType.SceneOrange;
            ObjectiveStars[4].ForScene = SceneGamePlay.GameplaySceneType.SceneLemon;

            AppData.NextUnlockedLevelId = PlayerPrefs.GetInt("NextUnlockedLevelId", 0);

            // A star is unlocked up to and including the saved index. For example,
            // NextUnlockedLevelId 2 unlocks stars 0, 1 and 2 (Mix, Pineapple, Mango) and locks 3
            // and 4.
            for (int i = 0; i < 5; i++)
            {
                if (i <= AppData.NextUnlockedLevelId)
                {
                    ObjectiveStars[i].LevelUnlocked = true;
                }
                else
                {
                    ObjectiveStars[i].LevelUnlocked = false;
                }
            }

            // Each block reloads one level's achievement values and high score into AppData, then
            // writes the high score into its Scores slot as text. Missing keys give 0, so a fresh
            // save shows "0" instead of the "000" placeholder.
            AppData.HitAny = PlayerPrefs.GetInt("HitAny", 0);
            AppData.StoneInHand03 = PlayerPrefs.GetInt("StoneInHand03", 0);
            AppData.AchivePointMixPercent80 = PlayerPrefs.GetInt("AchivePointMixPercent80", 0);
            AppData.HighScoreInLevelMix = PlayerPrefs.GetInt("HighScoreInLevelMix", 0);
            AppData.NextLevel = PlayerPrefs.GetString("NextLevel", "MixFruitLevel");
            AppData.NextUnlockedLevelId = PlayerPrefs.GetInt("NextUnlockedLevelId", 0);

            Scores[0] = string.Empty + AppData.HighScoreInLevelMix;
            
            AppData.DoNotMissFirst10 = PlayerPrefs.GetInt("DoNotMissFirst10", 0);
            AppData.SliceFruitBasket = PlayerPrefs.GetInt("SliceFruitBasket", 0);
            AppData.AchivePointPineapplePercent80 = PlayerPrefs.GetInt("AchivePointPineapplePercent80", 0);
            AppData.HighScoreInLevelPineapple = PlayerPrefs.GetInt("HighScoreInLevelPineapple", 0);
            AppData.NextLevel = PlayerPrefs.GetString("NextLevel", "MixFruitLevel");
            AppData.NextUnlockedLevelId = PlayerPrefs.GetInt("NextUnlockedLevelId", 0);

            Scores[1] = string.Empty + AppData.HighScoreInLevelPineapple;
            
            AppData.DoNotMissFirstTargetFruit15 = PlayerPrefs.GetInt("DoNotMissFirstTargetFruit15", 0);
            AppData.StoneInHand05 = PlayerPrefs.GetInt("StoneInHand05", 0);
            AppData.AchivePointMangoPercent80 = PlayerPrefs.GetInt("AchivePointMangoPercent80", 0);
            AppData.HighScoreInLevelMango = PlayerPrefs.GetInt("HighScoreInLevelMango", 0);
            AppData.NextLevel = PlayerPrefs.GetString("NextLevel", "MixFruitLevel");

            AppData.NextUnlockedLevelId = PlayerPrefs.GetInt("NextUnlockedLevelId", 0);

            Scores[2] = string.Empty + AppData.HighScoreInLevelMango;
            
            AppData.DoNotMissFirstTargetFruit20 = PlayerPrefs.GetInt("DoNotMissFirstTargetFruit20", 0);
            AppData.StoneInHand08 = PlayerPrefs.GetInt("StoneInHand08", 0);
            AppData.AchivePointOrangePercent80 = PlayerPrefs.GetInt("AchivePointOrangePercent80", 0);
            AppData.HighScoreInLevelOrange = PlayerPrefs.GetInt("HighScoreInLevelOrange", 0);
            AppData.NextLevel = PlayerPrefs.GetString("NextLevel", "MixFruitLevel");

            AppData.NextUnlockedLevelId = PlayerPrefs.GetInt("NextUnlockedLevelId", 0);

            Scores[3] = string.Empty + AppData.HighScoreInLevelOrange;
            
            AppData.DoNotMissFirst20 = PlayerPrefs.GetInt("DoNotMissFirst20", 0);
            AppData.HitBehive = PlayerPrefs.GetInt("HitBehive", 0);

            AppData.AchivePointLemonPercent90 = PlayerPrefs.GetInt("AchivePointLemonPercent90", 0);
            AppData.HighScoreInLevelLemon = PlayerPrefs.GetInt("HighScoreInLevelLemon", 0);

            Scores[4] = string.Empty + AppData.HighScoreInLevelLemon;

            // The header total is the sum of the five high scores. For example, 120 + 80 + 0 + 0 +
            // 0 gives 200.
            AppData.TotalScore = AppData.HighScoreInLevelMix + AppData.HighScoreInLevelPineapple + AppData.HighScoreInLevelMango +
                                 AppData.HighScoreInLevelOrange + AppData.HighScoreInLevelLemon;

            // The achievement label shows the unlock index. For example, it shows 2 when Mango is
            // the furthest unlocked level.
            AppData.AchivePoint = AppData.NextUnlockedLevelId;
        }

        if (GUIScene == GUISceneType.GUIMenuLevelSelect)
        {
            AppData.TutorialStartFrame = 1;
        }
        else
        {
            AppData.TutorialStartFrame = 0;
        }

        // The AudioSource's enabled state is matched to the stored sound setting before looping is
        // turned on.
        HandleGlobalSound();

        if (audio)
        {
            audio.loop = true;           
        }       
   
        Debug.Log("Type:"+GetType());

        // BG is read here without a null check, so it must be assigned even though OnGUI allows a
        // null BG.
        BGRect.width = BG.width * AppData.ImageScaleX;
        BGRect.height = BG.height * AppData.ImageScaleY;

        // Only buttons with a ButtonTex are scaled, shown and enabled. Size comes from the texture
        // and position from the authored rect; for example, a 120x60 texture at 40,20 with scale
        // 1.5 becomes 180x90 at 60,30.
        foreach (CButton current_button in Buttons)
        {

            if (current_button.ButtonTex != null)
            {
                current_button.ButtonRect.width = current_button.ButtonTex.width * AppData.ImageScaleX;
                current_button.ButtonRect.height = current_button.ButtonTex.height * AppData.ImageScaleY;

                current_button.ButtonRect.x = current_button.ButtonRect.x * AppData.ImageScaleX;
                current_button.ButtonRect.y = current_button.ButtonRect.y * AppData.ImageScaleY;

                current_button.Visible = true;
                current_button.Enabled = true;

                if ((current_button.BtnType == CButton.ButtonType.ButtonInGame) &&
                        (current_button.InGameBtnType == CButton.InGameButtonType.InGameSound))
                {
                    // The sound button uses the normal texture when sound is on and the alt
                    // texture when it is off. The toggle in HandleInput keeps the same pairing.
                    if (AppData.SoundEnabled)
                    {
                        current_button.ButtonTex = current_button.ButtonNormalTex;

                    }
                    else
                    {
                        current_button.ButtonTex = current_button.ButtonAltTex;
                    }
                }

                bool bFound = false;
                // A level button stays usable only if its SceneName appears among the unlocked
                // prefix of UnlockedLevels. Otherwise it is disabled but still drawn with its alt
                // texture.
                if (GUIScene == GUISceneType.GUIMenuLevelSelect && current_button.BtnType == CButton.ButtonType.ButtonMenuLevelSelect)
                {
                    if (UnlockedLevels != null)
                    {
                        for (int i = 0; i <= AppData.NextUnlockedLevelId; i++)
                        {
                            if (current_button.SceneName == UnlockedLevels[i])
                            {
                                bFound = true;
                                break;
                            }
                        }
                    }

                    if (!bFound)
                    {                        
                        current_button.Enabled = false;
                        current_button.Visible = true;//display 'lock'
                        current_button.ButtonTex = current_button.ButtonAltTex;
                    }
                    else
                    {
                        current_button.Enabled = true;
                        current_button.Visible = true;
                        current_button.ButtonTex = current_button.ButtonNormalTex;
                    }
                }
             }  
        }

        // Only positions are scaled for these label rects; their sizes stay as authored.
        RectAchivementTex.x *= AppData.ImageScaleX;
        RectAchivementTex.y *= AppData.ImageScaleY;

        ScoreRect.x *= AppData.ImageScaleX;
        ScoreRect.y *= AppData.ImageScaleY;

        AchivementRect.x *= AppData.ImageScaleX;
        AchivementRect.y *= AppData.ImageScaleY;

        //handle if Credit View is Present
        if (CreditView != null)
        {
            CreditView.enabled = false;
        }
    }

    /// <summary>
    /// Draws the quest panel inside a GUI group, so every rect below is relative to the group
    /// origin. For example, on a 480-high screen the group starts at y = 0.35*480 - 50 = 118. It is
    /// called last in OnGUI, so it draws over everything else.
    /// </summary>
    private void DisplayLevelObjective()
    {
        if (!DisplayHints)
        {
            return;
        }

        if (ObjectiveHints == null)
        {
            return;
        }

        // Quests stay on screen until Time.time reaches HudTimeOut, however often OnGUI runs in a
        // frame. Once the time is up, DisplayHints turns off until another star is pressed.
        if (HudTimeOut > Time.time)
        {

            float top = 100;
            float height = 25;

            Rect ObjectiveHintRect = new Rect(10, (Screen.height*0.35f)-50, Screen.width, Screen.height);

            GUI.color = Color.white;

            GUI.BeginGroup(ObjectiveHintRect);
            // The box height grows with the hint count. With 3 hints it is 25*3*2.5 = 187.5,
            // spanning y 60 to 247.5, while the header sits at 100 and the hints at 131.25, 156.25
            // and 181.25.
            GUI.Box(new Rect(10, 60, Screen.width - 50, height * ObjectiveHints.Length * 2.5f), string.Empty);

            GUI.Label(new Rect(25, top, Screen.width, height), "QUESTS: ", GUIObjectiveHintTextStyle);
            top += height;
            top += height * 0.25f; //a little space below

            for (int i = 0; i < ObjectiveHints.Length; i++)
            {
                GUI.Label(new Rect(25, top, Screen.width, height), " * " + ObjectiveHints[i], GUIObjectiveHintTextStyle);
                top += height;
            }

            GUI.EndGroup();
       
        }
        else
        {
            DisplayHints = false;
        }
    }

    /// <summary>
    /// Layers are drawn back to front: BG, the current animated frame, FG, the total and
    /// achievement labels, visible buttons, then the level-select scores and stars. The loading
    /// label and the quest panel come last, so later draws cover earlier ones.
    /// </summary>
    void OnGUI()
    {
        if (CreditView != null)
        {
            if (CreditView.enabled)
            {
                return;
            }
        }

        if (BG != null)
        {
            GUI.DrawTexture(BGRect, BG);
        }
       
        if (AnimatedBG.Length > 0)
        {
            // The frame is chosen from elapsed time, not a counter, so it does not depend on how
            // often OnGUI runs. For example, at Time.time 2.5 with 8 frames, (int)30 % 8 gives
            // frame 6.
            BGFrameID = (int)(12.0f * Time.time);
            BGFrameID %= AnimatedBG.Length;

            if (AnimatedBG[BGFrameID])
            {
                GUI.DrawTexture(BGRect, AnimatedBG[BGFrameID]);
            }
        }

        if (FG != null)
        {
            GUI.DrawTexture(BGRect, FG);
        }

        // These labels are drawn in every mode, but Start computes the values only in level-select
        // mode, so other modes show whatever AppData already holds.
        GUI.Label(ScoreRect, AppData.TotalScore.ToString(), GUITextStyle);

        GUI.Label(AchivementRect, AppData.AchivePoint.ToString(), GUITextStyle);

        // Locked level buttons are still Visible, so they are drawn here with the alt texture
        // Start gave them.
        foreach (CButton current_button in Buttons)
        {
            if (current_button.Visible)
            {
                GUI.DrawTexture(current_button.ButtonRect, current_button.ButtonTex);
            }
        }
        
        if (GUIScene == GUISceneType.GUIMenuLevelSelect)
        {
            for (int i = 0; i < RectScores.Length; i++)
            {
                GUI.Label(RectScores[i], Scores[i], GUIScoreTextStyle);
            }

            for (int i = 0; i < ObjectiveStars.Length; i++)
            {                
                ObjectiveStars[i].Render();
            }
            
        }

        // This is the middle step of the load handshake. HandleInput sets bLoadingLevel, the first
        // GUI pass after that draws "Loading..." and raises bLoadLevel once, and the next Update
        // performs the load.
        if (bLoadingLevel)
        {
            if (GUIScene == GUISceneType.GUIMenuLevelSelect)
            {

                GUI.Label(new Rect(0, Screen.height * 0.1f, Screen.width, 54), "Loading...", GUILoadTextStyle);                        
            }


            if (bLoadOnce)
            {
                bLoadLevel = true;
                bLoadOnce = false;
            }
        }
        DisplayLevelObjective();
    }
    
	/// <summary>
	/// The screen-size check runs before input each frame.
	/// </summary>
	void Update () 
    {
        HandleScreen();
        HandleInput();				
	}

    /// <summary>
    /// Stores the pixel area in AppData when it changes and logs it; for example, 800x480 gives
    /// 384000. It does not re-lay out any rects.
    /// </summary>
    void HandleScreen()
    {
        int CurrentScreenSize = Screen.width * Screen.height;

        if (CurrentScreenSize != AppData.EffectiveScreenSize)
        {
            Debug.Log("Screen Size changed!");
            AppData.EffectiveScreenSize = CurrentScreenSize;
        }
    }

    /// <summary>
    /// Recomputes the scale against an 800x480 reference and rescales the rects in place, as Start
    /// does. For example, 1200x720 gives 1.5 for both axes, and a button at x 40 moves to 60.
    /// </summary>
    void LayOutScreen()
    {
        AppData.ImageScaleX = Screen.width / 800.0f;
        AppData.ImageScaleY = Screen.height / 480.0f;

        BGRect.width = BG.width * AppData.ImageScaleX;
        BGRect.height = BG.height * AppData.ImageScaleY;

        foreach (CButton current_button in Buttons)
        {
            if (current_button.ButtonTex != null)
            {
                current_button.ButtonRect.width = current_button.ButtonTex.width * AppData.ImageScaleX;
                current_button.ButtonRect.height = current_button.ButtonTex.height * AppData.ImageScaleY;

                current_button.ButtonRect.x = current_button.ButtonRect.x * AppData.ImageScaleX;
                current_button.ButtonRect.y = current_button.ButtonRect.y * AppData.ImageScaleY;
            }            
        }
    }

    /// <summary>
    /// Enables or disables this object's AudioSource to match AppData.SoundEnabled, and does
    /// nothing if there is none.
    /// </summary>
    void HandleGlobalSound()
    {
        if (gameObject.audio)
        {          
            gameObject.audio.enabled = AppData.SoundEnabled;
        }        
    }

    /// <summary>
    /// Checks only unlocked stars. Every hit star overwrites ObjectiveHints, so if stars overlap
    /// the last index wins. Each hit restarts the ten-second timer and turns DisplayHints back on;
    /// an unknown ForScene sets the hints to null, which hides the panel.
    /// </summary>
    void HandleStarPress(Vector2 mousePos)
    {
        for (int i = 0; i < ObjectiveStars.Length; i++)
        {
            if (ObjectiveStars[i].LevelUnlocked == true)
            {
                Vector2 CurrentButtonRectCenter = ObjectiveStars[i].ObjRect.center;
                // The radius is half the rect width, so the hit area is the circle inscribed
                // across the width. For example, a 150-wide star has radius 75, and a tap 80 px
                // from its centre misses.
                float CurrentButtonRadius = (ObjectiveStars[i].ObjRect.xMax - CurrentButtonRectCenter.x) * 1.0f;
                float DistanceToClick = (mousePos - CurrentButtonRectCenter).magnitude;

                if (DistanceToClick < CurrentButtonRadius)
                {
                    switch (ObjectiveStars[i].ForScene)
                    {
                        case SceneGamePlay.GameplaySceneType.SceneMixFruit:
                            ObjectiveHints = ObjectiveHintsMix;
                            break;
                        case SceneGamePlay.GameplaySceneType.ScenePineapple:
                            ObjectiveHints = ObjectiveHintsPineapple;
                            break;
                        case SceneGamePlay.GameplaySceneType.SceneMango:
                            ObjectiveHints = ObjectiveHintsMango;
                            break;
                        case SceneGamePlay.GameplaySceneType.SceneOrange:
                            ObjectiveHints = ObjectiveHintsOrange;
                            break;
                        case SceneGamePlay.GameplaySceneType.SceneLemon:
                            ObjectiveHints = ObjectiveHintsLemon;
                            break;
                        default: ObjectiveHints = null;
                            break;

                    }

                    HudTimeOut = Time.time + 10.0f;
                    DisplayHints = true;

                }
            }
        }
    }

    void HandleInput()
    {
        if (CreditView != null)
        {
            if (CreditView.enabled)
            {
                return;
            }
        }

        // This is the last step of the load handshake. It records the current scene in
        // AppData.LoadedFromScene, then requests build index 19 followed by the chosen level.
        if (bLoadLevel)
        {
            bLoadLevel = false;
            AppData.LoadedFromScene = Application.loadedLevelName;
            Application.LoadLevel(19);
            Application.LoadLevel(loadscene);            
        }

        // While a load is pending, no button or star input is handled.
        if (bLoadingLevel)
        {
            return;// do nothing
        }
        
        Vector2 touchPos;
        // Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
        // flipped. For example, mouse y 100 on a 480-high screen becomes 380.
        touchPos = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
      

        #region LevelSelectNavigator
        // Level buttons react while the button is held, not on release. Only ButtonMenuLevelSelect
        // buttons reach the inner ButtonMenuLevelSelect check below, so its else branch is never
        // taken.
        if (Input.GetMouseButton(0))
        {
            if (GUIScene == GUISceneType.GUIMenuLevelSelect)
            {
                //GUIMenuLevelSelect
                foreach (CButton current_button in Buttons)
                {
                    if (current_button.Enabled)
                    {
                        if (current_button.BtnType == CButton.ButtonType.ButtonMenuLevelSelect)
                        {
                            Vector2 CurrentButtonRectCenter = current_button.ButtonRect.center;
                            float CurrentButtonRadius = (current_button.ButtonRect.xMax - CurrentButtonRectCenter.x) * 1.0f;
                            float DistanceToClick = (touchPos - CurrentButtonRectCenter).magnitude;

                            if (DistanceToClick < CurrentButtonRadius)
                            {
                                if (current_button.NavToScene)
                                {
                                    Debug.Log("NavToScene " + current_button.SceneName);
                                    // An empty SceneName returns from HandleInput entirely, which
                                    // skips the remaining buttons and the release handling for
                                    // this frame.
                                    if (current_button.SceneName == String.Empty)
                                    {
                                        return;
                                    }

                                    if ((current_button.BtnType == CButton.ButtonType.ButtonMenuLevelSelect))
                                    {
                                        // Nothing loads yet; these flags start the handshake that
                                        // first shows "Loading...".
                                        bLoadingLevel = true;
                                        loadscene = current_button.SceneName + AppData.LoadRes;

                                    }
                                    else
                                    {
                                        AppData.LoadedFromScene = Application.loadedLevelName;

                                        Application.LoadLevel(19);
                                        Application.LoadLevel(current_button.SceneName + AppData.LoadRes);
                                    }
                                }
                            }
                        }                                            
                    }
                }

            }
        }
        #endregion

        // On release, stars are checked first and then every enabled button, using the same
        // inscribed-circle hit test. For each hit button, NavToScene wins over NavToWeb, which
        // wins over the sound and credit actions.
        if (Input.GetMouseButtonUp(0))
        {

            HandleStarPress(touchPos);

            foreach (CButton current_button in Buttons)
            {
                if (current_button.Enabled)
                {                
                    Vector2 CurrentButtonRectCenter = current_button.ButtonRect.center;
                    float CurrentButtonRadius = (current_button.ButtonRect.xMax - CurrentButtonRectCenter.x) * 1.0f;
                    float DistanceToClick = (touchPos - CurrentButtonRectCenter).magnitude;

                    if (DistanceToClick < CurrentButtonRadius)
                    {
                        if (current_button.NavToScene)
                        {

                            Debug.Log("NavToScene " + current_button.SceneName);
                            if (current_button.SceneName == String.Empty)
                            {
                                return;
                            }
                            // Unlike the held level-button path, this loads at once without a
                            // loading frame, still recording the scene it came from.
                            AppData.LoadedFromScene = Application.loadedLevelName;

                            Application.LoadLevel(19);
                            Application.LoadLevel(current_button.SceneName + AppData.LoadRes);
                        }
                        else if (current_button.NavToWeb)
                        {
                            Debug.Log("NavToWeb" + current_button.WebAddress);
                            // An empty address returns from HandleInput, so later buttons are not
                            // checked this frame.
                            if (current_button.WebAddress == String.Empty)
                            {
                                return;
                            }

                            Application.OpenURL(current_button.WebAddress);
                        }
                        else if ((current_button.BtnType == CButton.ButtonType.ButtonInGame) &&
                            (current_button.InGameBtnType == CButton.InGameButtonType.InGameSound))
                        {
                            // Flips the stored sound setting, swaps the button texture to match,
                            // and applies the setting to the AudioSource right away.
                            if (AppData.SoundEnabled)
                            {
                                AppData.SoundEnabled = false;
                                current_button.ButtonTex = current_button.ButtonAltTex;

                            }
                            else
                            {
                                AppData.SoundEnabled = true;
                                current_button.ButtonTex = current_button.ButtonNormalTex;
                            }

                            HandleGlobalSound();
                        }
                        else if ((current_button.BtnType == CButton.ButtonType.ButtonInGame) &&
                          (current_button.InGameBtnType == CButton.InGameButtonType.InGameCredit))
                        {
                            if (CreditView != null)
                            {
                                // The loop still finishes handling the remaining buttons this
                                // frame. From the next frame, OnGUI and HandleInput return early
                                // while the credit view is enabled.
                                CreditView.enabled = true;
                            }
                        }

                    }
                }
            }
        }

    }

    
}
