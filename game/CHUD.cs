/*
 * Heads-up display for gameplay. Prepare must run first: it picks the target fruit icon and lays
 * out six CHUDItem icons and the sparkle for the screen resolution. The public counters are
 * written from outside, and RenderHUD draws them beside the icons on each GUI pass. It also draws
 * a completion banner that OnObjectiveComplete starts and that clears itself after
 * RenderObjectiveInterval seconds. RenderStatistics shows the same counters as text with two
 * percentages.
 */
using System;
using UnityEngine;

[Serializable]
public class CHUD
{
	public 	Texture2D 					StoneIcon;
	public 	Texture2D 					MangoIcon;
	public 	Texture2D 					LemonIcon;
	public 	Texture2D 					OrangeIcon;
	public 	Texture2D 					PineapleIcon;
	public 	Texture2D					TargetFruitIcon;
	public	CGfxSparkle					Sparkle;
	public 	GUIStyle 					GUITextStyle;
	
	private	CHUDItem[] 					HUDItems;
	private float						InterItemGap			=	1.0f;
	/// <summary>
	/// Top margin and left start of the fruit icon row, before scaling; Prepare at 1024x768
	/// quarters LeftAlingment in place, so a second call quarters it again.
	/// </summary>
	private float						TopAlingment			=	10.0f;
	private float						LeftAlingment			=	70.0f;
	
	/// <summary>
	/// Set by Prepare; its top-left corner anchors the target fruit icon.
	/// </summary>
	private	Rect						ScoreRect;
	
	public	int							NumberOfFruits;
	public 	int							NumberOfFruitAvilable;
	public 	int							NumberOfMango;
	public 	int							NumberOfPineApple;
	public 	int							NumberOfLemon;
	public 	int							NumberOfOrange;
	
	public int							NumberOfFruitsHit;
	public int							NumberStoneAvilable;
	public int							NumberOfTargetFruitsHit;
	public int							NumberOfTargetFruitsAvilable;
	public int							NumberOfTargetFruits;
	
	public int							AchivedPointsInLevel;
	public int							TotalPointsInLevel;
	
	/// <summary>
	/// Time.time at which the current banner started.
	/// </summary>
	private float						RenderObjectiveStartTime;
	private float						RenderObjectiveInterval = 5.0f;
	
	/// <summary>
	/// Objective whose completion banner is showing; null when none is.
	/// </summary>
	private CGameObjective				Objective = null;
	
	public CHUD()
	{
	}
	
	/// <summary>
	/// Builds the six HUD items: 0 is stones, 1 to 4 are pineapple, mango, orange and lemon, and 5
	/// is the target fruit. 960x640 is laid out as 800x480; any other resolution than these and
	/// 1024x768 leaves items 1 to 5 null and item 0 unpositioned.
	/// </summary>
	public void Prepare(CObj.FruitTType TargetFruit)
	{
		HUDItems								=	new CHUDItem[6];
		
		HUDItems[0]								=	new CHUDItem();
		HUDItems[0].ObjTex						=	StoneIcon;
		// The positions below are in layout units that CHUDItem.Prepare later multiplies by the
		// image scale.
		if (AppData.LoadRes == "800x480" || AppData.LoadRes == "960x640")
		{
			// The stone icon's left edge is one icon width right of x 400, and its top is one and
			// a half icon heights above the bottom edge at 480.
			HUDItems[0].Prepare(new Vector2(400 + StoneIcon.width, 	480 - StoneIcon.height*1.5f), "Stone", 	" ", 	GUITextStyle);
			ScoreRect	= new Rect(100, 405, 400, 64);
			
			// Only the four listed fruit types pick an icon; any other type leaves TargetFruitIcon
			// as it was, possibly null, and a null icon makes item 5 draw nothing.
			switch(TargetFruit)
			{
			case CObj.FruitTType.Orange:
				TargetFruitIcon = OrangeIcon;
				break;
			case CObj.FruitTType.Lemon:
				TargetFruitIcon = LemonIcon;
				break;
			case CObj.FruitTType.Mango:
				TargetFruitIcon = MangoIcon;
				break;
			case CObj.FruitTType.Pinapple:
				TargetFruitIcon = PineapleIcon;
				break;
			}								
			HUDItems[5]								=	new CHUDItem();
			HUDItems[5].ObjTex						=	TargetFruitIcon;			
			HUDItems[5].Prepare(new Vector2(ScoreRect.x, ScoreRect.y), "TargetFruitIcon", 			" ", 	GUITextStyle);
			
			HUDItems[1]								=	new CHUDItem();
			HUDItems[1].ObjTex						=	PineapleIcon;			
			// Fruit icons go in even multiples of the pineapple icon's width, leaving one icon
			// width between neighbours; with LeftAlingment 70 and a 64-wide icon, x is 70, 198,
			// 326 and 454.
			HUDItems[1].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 0, 	TopAlingment), "Pineaple", 			" ", 	GUITextStyle);
			
			HUDItems[2]								=	new CHUDItem();
			HUDItems[2].ObjTex						=	MangoIcon;			
			HUDItems[2].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 2, 	TopAlingment), "Mango", 			" ", 	GUITextStyle);
			
			HUDItems[3]								=	new CHUDItem();
			HUDItems[3].ObjTex						=	OrangeIcon;			
			HUDItems[3].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 4, 	TopAlingment), "Orange", 			" ", 	GUITextStyle);
			
			HUDItems[4]								=	new CHUDItem();
			HUDItems[4].ObjTex						=	LemonIcon;			
			HUDItems[4].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 6, 	TopAlingment), "LemonIcon", 			" ", 	GUITextStyle);			
		}
		else if (AppData.LoadRes == "1024x768")
		{
			// Quarters the left margin in place, from 70 to 17.5 on the first call.
			LeftAlingment *= 0.25f;
			HUDItems[0].Prepare(new Vector2(560 + StoneIcon.width, 	768 - StoneIcon.height*1.5f), "Stone", 	" ", 	GUITextStyle);
			ScoreRect	= new Rect(100, 693, 400, 64);
			
			switch(TargetFruit)
			{
			case CObj.FruitTType.Orange:
				TargetFruitIcon = OrangeIcon;
				break;
			case CObj.FruitTType.Lemon:
				TargetFruitIcon = LemonIcon;
				break;
			case CObj.FruitTType.Mango:
				TargetFruitIcon = MangoIcon;
				break;
			case CObj.FruitTType.Pinapple:
				TargetFruitIcon = PineapleIcon;
				break;
			}								
			HUDItems[5]								=	new CHUDItem();
			HUDItems[5].ObjTex						=	TargetFruitIcon;			
			HUDItems[5].Prepare(new Vector2(ScoreRect.x, ScoreRect.y), "TargetFruitIcon", 			" ", 	GUITextStyle);
			
			HUDItems[1]								=	new CHUDItem();
			HUDItems[1].ObjTex						=	PineapleIcon;			
			HUDItems[1].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 0, 	TopAlingment), "Pineaple", 			" ", 	GUITextStyle);
			
			HUDItems[2]								=	new CHUDItem();
			HUDItems[2].ObjTex						=	MangoIcon;			
			HUDItems[2].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 2, 	TopAlingment), "Mango", 			" ", 	GUITextStyle);
			
			HUDItems[3]								=	new CHUDItem();
			HUDItems[3].ObjTex						=	OrangeIcon;			
			HUDItems[3].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 4, 	TopAlingment), "Orange", 			" ", 	GUITextStyle);
			
			HUDItems[4]								=	new CHUDItem();
			HUDItems[4].ObjTex						=	LemonIcon;			
			HUDItems[4].Prepare(new Vector2(LeftAlingment + HUDItems[1].ObjTex.width * 6, 	TopAlingment), "LemonIcon", 			" ", 	GUITextStyle);						
		}
		// The sparkle is placed at the stone icon's scaled top-left corner and stays hidden until
		// ShowSparkle.
		Sparkle.PrepareSparkle(new Vector2(HUDItems[0].ObjRect.x, HUDItems[0].ObjRect.y));
	}
	
	private void RenderObjective()
	{
		if (Objective != null)
		{
			// Shows the banner until RenderObjectiveInterval seconds have passed since
			// RenderObjectiveStartTime; after that the objective is cleared.
			if (Time.time - RenderObjectiveStartTime < RenderObjectiveInterval)
			{
				int PosX 	= 200;
				int PosY	= 50;
				int Height	= 64;
				Rect Rect 	= new Rect(PosX, PosY, Screen.width, Height);
				
				GUI.color				=	Color.white * 0.95f;
				GUI.Label(Rect, "Completed:\n" + Objective.Message + "!", GUITextStyle);	
			}
			else
			{
				Objective = null;
			}
		}
	}
	
	public void RenderStatistics()
	{
		float PosY		=	0;
		float Height	=	32;
		
		float	RenderedTargetFruitPercent	= 0;
		float	RenderedPointPercent		= 0;
		// These are float divisions: 3 target fruits out of 12 gives 25, and a zero total gives
		// infinity or NaN instead of an exception.
		RenderedTargetFruitPercent			= ((float)NumberOfTargetFruits*100) / NumberOfFruits;
		RenderedPointPercent				= ((float)AchivedPointsInLevel*100) / TotalPointsInLevel;
		
		// Labels sit in a group offset 10 right and 50 down, with 32-unit rows and an extra 16
		// after each pair.
		Rect ViewPartRect = new Rect(10, 50, Screen.width,Screen.height);
	
		GUI.color	=	Color.white;
	
		GUI.BeginGroup(ViewPartRect);
		
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Target Fruits: "	+ NumberOfTargetFruits.ToString(), GUITextStyle);
		PosY	+=	Height;
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Total Fruit: "	+ NumberOfFruits.ToString(), GUITextStyle);
		PosY	+=	Height;
		
		PosY	+=	16;
		
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Target Fruits Avilables: "	+ NumberOfTargetFruitsAvilable.ToString(), GUITextStyle);
		PosY	+=	Height;
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Fruit Avilable: "	+ NumberOfFruitAvilable.ToString(), GUITextStyle);
		PosY	+=	Height;
		
		PosY	+=	16;
		
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Achived Points : "+ AchivedPointsInLevel.ToString(), GUITextStyle);
		PosY	+=	Height;
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "Total Points: "	+ TotalPointsInLevel.ToString(), GUITextStyle);
		PosY	+=	Height;
		
		PosY	+=	16;
		
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "% Terget Fruits: "+ RenderedTargetFruitPercent.ToString(), GUITextStyle);
		PosY	+=	Height;
		GUI.Label(new Rect(0, PosY, Screen.width, Height), "% Achived Points: "	+ RenderedPointPercent.ToString(), GUITextStyle);
		PosY	+=	Height;
		
		PosY	+=	16;
		
		GUI.EndGroup();
		
		GUI.color				=	Color.white;
	}
	
	public void RenderHUD(SceneGamePlay.GameplaySceneType scene)
	{
		// Stones use RenderStone, which draws the count in black and a little lower than the fruit
		// counts.
		HUDItems[0].RenderStone(""+NumberStoneAvilable.ToString());
		HUDItems[1].Render(""+NumberOfPineApple.ToString());
		HUDItems[2].Render(""+NumberOfMango.ToString());
		HUDItems[3].Render(""+NumberOfOrange.ToString());
		HUDItems[4].Render(""+NumberOfLemon.ToString());
		
		// The target fruit counter is left out in the Bonus_1 scene.
		if (scene != SceneGamePlay.GameplaySceneType.Bonus_1)
		{
			HUDItems[5].Render(""+NumberOfTargetFruitsAvilable.ToString());
		}
		
		// The banner is drawn after the icons, so it lies over them.
		RenderObjective();
	}
	
	public void RenderSparkle()
	{
		if (Sparkle.ObjTex != null)
		{
			if (Sparkle.Enabled)
			{
				Sparkle.Animate(10.0f);
			
				GUI.DrawTexture(Sparkle.ObjRect, Sparkle.ObjTex);			
			}
			// Update runs on every call, whether or not the sparkle is enabled.
			Sparkle.Update();
		}
	}
	
	public void OnObjectiveComplete(CGameObjective Objective)
	{
		// A new objective replaces any banner already showing and restarts its timer.
		this.Objective						=	Objective;
		RenderObjectiveStartTime			=	Time.time;		
	}
	
	public void ShowSparkle()
	{
		// With no sparkle texture this does nothing.
		if (Sparkle.ObjTex != null)
		{
			Sparkle.Show();
		}
	}
}
