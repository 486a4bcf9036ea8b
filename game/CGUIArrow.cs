/*
 * GUI arrow that DrawArrow paints rotated toward a look direction.
 */
using System;
using UnityEngine;

[Serializable]
public class CGUIArrow : CObj
{
	public CGUIArrow()
	{
		ObjType		=	ObjectType.Gui;
		GUIObjType	=	GUIObjectType.GUIArrow;
		AnimType	=	AnimationType.Undefined;
	}
	
	public void DrawArrow(Vector2 Look, float Scale)
	{
		if (ObjTex != null)
		{
			Matrix4x4 SavedMatrix;
			SavedMatrix = GUI.matrix;
			
			// Vector2.Angle is unsigned, so the angle stays within 0 to 180 on either side of
			// Look.
			float angle					=	Vector2.Angle(-Vector2.right, Look);
			Quaternion quat				= 	Quaternion.Euler(0, 0, angle - 50);
			// The -1 factors flip the texture on both axes and Scale*0.5 halves it, so Scale 2
			// draws it at texture size around ObjRect's corner.
			Matrix4x4 ScaleInMatrix		= 	Matrix4x4.TRS(new Vector3(ObjRect.x, ObjRect.y, 0),
															quat, 
															new Vector3(-1.0f * Scale * 0.5f, 
																		-1.0f * Scale * 0.5f, 
																		1));
																	
			GUI.matrix = ScaleInMatrix;
			
			GUI.DrawTexture(new Rect(0, 0, ObjTex.width, ObjTex.height), ObjTex);
			
			// Restoring the saved matrix keeps later GUI calls from drawing rotated.
			GUI.matrix = SavedMatrix;
		}
	}
}
