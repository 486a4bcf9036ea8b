using System;
using UnityEngine;

[Serializable]
public class CStone : CObj
{
	public Texture2D				TrailTex;
	
	public CStone()
	{
		Tag						=	"Stone";
		ObjType					=	ObjectType.PlayableObject;
		PlayableObjType			=	PlayableObjectType.Stone;
		ObjPhysicsType			=	PhysicsType.Dynamic;
		// Stones fly in a straight line, unlike the curved paths of the fruit.
		ObjMotionPath			=	PhysicsMotionPathType.MotionPathLine;
	}
	
	public void				DrawTrail(float Scale)
	{
	}
}
