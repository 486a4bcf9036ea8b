/*
 * Player character whose frame is set directly by the Look methods. It keeps one stone object,
 * refits it from a reference stone with PrepareStone, and launches it with Throw while StoneInHand
 * is above zero.
 */
using UnityEngine;

[System.Serializable]
public class CPlayer : CObj
{  

    public enum PlayerLookAtType
    {
        LookLeft,
        LookRight,
        LookFront,
        Undefined
    }

    public PlayerLookAtType LookAt = PlayerLookAtType.Undefined;
    public PlayerLookAtType PrevLookAt = PlayerLookAtType.Undefined;
	
	CObj AquiredStone;
	public int StoneInHand = 0;
	
	/// <summary>
	/// PrepareAnimation reassigns AnimType and starts the generic frame clock.
	/// </summary>
	public CPlayer() { 
        ObjType = ObjectType.Character;
        CharType = CharacterType.Player;
        AnimType = AnimationType.Programmable;
        CharacterMode = CharacterModeType.Generic; // player only has generic 
        PrepareAnimation(AnimationType.Programmable);// controllable by C#
    }

	
	public void PrepareStone(CObj Stone, CObj RefStone)
	{
		AquiredStone = Stone;
		Stone.Owner = this;
		Stone.Tag = Tag + "'s stone";
		Stone.Enabled = true;
		Stone.Visible = true;
		
		Stone.HasCollision = false;
		Stone.ObjTex = RefStone.ObjTex;
		
		Stone.ObjRect.width = RefStone.ObjTex.width*AppData.ImageScaleX;
		Stone.ObjRect.height = RefStone.ObjTex.height*AppData.ImageScaleY;
		// Places the stone centred over the player, on its top edge.
		Stone.ObjRect.center = new Vector2(ObjRect.center.x, ObjRect.y);
		
		// Both stones must really be CStone objects, or these casts throw InvalidCastException.
		CStone Aquired = (CStone)Stone;
		CStone Reference = (CStone)RefStone;
		
		Aquired.TrailTex = Reference.TrailTex; // reference
		
		
        // A reference with no frames leaves the stone's existing frame array in place.
        if (RefStone.AnimTexGeneric.Length > 0) Stone.AnimTexGeneric = new Texture2D[RefStone.AnimTexGeneric.Length];

        for (int i = 0; i < RefStone.AnimTexGeneric.Length; i++)
        {
			Stone.AnimTexGeneric[i] = RefStone.AnimTexGeneric[i];	
        }
	}
	
	public bool Throw(Vector2 From, Vector2 ThrowAt, float Speed)
	{
		bool ret = false;
		// PrepareStone must have run before the first throw, since AquiredStone is read here.
		if (StoneInHand > 0 && AquiredStone.ObjTex != null)
		{
	        AquiredStone.ObjRect.center = From;
	        // CObj.CalculateCurve reads Forward as the horizontal and vertical distance of the
	        // arc.
	        AquiredStone.Forward = ThrowAt;
	        AquiredStone.ThrowSpeed = Speed;
			AquiredStone.Movable = true;
			StoneInHand--;
			ret = true;
		}
		
		return ret; // for those who monitor data/ observer those value
	}
	
	public void Throw()
	{ 	
		
	}
	
	// for display sake it is its duty to be positioned on correct point
	public void LookLeft() {
        // Index into AnimTexGeneric: 0 left, 1 front, 2 right.
        ProgrammableFrameID = 0;
        LookAt = PlayerLookAtType.LookLeft;
    }

    public void LookRight() {
        ProgrammableFrameID = 2;
        LookAt = PlayerLookAtType.LookRight;        
    }

    public void LookUp() {
        ProgrammableFrameID = 1;
        LookAt = PlayerLookAtType.LookFront;
    }
	
	
	public void DisposeLastStone(){
	}
}
