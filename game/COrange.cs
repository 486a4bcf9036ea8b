using System;
using UnityEngine;

[Serializable]
public class COrange : CObj
{
	/// <summary>
	/// An orange that flies on a curved path and starts as a non-target.
	/// </summary>
	public COrange()
	{
		Tag				=	"Orange";
		ObjType			=	ObjectType.NonPlayableObject;
		NonPlayableObjType =	NonPlayableObjectType.Fruit;
		FruitObjType	=	FruitTType.Orange;
		FruitTarget		=	FruitTargetType.NonTarget;
		PrepareAnimation(AnimationType.Loop);
		ObjPhysicsType	=	PhysicsType.Dynamic;
		ObjMotionPath	=	PhysicsMotionPathType.MotionPathCurve;
	}
}
