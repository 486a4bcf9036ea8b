/*
 * Mango fruit: a non-target object with looping animation on a curved path, set hidden and
 * disabled when built.
 */
using System;
using UnityEngine;

[Serializable]
public class CMango : CObj
{
	public CMango()
	{
		Tag				=	"Mango";
		ObjType			=	ObjectType.NonPlayableObject;
		NonPlayableObjType =	NonPlayableObjectType.Fruit;
		FruitObjType	=	FruitTType.Mango;
		FruitTarget		=	FruitTargetType.NonTarget;
		PrepareAnimation(AnimationType.Loop);
		ObjPhysicsType	=	PhysicsType.Dynamic;
		ObjMotionPath	=	PhysicsMotionPathType.MotionPathCurve;
		
		Visible			=	false;
		Enabled			=	false;
	}
}
