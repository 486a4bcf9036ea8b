/*
 * Bee object: a non-playable object tagged "Bee" whose animation loops.
 */
using System;
using UnityEngine;

[Serializable]
public class CBee : CObj
{
	public CBee()
	{
		Tag						=	"Bee";
		ObjType					=	ObjectType.NonPlayableObject;
		NonPlayableObjType		=	NonPlayableObjectType.Bee;
		PrepareAnimation(AnimationType.Loop);
	}
}
