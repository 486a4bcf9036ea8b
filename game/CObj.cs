/*
 * Base for game objects: it carries the texture, rectangles, state flags and type tags, and
 * supplies frame animation, a falling-arc motion path and a timed auto-hide. Animate picks frames
 * by animation type and object kind. NPC characters run Throw and Idle cycles on one shared frame
 * timer and raise CanThrow at a single release frame. PrepareMotionPath works out the arc once,
 * and UpdateMotionPath moves ObjRect along it each frame.
 */
using UnityEngine;


[System.Serializable]
public class CObj
{

	// all main type
	int ThrowID = 15;
    public enum ObjectType
    {
        Character,
        Props,
        Gui,
        Powerup,
        NonPlayableObject,
        PlayableObject,
        Undefined
    }

    public enum CharacterRoleType
    {
        RoleNormal,
        RolePorter,
        RoleGiraffe,
        Undefined
    }

    public enum NonPlayableCharacterType
    {
        Monkey,
        Gorrila,
        FruitBusketPorter,
        Undefined
    }

    public enum PlayableObjectType
    {
        Stone,
        Undefined
    }

    public enum FruitTargetType
    {
        NonTarget,
        Target,
        Undefined
    }

    public enum NonPlayableObjectType
    {
        Fruit,
        FruitBusket,
        Beehive,
        Bee,
        Undefined
    }
    public enum FruitTType
    {
        Lemon,
        Mango,
        Orange,
        Pinapple,
        FruitBusket,
        Undefined
    }

    public enum PowerupType
    {
        FruitNet,
        TimeFreez,
        Undefined
    }

    public enum GUIObjectType
    {
        GUIArrow,
        GUIGlass,
        Effect,
        Undefined
    }
    
    public enum GUIEffectType
    {
        FruitSplash,
        Undefined
    }
	

    public enum CharacterType
    {
        NonPlayable,
        Player,
        NonPlayableObject,
        PlayableObject,
        Undefined
    }

    public enum CharacterModeType
    {
        Idle,
        Kidding,
        HideNSeek,
        Throw,
        Generic,
        Undefined
    }

    public enum CharacterPositionType
    {
        Left,
        Front,
        Right,
        Undefined
    }
    public enum PhysicsType
    {
        Static,
        Dynamic,
        Undefined
    }

    public enum PhysicsMotionPathType
    {
		MotionPathLine,
		MotionPathCurve,
        Undefined
    }

    public enum AnimationType
    {
        OneShot,
        Loop,
        Programmable,
        Undefined
    }
	// all main type

    public Texture2D ObjTex;
    public Rect ObjRect;
    public Rect CollisionRect;
	public string Tag;
	public bool Enabled = true;
	public bool Visible = true;
	public bool Movable = false;
	public bool Dispose = false; // was Diable rather now meaning to be disposed, 
	// on soon distroyed after action of Disable
	public Vector2 Forward = Vector2.zero;
	public int HitPoint = 1;
	public int StoneGenerate = 1;
	
	
	
	protected ObjectType ObjType = ObjectType.Undefined;
	public CharacterRoleType CharacterRole;
	public FruitTargetType FruitTarget;
	protected CharacterType	 CharType = CharacterType.Undefined;
	protected NonPlayableCharacterType NPCType = NonPlayableCharacterType.Undefined;
	protected NonPlayableObjectType NonPlayableObjType = NonPlayableObjectType.Undefined;	
	protected PlayableObjectType PlayableObjType = PlayableObjectType.Undefined;		
	protected GUIObjectType GUIObjType = GUIObjectType.Undefined;
	protected GUIEffectType GUIEffect;
	
	public FruitTType FruitObjType = FruitTType.Undefined;
	
    protected PhysicsType ObjPhysicsType;
    protected PhysicsMotionPathType ObjMotionPath;
    protected AnimationType AnimType = AnimationType.Undefined;
	
	
    public CharacterModeType CharacterMode = CharacterModeType.Undefined;
	
	
 	public Texture2D[] AnimTexThrow;
    public Texture2D[] AnimTexIdle;
    public Texture2D[] AnimTexHideNSeek;
    public Texture2D[] AnimTexKidding ;
    public Texture2D[] AnimTexGeneric; 
	public int ThrowFrameID;
    public int IdleFrameID;
    public int KiddingFrameID;
    public int GenericFrameID;
    public int ProgrammableFrameID; // controllable by script for then we would know at which frame it is working
	
	float ThrowFrameTime;
	int InternalThrowFrameID = -1;
	 float ThrowInterval = 5;
	protected bool CanThrow;
	float ThrowTime;
	
	
	
	float IdleInterval = 2;
	float IdleFrameTime;
	
	float FrameInterval = 0.075f;
	float KiddingFrameTime;
	float GenericFrameTime;
	float ProgrammableFrameTime;
	
	float FrameTime;
	float IdleTime;
	
 	private bool CanGoToIdle = false;
    private bool CanGoToThrow = false;
	
    public bool ForceIdle = false; 

    /// <summary>
    /// Set by CPlayer.PrepareStone to the player holding the stone.
    /// </summary>
    public CObj Owner;
	
	
	
	
	// kinematics t calculation	- projectiles single stone - 
	float A = 350;
	public float ThrowSpeed;
	
	float RadiusOfCurveX = 0;
	float RadiusOfCurveY = 0;
	Vector2 CenterOfCurve;
	float StartAngleX = 0;
	float StartAngleY = 0;
	float EndAngleOfCurve = 0;
	float Direction = 0;
	float AspectOfCurve = 1;
	float CurveTime;
	float CurveSpeedCoff;
	
	public bool HasCollision = false;
	public CObj CollisionWith;
	
	
	bool Animated = true;
	float AutoHideInterval = 0; // after some times automatically switch toward its enabled or disaabled, 
	
	public int PlaceID;
	bool EnableAutoHide = false;
	
	
	/// <summary>
	/// The mode actually being animated. CharacterMode is copied into it only when Ready is set at
	/// the end of a cycle, so mode changes take effect between cycles. Its default is Idle, the
	/// first enum value.
	/// </summary>
	CObj.CharacterModeType ActiveMode; // for always
	
	bool Ready = false;
	float T = 0;
	float Hv = 0.0f;
	float StartX = 0;
	float StartY = 0;
	float Vd;
	float Hd;
	
	
	
    public CObj()
    {

    }
	
	
	
	
	
	
	/// <summary>
	/// Restarts the clock that time-based generic frames count from.
	/// </summary>
	public void PrepareAnimation(AnimationType AnimType)
	{
		this.AnimType = AnimType;
		Animated = true;
		GenericFrameTime = Time.time;
	}
	
	/// <summary>
	/// Pause and Stop both just clear Animated; PlayAnimation resumes from the current frame.
	/// </summary>
	public void PauseAnimation()
	{
		Animated = false;
	}
	
	public void PlayAnimation()
	{
		Animated = true;
	}
	
	public void StopAnimation()
	{
		Animated = false;
	}
	
	
	
	
	/// <summary>
	/// Advances FrameID by one each time the shared FrameTime countdown drops below zero, about
	/// every 0.075 seconds or roughly 13 a second. It wraps to 0 when FrameID already equals
	/// FrameLimit.
	/// </summary>
	int StepFrame(ref int FrameID, int FrameLimit)
	{
		if (FrameTime < 0) {
            if (FrameID < FrameLimit)
            {
                FrameID += 1;
            }
            else
            {
                FrameID = 0;
            }

            FrameTime = FrameInterval;
        }
        else
        {
            FrameTime -= Time.deltaTime;
        }
		
		
		return FrameID;
	}
    public void Animate(float fps)
    {	
		

        if (Animated == false) return;

        // Latching here resets the new mode's frame counter, so a throw or idle cycle starts from
        // its first frame.
        if (Ready)
        {
            ActiveMode = CharacterMode;
            if (ActiveMode == CharacterModeType.Throw)
            {
                ThrowFrameID = 0;
            }

            if (ActiveMode == CharacterModeType.Idle)
            {
                IdleFrameID = 0;
            }
			
			FrameTime = FrameInterval;
			Ready  = false;
        }
		
        // NPC frame cycles run only for looping characters; looping props, one-shot GUI effects
        // and programmable objects take the branches below.
        if (AnimType == AnimationType.Loop && ObjType == ObjectType.Character)
        {
            // 1. if NPC is in throw mode
            // 2. if NPC is in kidding mode
            if (ActiveMode == CharacterModeType.Throw)
            {
				
                if (AnimTexThrow.Length > 0)
                {
                    {
						StepFrame(ref ThrowFrameID, AnimTexThrow.Length);
						
						// The implicit bool of a Unity object skips null or destroyed textures,
						// keeping the previous frame.
						if (AnimTexThrow[ThrowFrameID]) ObjTex = AnimTexThrow[ThrowFrameID];
						
						
						// At the start of each throw cycle the release frame is armed from the
						// role: 15 by default, 105 for porters, 29 for giraffes. A release frame
						// past the last throw frame means CanThrow never turns true.
						if (ThrowFrameID == 0)
						{
							if (CharacterRole == CObj.CharacterRoleType.RolePorter)
								ThrowID = 105;
							else if (CharacterRole == CObj.CharacterRoleType.RoleGiraffe)
								ThrowID = 29;
							
							
							InternalThrowFrameID = ThrowID;
						}
						if (ThrowFrameID == InternalThrowFrameID) // right moment to be thrown
						{
							CanThrow = true;
							// Disarming makes the release fire only once per cycle.
							InternalThrowFrameID = -1;
						}
						
                        if (ThrowFrameID == AnimTexThrow.Length-1){
							
							// Porters vanish after one throw cycle and drop to Undefined mode;
							// others fall back to Idle, and Ready latches that mode on the next
							// call.
							if (CharacterRole == CharacterRoleType.RolePorter)
							{
								Enabled = false;
								Visible = false;
								CharacterMode = CharacterModeType.Undefined;
							}
							else
							{
								CharacterMode = CharacterModeType.Idle;
							}
							
                             Ready = true;
						}
							
                        
                    }
                }
            }
            else if (ActiveMode == CharacterModeType.Idle)
            {
                if (AnimTexIdle.Length > 0)
                {
                    {
						StepFrame(ref IdleFrameID, AnimTexIdle.Length);
						
						if (AnimTexIdle[IdleFrameID]) ObjTex = AnimTexIdle[IdleFrameID];
						
                        // Setting Ready at the last idle frame is what lets a new mode from
                        // CharacterMode take over.
                        if (IdleFrameID == AnimTexIdle.Length-1){
							Ready = true;
						}
                        
                    }
                }
            }
            else if (ActiveMode == CharacterModeType.Kidding)
            {

            }
			 
        }
        else if  (AnimType == AnimationType.Loop && ObjType == ObjectType.NonPlayableObject) // now one after another the object will be rendered
        {
			RenderGenericAnim(fps);
			
        }
		else if  (AnimType == AnimationType.OneShot && ObjType == ObjectType.Gui) // now one after another the object will be rendered
        {
			if (GUIEffect == GUIEffectType.FruitSplash)
			{
				RenderGenericAnim(fps);
				// The splash plays once: when the time-based frame reaches the last texture, the
				// effect hides itself and asks to be disposed.
				if (GenericFrameID == AnimTexGeneric.Length - 1)
				{					
					Visible = false;
					Enabled = false;
					Dispose = true;					
					Animated = false;
				}
			}
			
        }
        else if  (AnimType == AnimationType.Programmable && AnimTexGeneric.Length > 0 && ProgrammableFrameID > -1 && ProgrammableFrameID < AnimTexGeneric.Length) // now one after another the object will be rendered
        {
			// The frame is chosen from outside, for example by CPlayer's Look methods.
			if (AnimTexGeneric[ProgrammableFrameID])  ObjTex = AnimTexGeneric[ProgrammableFrameID]; 
			// will be controlled by inherited class
        }
	}
	
	void RenderGenericAnim(float fps)
	{
		
		// for generic animation
			if (AnimTexGeneric != null)
			{
				if (AnimTexGeneric.Length > 0) {
					// The frame index comes from elapsed time, not from calls: at 12 fps, 0.5
					// seconds after PrepareAnimation gives frame 6, which wraps to 2 with four
					// textures.
					GenericFrameID = (int)(fps * (Time.time - GenericFrameTime));
					GenericFrameID %= AnimTexGeneric.Length;
					
					
					if (AnimTexGeneric[GenericFrameID])  ObjTex = AnimTexGeneric[GenericFrameID]; 			
				
				}
			}
		
	}
	
	public void ResetAnimation()
	{
 
	}
	
	
	public  int GetAnimationFrameID(float FPS)
	{		
		// Uses total game time, so every object asking with the same FPS gets the same frame.
		return (int)(Time.time * FPS);
	}


    public void UpdateMotionPath()
    {
        if (ObjPhysicsType == PhysicsType.Dynamic && ObjMotionPath == PhysicsMotionPathType.MotionPathCurve)
        {
			// t1 is the horizontal distance covered, elapsed time times Hv; y works out to 0.5 × A
			// × elapsed², a constant-acceleration drop from the start point.
			float t1 = (Time.time - CurveTime) * Hv;
			float y	= 0.5f * A * t1 * t1 / Hv/ Hv;
			ObjRect.center = new Vector2(StartX + t1*Direction, StartY + y); 
        }
    }
			
    public void PrepareMotionPath(Vector2 From, Vector2 To)
    {
        if (ObjPhysicsType == PhysicsType.Dynamic && ObjMotionPath == PhysicsMotionPathType.MotionPathCurve)
        {
			// Start time for UpdateMotionPath; paths other than a dynamic curve are left
			// untouched.
			CurveTime = Time.time;
			
			
			CalculateCurve(From, To);
        }
    }
	
	
	void CalculateCurve(Vector2 From, Vector2 To)
	{
	
		// Forward is read as the displacement of the arc: its x sign gives Direction and its size
		// the horizontal span, and its y gives the vertical drop.
		float x = Forward.x; 
		float y = Forward.y;
		
		
		
		if (x > 0)
		{
			RadiusOfCurveX  = x * 0.5f;			
			Direction = 1;
		}
		else
		{
			RadiusOfCurveX  = -x * 0.5f;			
			Direction = -1;
		}
		
		Hd = 2 * RadiusOfCurveX;
		Vd = y;		
		
		
		// T = sqrt(2 × Vd / A) is the time to drop Vd under acceleration A, and Hv spreads the
		// horizontal span over it so both finish together. With Forward (200, 175), T = 350 / 350
		// = 1 second and Hv = 200. Vd must be positive: zero gives a T of 0, and a negative value
		// gives a NaN root.
		float val = 2 * A * Vd;
		val = Mathf.Sqrt(val);
		
		T = val / A;
		
		Hv = Hd/T;
		StartX = From.x;
		StartY = From.y;
	}


    /// <summary>
    /// Must be called each frame for AutoHide to count down.
    /// </summary>
    public void Update()
    {
		AutoHideHandler();
    }
	
	
	void AutoHideHandler()
	{
		if (EnableAutoHide)
		{
			// An interval of 0 still takes two calls: the first only pushes the countdown below
			// zero, and the second hides the object and marks it for disposal.
			if (AutoHideInterval < 0)
			{
				Visible = false;
				Enabled = false;
				EnableAutoHide = false;
				Dispose = true;
				
			}
			else
			{
				AutoHideInterval -= Time.deltaTime;
			}
		}
	}
	
	public void AutoHide(float interval)
	{
		AutoHideInterval = interval;
		EnableAutoHide = true;
	}
	
	
}
