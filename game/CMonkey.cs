/*
 * Non-playable monkey that throws fruit. AquireFruits holds its fruit entries and FruitsInHand
 * counts how many remain. PrepareFruit gives a pooled object a reference fruit's look and parks it
 * on the monkey's top edge. Throw then launches that object toward a random point near Target and
 * uses up one fruit.
 */
using System;
using UnityEngine;

[Serializable]
public class CMonkey : CObj
{
	public enum			CharacterPosition
	{
		PositionLeft			=	0,
		PositionRight			=	1,
		PositionFront			=	2,
		
		Undefined
	}
	
	public CharacterPosition	Position	=	CharacterPosition.Undefined;
	
	public	AcquisitionData[]	AquireFruits;
	public	int					FruitsInHand;	
	private CObj				AquiredFruit;
	
	public	Vector2				Target;
	private int					CurrentTarget;
	
	private CPlayer.PlayerLookAtType		PlayerLook	=	CPlayer.PlayerLookAtType.Undefined;
	private CPlayer.PlayerLookAtType		PrevPlayerLook	=	CPlayer.PlayerLookAtType.Undefined;
	public	int				PlayerLookAtFrequency;
	
	public CMonkey()
	{
		ObjType				=	ObjectType.Character;
		CharType			=	CharacterType.NonPlayable;
		NPCType				=	NonPlayableCharacterType.Monkey;
		CharacterMode		=	CharacterModeType.Idle;
		CharacterRole		=	CharacterRoleType.RoleNormal;
		
		PrepareAnimation(AnimationType.Loop);
		ResetAnimation();
	}
	
	public void LoadFrameSequence()
	{
	}
	
	public void LoadFrameSequenceGiraffeThrow()
	{
	}
	
	public void LookAtPlayer(CPlayer Player)
	{
	}
	
	/// <summary>
	/// Entries are used from the end: with 3 in hand this returns index 2, and after one Throw it
	/// returns index 1.
	/// </summary>
	public AcquisitionData AquireFruitOfTypeFromSystem()
	{
		AcquisitionData		Aquire	=	null;
		
		if (FruitsInHand > 0)
		{
			Aquire					=	AquireFruits[FruitsInHand-1];
		}
		else
		{
			Aquire					=	null;
		}
		
		return Aquire;
	}
	
	public void PrepareFruit(CObj Fruit, CObj RefFruit)
	{
		AquiredFruit					=	Fruit;
		AquiredFruit.Owner				=	this;
		AquiredFruit.Enabled			=	true;
		AquiredFruit.Visible			=	true;
		AquiredFruit.HasCollision		=	false;
		
		// Size is taken from the reference texture without the image scale; at 1024x768 fruit
		// grows by 1.3, but a basket keeps its texture size.
		AquiredFruit.ObjRect.width		=	RefFruit.ObjTex.width;
		AquiredFruit.ObjRect.height		=	RefFruit.ObjTex.height;
		
		if (AppData.LoadRes == "1024x768")
		{
			if(AquiredFruit.FruitObjType !=	CObj.FruitTType.FruitBusket)
			{
				AquiredFruit.ObjRect.width		=	RefFruit.ObjTex.width * 1.3f;
				AquiredFruit.ObjRect.height		=	RefFruit.ObjTex.height * 1.3f;
			}
		}
		
		AquiredFruit.ObjRect.center	=	new Vector2(ObjRect.center.x, ObjRect.y);

		// The target flag is copied as well, so the pooled object takes on whether the reference
		// fruit is a target.
		AquiredFruit.FruitTarget 		= 	RefFruit.FruitTarget;
		AquiredFruit.ObjTex				=	RefFruit.ObjTex;
		
		if(RefFruit.AnimTexGeneric.Length > 0)
		{
			AquiredFruit.AnimTexGeneric = new Texture2D[RefFruit.AnimTexGeneric.Length];
		}
		
		for(int i=0;i<RefFruit.AnimTexGeneric.Length;i++)
		{
			AquiredFruit.AnimTexGeneric[i] = RefFruit.AnimTexGeneric[i];
		}		
	}
	
	public bool Throw(float Speed)
	{
		bool	Thrown	=	false;
		
		if (FruitsInHand > 0)
		{
			if (AquiredFruit != null)
			{
				Vector2		DestPosition;
				
				// Random spot up to 150 units either side of Target.x and 20 to 100 units smaller
				// than Target.y.
				DestPosition						=	new Vector2(UnityEngine.Random.Range(Target.x-150.0f, Target.x+150.0f),
																	UnityEngine.Random.Range(Target.y-20.0f, Target.y-100.0f));
				
				AquiredFruit.Forward				=	DestPosition-new Vector2(ObjRect.center.x, ObjRect.y);
				AquiredFruit.ThrowSpeed				=	Speed;
			
				AquiredFruit.Movable				=	true;
				AquiredFruit.PrepareMotionPath(new Vector2(ObjRect.x + ObjRect.width * 0.3f, ObjRect.y), DestPosition);
			
				AquiredFruit.Enabled				=	true;
				AquiredFruit.Visible				=	true;
			
				Thrown								=	true;
			}
		
			// One fruit is used up even when none was prepared, and CanThrow is cleared either
			// way.
			FruitsInHand--;
		}
		
		CanThrow							=	false;
		
		return Thrown;
	}
	
	public bool CanThrowFruit()
	{
		// FruitsInHand is not checked here; with an empty hand Throw returns false.
		return CanThrow;
	}
	
	public void ResetThrow()
	{
		CanThrow = false;
	}
	
	private void DisposeLastFruit()
	{
		// The count drops only when exactly one fruit is left.
		if (FruitsInHand-1 == 0)
		{
			FruitsInHand--;
		}
	}
}
