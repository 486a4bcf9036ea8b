/*
 * Non-playable character that throws fruit baskets. A caller hands it a pooled object through
 * PrepareBusket, which gives that object a reference fruit's look and parks it on the porter's top
 * edge. Throw then launches it toward a random point near Target. BusketInHand counts throws left,
 * and Throw clears the CanThrow flag that CanThrowFruit also requires.
 */
using System;
using UnityEngine;

[Serializable]
public class CFruitBusketPorter : CObj
{
	public	Texture2D			FruitBusketTex;
	private CObj				AquiredFruit;
	public	Vector2				Target;
	private int					CurrentTarget;
	
	public	bool				Once				=	true;
	
	public	int					BusketInHand		=	1;
	
	public CFruitBusketPorter()
	{
		ObjType				=	ObjectType.Character;
		CharType			=	CharacterType.NonPlayable;
		NPCType				=	NonPlayableCharacterType.FruitBusketPorter;
		CharacterMode		=	CharacterModeType.Throw;
		
		PrepareAnimation(AnimationType.OneShot);
		ResetAnimation();
		Debug.Log("CFruitBusketPorter instatiat...");
	}
	
	/// <summary>
	/// Builds a new basket sized to FruitBusketTex times the image scale, so FruitBusketTex must be
	/// set first.
	/// </summary>
	private CFruitBusket PrepareFruitBusket()
	{
		CFruitBusket	Fruit	=	new CFruitBusket();
		
		Fruit.ObjTex			=	FruitBusketTex;

		Fruit.ObjRect.width		=	FruitBusketTex.width * AppData.ImageScaleX;
		Fruit.ObjRect.height	=	FruitBusketTex.height * AppData.ImageScaleY;
		
		return Fruit;
	}
	
	/// <summary>
	/// Takes ownership of Fruit and turns off its collision while held; size comes from RefFruit's
	/// texture times the image scale.
	/// </summary>
	public void PrepareBusket(CObj Fruit, CObj RefFruit)
	{
		AquiredFruit					=	Fruit;
		AquiredFruit.Owner				=	this;
		AquiredFruit.Enabled			=	true;
		AquiredFruit.Visible			=	true;
		AquiredFruit.HasCollision		=	false;
		
		AquiredFruit.ObjRect.x	=	0;
		AquiredFruit.ObjRect.y	=	0;
		
		AquiredFruit.ObjRect.width		=	RefFruit.ObjTex.width * AppData.ImageScaleX;
		AquiredFruit.ObjRect.height		=	RefFruit.ObjTex.height * AppData.ImageScaleY;
		
		AquiredFruit.ObjRect.center	=	new Vector2(ObjRect.center.x, ObjRect.y);
		
		AquiredFruit.ObjTex				=	RefFruit.ObjTex;
		
		// When RefFruit has no frames, the existing frame array is kept and the copy loop does
		// nothing.
		if(RefFruit.AnimTexGeneric.Length > 0)
		{
			AquiredFruit.AnimTexGeneric = new Texture2D[RefFruit.AnimTexGeneric.Length];
		}
		
		for(int i=0;i<RefFruit.AnimTexGeneric.Length;i++)
		{
			AquiredFruit.AnimTexGeneric[i] = RefFruit.AnimTexGeneric[i];
		}		
	}
	
	public void LoadFrameSequence()
	{
		AnimTexThrow = new Texture2D[237];
		for(int i=3;i<=239;i++)
		{	
			string FullTexName = null;
			
			if(i < 10)
			{
				FullTexName = "gorilla two_000" + i;
			}
			else if(i < 100)
			{
				FullTexName = "gorilla two_00" + i ;
			}
			else if(i < 1000)
			{
				FullTexName = "gorilla two_0" + i ;
			}
		}
	}
	
	public bool Throw(float Speed)
	{
		bool	Thrown	=	false;
		
		if (BusketInHand > 0)
		{
			if (AquiredFruit != null)
			{
				Vector2		DestPosition;
				
				// Random spot up to 150 units either side of Target.x and 20 to 100 units smaller
				// in y; for Target (400, 300), x falls in 250 to 550 and y in 200 to 280.
				DestPosition						=	new Vector2(UnityEngine.Random.Range(Target.x-150.0f, Target.x+150.0f),
																	UnityEngine.Random.Range(Target.y-20.0f, Target.y-100.0f));
				
				AquiredFruit.Forward				=	DestPosition-new Vector2(ObjRect.center.x, ObjRect.y);
				AquiredFruit.ThrowSpeed				=	Speed;
			
				AquiredFruit.Movable				=	true;
				// The path starts 30% across the porter's width on its top edge, while Forward is
				// measured from the top centre.
				AquiredFruit.PrepareMotionPath(new Vector2(ObjRect.x + ObjRect.width * 0.3f, ObjRect.y), DestPosition);
			
				AquiredFruit.Enabled				=	true;
				AquiredFruit.Visible				=	true;
			
				Thrown								=	true;
			}
		
			// A throw is used up even when no basket was prepared, and CanThrow is cleared either
			// way.
			BusketInHand--;
		
			if (AquiredFruit != null)
			{
				Debug.Log(Tag + " Throws " + AquiredFruit.Tag);
			}
		}

		CanThrow							=	false;
		
		return Thrown;
	}
	
	public bool CanThrowFruit()
	{
		return BusketInHand > 0 && CanThrow;
	}
}
