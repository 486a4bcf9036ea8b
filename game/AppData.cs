/*
 * Holds game-wide settings and progress as static fields, so every part of the program reads and
 * writes one shared copy without creating an AppData object. It covers screen resolution and image
 * scaling, the loaded scene and next level, sound, per-level high scores and objective counts, and
 * a set of zero-initialised counters. The class has no methods.
 */
using System;

public class AppData
{ 
    /// <summary>
    /// The resolution is kept in two separate fields that both default to 800x480, and changing one
    /// does not update the other.
    /// </summary>
    public static string LoadRes = "800x480";
    public static ScreenRes eRes = ScreenRes.R800x480;

    public static float ImageScaleX = 1.0f;
    public static float ImageScaleY = 1.0f;

    public static int InitialStoneInLevel = 15;
    
    public static float AchivePoint = 5;

    /// <summary>
    /// Unlike the rest, these are instance fields, so each AppData object has its own copy.
    /// PreviousScene starts empty, while LoadedScene starts as a single space.
    /// </summary>
    private string PreviousScene = string.Empty;
    private string LoadedScene = " ";

    public static SceneType LoadedSceneType;

    public static int EffectiveScreenSize;
    public static int EffectiveResX;
    public static int EffectiveResY;

    public static string NextLevel = "MixFruitLevel";
    public static string LoadedFromScene;

    public static int TutorialStartFrame;
   
    public static bool SoundEnabled = true; 
    public static int TitlesLength = 6;  

    public static float AchivePointPercent = 0;

    //   Miscellaneous
    public static int HitAny = 0;
    
    public static int StoneInHand03 = 0;

    public static int AchivePointMixPercent80 = 0;

    public static int DoNotMissFirst10 = 0;

    public static int SliceFruitBasket = 0;

    public static int AchivePointPineapplePercent80 = 0;

    public static int DoNotMissFirstTargetFruit15 = 0;
 
    public static int StoneInHand05 = 0;

    public static int AchivePointMangoPercent80 = 0;

    public static int DoNotMissFirstTargetFruit20 = 0;

    public static int StoneInHand08 = 0;

    public static int AchivePointOrangePercent80 = 0;

    public static int DoNotMissFirst20 = 0;

    public static int HitBehive = 0;

    public static int AchivePointLemonPercent90 = 0;

    public static int NextUnlockedLevelId = 0;

    /// <summary>
    /// These ints have no initialiser, so they start at zero.
    /// </summary>
    public static int HighScoreInLevelMix;
    public static int HighScoreInLevelPineapple;
    public static int HighScoreInLevelMango;
    public static int HighScoreInLevelOrange;
    public static int HighScoreInLevelLemon;

    public static int NumberCompletedObjectiveInLemon;
    public static int NumberCompletedObjectiveInOrange;
    public static int NumberCompletedObjectiveInMango;
    public static int NumberCompletedObjectiveInPineapple;
    public static int NumberCompletedObjectiveInMix;

    public static int TotalScore;

    //Game Scene Type
    public enum SceneType
    {
        GUI = 0,
        GamePlay = 1,
        CutScene = 2
    } 

    public enum ScreenRes
    {
        /// <summary>
        /// With no explicit values, members are numbered from zero in declared order, so R800x480
        /// equals 2.
        /// </summary>
        R1024x768, R960x640, R800x480 
    }
}
