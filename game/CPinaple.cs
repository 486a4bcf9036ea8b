using System;
using UnityEngine;

[Serializable]
public class CPinaple : CObj
{
	/// <summary>
	/// A pineapple that flies on a curved path and starts as a non-target.
	/// </summary>
	public CPinaple()
	{
		Tag				=	"Pinaple";
		ObjType			=	ObjectType.NonPlayableObject;
		NonPlayableObjType =	NonPlayableObjectType.Fruit;
		FruitObjType	=	FruitTType.Pinapple;
		FruitTarget		=	FruitTargetType.NonTarget;
		PrepareAnimation(AnimationType.Loop);
		ObjPhysicsType	=	PhysicsType.Dynamic;
		ObjMotionPath	=	PhysicsMotionPathType.MotionPathCurve;
	}
}
