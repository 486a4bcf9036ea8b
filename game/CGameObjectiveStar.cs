/*
 * Shows one of several star images for a scene's objective result. SetCurrentStar picks an
 * in-range index, Prepare scales the rectangle from the first image, and Render draws the chosen
 * star during an OnGUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class CGameObjectiveStar  {

	public SceneGamePlay.GameplaySceneType ForScene;
	public UnityEngine.Texture2D[] ObjectiveStars;
	public bool LevelUnlocked;
	public Rect ObjRect;
	
	int StarID;
	Texture2D ObjTex; 

	public void  SetCurrentStar(int Id)  {
		if (Id > -1 && Id < ObjectiveStars.Length) {
			StarID = Id;
		}
	}

	public void Prepare()
	{		
		ObjRect.width =  ObjectiveStars[0].width*AppData.ImageScaleX;
		ObjRect.height =  ObjectiveStars[0].height*AppData.ImageScaleY;
		// Scales the stored position in place, so a second call scales it again.
		ObjRect.x = ObjRect.x * AppData.ImageScaleX;
		ObjRect.y = ObjRect.y * AppData.ImageScaleY;
		
	} 
	
		
	
	public void Render()
	{
		if (StarID > -1 && StarID < ObjectiveStars.Length) {
			GUI.DrawTexture(ObjRect, ObjectiveStars[StarID]);
		}
	}
}
