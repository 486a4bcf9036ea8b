/*
 * Fruit basket that flies on a curved path as a dynamic object; it is not a target and starts
 * disabled and hidden until a thrower prepares it.
 */
using UnityEngine;
using System;

[Serializable]
public class CFruitBusket : CObj
{
	public CFruitBusket()
	{
		Tag						=	"FruitBusket";
		ObjType					=	ObjectType.NonPlayableObject;
		NonPlayableObjType		=	NonPlayableObjectType.FruitBusket;
		FruitObjType			=	FruitTType.FruitBusket;
		FruitTarget				=	FruitTargetType.NonTarget;
		ObjPhysicsType			=	PhysicsType.Dynamic;
		ObjMotionPath			=	PhysicsMotionPathType.MotionPathCurve;
		Enabled					=	false;
		Visible					=	false;
	}	
}
