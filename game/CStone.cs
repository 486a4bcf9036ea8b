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
	
	/// <summary>
	/// Draws TrailTex behind the flying stone, reaching back from its centre along -Forward.
	/// </summary>
	public void				DrawTrail(float Scale)
	{
		if (TrailTex != null && Movable)
		{
			Vector2	TrailCenter		=	ObjRect.center - Forward.normalized * (TrailTex.height * Scale * 0.5f);
			Rect	TrailRect		=	new Rect(0, 0, TrailTex.width * Scale, TrailTex.height * Scale);
			
			TrailRect.center		=	TrailCenter;
			GUI.DrawTexture(TrailRect, TrailTex);
		}
	}
}
