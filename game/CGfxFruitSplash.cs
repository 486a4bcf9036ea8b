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
	
	public void CopySplash(CGfxFruitSplash ReffSplash)
	{
		ObjTex = ReffSplash.ObjTex;
		// The frame array is replaced only when the reference has frames, so an empty reference
		// leaves this splash's old frames in place.
		if(ReffSplash.AnimTexGeneric.Length > 0)
		{
			AnimTexGeneric = new Texture2D[ReffSplash.AnimTexGeneric.Length];
		}
		
		for(int i=0;i<ReffSplash.AnimTexGeneric.Length;i++)
		{
			AnimTexGeneric[i] = ReffSplash.AnimTexGeneric[i];
		}
		
		if(AppData.LoadRes == "1024x768")
		{
			ObjRect.width	=	ReffSplash.ObjTex.width * 1.3f;
			ObjRect.height	=	ReffSplash.ObjTex.height * 1.3f;
		}
		else
		{
			ObjRect.width	=	ReffSplash.ObjTex.width;
			ObjRect.height	=	ReffSplash.ObjTex.height;
		}
	}	

	public void PrepareSplash(Vector2 SplashPos)
	{
		ObjRect.center = SplashPos;
		Enabled = true;
		Visible = true;
		
		// The splash loops its frames and hides itself after half a second.
		PrepareAnimation(AnimationType.Loop);
		AutoHide(0.5f);
	}
}
