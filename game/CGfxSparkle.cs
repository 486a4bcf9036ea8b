/*
 * Sparkle effect. PrepareSparkle places it hidden at texture size, and Show later makes it visible
 * and looping for one second.
 */
using System;
using UnityEngine;

[Serializable]
public class CGfxSparkle : CObj
{
	public CGfxSparkle()
	{
		AnimType	=	AnimationType.Loop;
		ObjType		=	ObjectType.NonPlayableObject;
	}
	
	public void PrepareSparkle(Vector2 SparklePos)
	{
		ObjRect.center = SparklePos;
		
		Enabled = false;
		Visible = false;
		
		if (ObjTex != null)
		{
			ObjRect.width	=	ObjTex.width;
			ObjRect.height	=	ObjTex.height;
		}
	}
	
	public void Show()
	{
		Enabled = true;
		Visible = true;
		PrepareAnimation(AnimationType.Loop);
		AutoHide(1.0f);
	}
}
