/*
 * GUI glass object with no animation that logs when created.
 */
using System;
using UnityEngine;

[Serializable]
public class CGUIGlass : CObj
{
	public CGUIGlass()
	{
		ObjType		=	ObjectType.Gui;
		GUIObjType	=	GUIObjectType.GUIGlass;
		AnimType	=	AnimationType.Undefined;
		
		Debug.Log("Created GUI Glass");
	}	
}
