/*
 * Plays AnimatedCutScene frames as a cut scene with captions, then loads GotoScene plus
 * AppData.LoadRes. Each frame is held opaque for a positive half, then faded out over a negative
 * half while the next frame, already set as BG, shows beneath it. Tick counts down on each Update
 * and ToggleTime switches halves and frames. OnGUI draws from FrameID and AlphaFG, and a click
 * skips ahead.
 */
using UnityEngine;

public class SceneCenamatic : MonoBehaviour 
{
	public CButton[] Buttons;
	public Rect BGRect;
	public Texture2D BG,Mask;
	public Texture2D[] AnimatedCutScene;
	public string GotoScene;

	int FrameID;
	float Interval; 
	float time;
	float PositiveHalfInterval=4.0f;
	float NegativeHalfInterval=3.0f;
	bool PositiveHalf=true;
	float AlphaFG=1.0f;
	bool PerformTick=true;
	string[] Dialogs;
	public GUIStyle DialogStyle;
	public GUIStyle SubtitleStyle;
	Rect DialogRect;
	public Rect SubtitleRect;

	#region PrivateMethods
	// Use this for initialization
	void Start () 
	{
		BGRect.width=BG.width * AppData.ImageScaleX;
		BGRect.height=BG.height * AppData.ImageScaleY;

		foreach(CButton btn in Buttons)
		{
			if(btn.ButtonTex!=null)
			{
				btn.ButtonRect.width=btn.ButtonTex.width * AppData.ImageScaleX;
				btn.ButtonRect.height=btn.ButtonTex.height * AppData.ImageScaleY;
				btn.ButtonRect.x=btn.ButtonRect.x * AppData.ImageScaleX;
				btn.ButtonRect.y=btn.ButtonRect.y * AppData.ImageScaleY;
			}
		}
		Interval=PositiveHalfInterval;
		time=Interval;


		// Dialogs gets one slot per frame but three captions are written, so at least three frames
		// are needed; later slots stay null.
		if(AnimatedCutScene.Length>0)
		{
			Dialogs=new string[AnimatedCutScene.Length];
			Dialogs[0]="One day Tonty and Monty, the twins, went exploring in the jungle.";
			Dialogs[1]="All of a sudden a band of apes, known as Fruit Bandits, abducted Monty.";
			Dialogs[2]="Now Tonty will have to rescue Monty from the Fruit Bandits; and all he has is a slingshot.";
		}

		// 960x640 takes the 800x480 caption rects. Any other LoadRes than these and 1024x768
		// leaves DialogRect empty.
		if(AppData.LoadRes=="800x480" || AppData.LoadRes=="960x640")
		{
			DialogRect=new Rect(Screen.width*0.21f,35,Screen.width*0.5f,256);
			SubtitleRect=new Rect(0,Screen.height-50,Screen.width,500);
		}
		else if(AppData.LoadRes=="1024x768")
		{
			DialogRect=new Rect(Screen.width*0.25f,100,Screen.width*0.5f,256);
			SubtitleRect=new Rect(0,Screen.height-50,Screen.width,500);
		}
	}

	void Tick()
	{
		if(PerformTick)
		{
			if(time<0.0f)
			{
				ToggleTime();
			}
			else 
			{ 
				if(!PositiveHalf)
				{
					// Linear fade: 1.5 s left of 3 gives AlphaFG 0.5; the positive half leaves it
					// at 1.
					AlphaFG=(time/NegativeHalfInterval);
				}

				time-=Time.deltaTime;
			}
		}
	}
	
	void ToggleTime()
	{
		// Opaque hold over: the next frame becomes BG beneath the fading one, or after the last
		// frame ticking stops and the next scene loads.
		if(PositiveHalf)
		{
		    PositiveHalf=false;
			time=NegativeHalfInterval;
			if(FrameID+1<AnimatedCutScene.Length)
			{
				BG=AnimatedCutScene[FrameID+1];
			}
			else
			{
				PerformTick=false;
				Application.LoadLevel(GotoScene+AppData.LoadRes);
			}
		}
		else
		{
			// Fade over: the next frame becomes current at full alpha.
			PositiveHalf=true;
			time=PositiveHalfInterval;
			AlphaFG=1.0f;
			if(FrameID<AnimatedCutScene.Length-1)
			{
				FrameID++;
			}
			
		}
	}

	void OnGUI()
	{
		if(BG != null)
		{
			GUI.color=Color.white * 1.0f;
			GUI.DrawTexture(BGRect,BG);
		}

		if(this.AnimatedCutScene.Length>0)
		{
			GUI.color=Color.white * AlphaFG;
			SubtitleStyle.normal.textColor=Color.white * AlphaFG;
			// Frames from index 2 on caption in DialogRect in black; frames 0 and 1 use the bottom
			// SubtitleRect, with text fading by AlphaFG.
			if(FrameID>1)
			{
				DialogStyle.normal.textColor=Color.black;
			}
			else
			{
				DialogStyle.normal.textColor=Color.white;
			}

			if(this.AnimatedCutScene[FrameID])
			{
				GUI.DrawTexture(this.BGRect,this.AnimatedCutScene[FrameID]);
			}
		}

		// Captions draw only when Mask is set, over the mask tinted across the full screen.
		if(this.Mask != null)
		{
			GUI.color=Color.white * 0.75f;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Mask);
			
			GUI.color=Color.white;
			
			if(FrameID>1)
			{	
				GUI.Label(DialogRect,this.Dialogs[FrameID],DialogStyle);
			}
			else
			{
				GUI.Label(this.SubtitleRect,this.Dialogs[FrameID],SubtitleStyle);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Tick();
		HandleScreen();
		HandleInput();
	}

	void HandleScreen()
	{
		// Only updates the stored pixel count; rects computed in Start are not rebuilt.
		int screenSize = Screen.width * Screen.height;
		if (screenSize != AppData.EffectiveScreenSize)
		{
			Debug.Log("Screen Size changed!");
			AppData.EffectiveScreenSize = screenSize;
		}
	}

	void HandleInput()
	{
		if (Input.GetMouseButtonUp(0) )
		{
			// An empty GotoScene disables skipping.
			if(GotoScene==string.Empty)
			{
				return;
			}
			Application.LoadLevel(GotoScene+AppData.LoadRes);
		}
	}
	#endregion
}
