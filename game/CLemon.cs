/*
 * Lemon fruit: a non-target object with looping animation that flies on a curved path.
 */
using System;
using UnityEngine;

[Serializable]
public class CLemon : CObj
{
	public CLemon()
	{
		Tag				=	"Lemon";
		ObjType			=	ObjectType.NonPlayableObject;
		NonPlayableObjType =	NonPlayableObjectType.Fruit;
		FruitObjType	=	FruitTType.Lemon;
		FruitTarget		=	FruitTargetType.NonTarget;
		PrepareAnimation(AnimationType.Loop);
		ObjPhysicsType	=	PhysicsType.Dynamic;
		ObjMotionPath	=	PhysicsMotionPathType.MotionPathCurve;
	}	
}
