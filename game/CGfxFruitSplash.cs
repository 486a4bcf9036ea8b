/*
 * Fruit splash effect. CopySplash takes the texture and frames of a reference splash, and
 * PrepareSplash then places it and shows a looping animation for half a second.
 */
using System;
using UnityEngine;

[Serializable]
public class CGfxFruitSplash : CObj
{
	public CGfxFruitSplash()
	{
		Tag		=	"Fruit Splash";
		AnimType	=	AnimationType.Loop;
		ObjType		=	ObjectType.NonPlayableObject;
	}
	
	public void CopySplash(CGfxFruitSplash RefSplash)
	{
		ObjTex = RefSplash.ObjTex;
		if(RefSplash.AnimTexGeneric.Length > 0)
		{
			AnimTexGeneric = new Texture2D[RefSplash.AnimTexGeneric.Length];
		}
		
		for(int i=0;i<RefSplash.AnimTexGeneric.Length;i++)
		{
			AnimTexGeneric[i] = RefSplash.AnimTexGeneric[i];
		}
		
		// At 1024x768 the splash is drawn 30% larger than its texture; other resolutions use the
		// texture size.
		if(AppData.LoadRes == "1024x768")
		{
			ObjRect.width	=	RefSplash.ObjTex.width * 1.3f;
			ObjRect.height	=	RefSplash.ObjTex.height * 1.3f;
		}
		else
		{
			ObjRect.width	=	RefSplash.ObjTex.width;
			ObjRect.height	=	RefSplash.ObjTex.height;
		}
	}	

	public void PrepareSplash(Vector2 SplashPos)
	{
		ObjRect.center = SplashPos;
		Enabled = true;
		Visible = true;
		
		PrepareAnimation(AnimationType.Loop);
		AutoHide(0.5f);
	}
}
