/*
 * Beehive object with programmable-frame animation: PrepareHive fits its rectangle to the texture
 * and screen scale, and DestroyHive switches the shown frame to frame 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CBehive : CObj
{
	public CBehive()
	{
		Tag						=	"Behive";
		ObjType					=	ObjectType.NonPlayableObject;
		NonPlayableObjType		=	NonPlayableObjectType.Beehive;
		PrepareAnimation(AnimationType.Programmable);
	}
	
	public void 		PrepareHive()
	{
		if (ObjTex != null)
		{
			ObjRect.width			=	ObjTex.width * AppData.ImageScaleX;
			ObjRect.height			=	ObjTex.height * AppData.ImageScaleY;
	
			ObjRect.x				=	ObjRect.x * AppData.ImageScaleX;
			ObjRect.y				=	ObjRect.y * AppData.ImageScaleY;
		}
	}
	
	public void		DestroyHive()
	{
		ProgrammableFrameID		=	1;
	}
}
