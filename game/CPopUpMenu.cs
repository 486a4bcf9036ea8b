/*
 * In-game popup holding backgrounds and buttons. Init sizes the background and places each
 * textured button at per-layout design coordinates scaled by AppData factors, tagging it from
 * PopUpType. Render draws at those rects, and HandleInput sends a clicked button's tags to the
 * owning SceneGamePlay. Both do nothing while Visible is false.
 */
using UnityEngine;

[System.Serializable]
public class CPopUpMenu
{
	int BGFrameID;
	int FGFrameID;
	public enum InGamePopUpType{
		PopUpResume,
		PopUpGameOver,
		PopUpWinner,
		Undefined
	}
	
	float ScreenAspectRatio=1.0f;
	int SelectedScreenWidth=800;
	int SelectedScreenHeight=480;
	public bool Visible;
	public InGamePopUpType PopUpType;
	public string Tag;
	public CButton[] Buttons;
	public Rect BGRect;
	public Texture2D BG,FG;
	public Texture2D[] AnimatedBG,AnimatedFG;
	public Texture2D[] AnimatedCutScene;
	public SceneGamePlay MenuOwner;

	#region PublicMethods
	public void Init()
	{
		if(BG!=null)
		{
			BGRect.width=BG.width * AppData.ImageScaleX;
			BGRect.height=BG.height * AppData.ImageScaleY;
		}

		// Buttons must be non-null; entries without a ButtonTex keep their position, tags and
		// flags unchanged.
		for(int i=0;i<Buttons.Length;i++)
		{
			if(Buttons[i].ButtonTex!=null)
			{
				if(PopUpType == InGamePopUpType.PopUpGameOver)
				{
					// Positions are design pixels per layout; a LoadRes other than these two, such
					// as 960x640, keeps the serialized x and y before scaling.
					if(AppData.LoadRes=="800x480")
					{
						Buttons[i].ButtonRect.x=200;
						Buttons[i].ButtonRect.y=100;
					}

					if(AppData.LoadRes=="1024x768")
					{
						Buttons[i].ButtonRect.x=300;
						Buttons[i].ButtonRect.y=200;
					}
					Buttons[i].BtnType=CButton.ButtonType.ButtonInGame;
					Buttons[i].InGameBtnType=CButton.InGameButtonType.InGamePlayAgain;
				}

				else if(PopUpType == InGamePopUpType.PopUpWinner)
				{
					if(AppData.LoadRes=="800x480")
					{
						Buttons[i].ButtonRect.x=200;
						Buttons[i].ButtonRect.y=100;
					}
					
					if(AppData.LoadRes=="1024x768")
					{
						Buttons[i].ButtonRect.x=300;
						Buttons[i].ButtonRect.y=200;
					}
					Buttons[i].BtnType=CButton.ButtonType.ButtonInGame;
					Buttons[i].InGameBtnType=CButton.InGameButtonType.InGameWinner;
				}

				else
				{
					if(AppData.LoadRes=="800x480")
					{
						Buttons[i].ButtonRect.x=350;
						Buttons[i].ButtonRect.y=175;
					}
					
					if(AppData.LoadRes=="1024x768")
					{
						Buttons[i].ButtonRect.x=512;
						Buttons[i].ButtonRect.y=275;
					}
					// Resume and Undefined popups get the tag pair HandleInput treats as resume
					// play.
					Buttons[i].BtnType=CButton.ButtonType.ButtonMenu;
					Buttons[i].InGameBtnType=CButton.InGameButtonType.InGamePlay;
				}

				Buttons[i].ButtonRect.width=Buttons[i].ButtonTex.width * AppData.ImageScaleX;
				Buttons[i].ButtonRect.height=Buttons[i].ButtonTex.height * AppData.ImageScaleY;
				// Design coordinates become screen pixels: the 1024x768 layout on a 2048x1536
				// screen has scale 2, so (300,200) lands at (600,400).
				Buttons[i].ButtonRect.x=Buttons[i].ButtonRect.x * AppData.ImageScaleX;
				Buttons[i].ButtonRect.y=Buttons[i].ButtonRect.y * AppData.ImageScaleY;

				Buttons[i].Visible=true;
				Buttons[i].Enabled=true;
			}
		}
	}
	
	public void Render()
	{
		if(!Visible)
		{
			return;
		}
		if(BG != null)
		{
			// Color.white times 0.75 darkens the background, animated frames and FG alike and
			// makes them 75% opaque, until GUI.color returns to white for the buttons.
			GUI.color=Color.white * 0.75f;
			GUI.DrawTexture(BGRect,BG);
		}
		
		if(this.AnimatedBG.Length>0)
		{
			// 12 frames per second from scaled game time: at Time.time 2.5 with 8 frames, (int)30
			// % 8 gives frame 6.
			BGFrameID = (int)(12.0f * Time.time);
			BGFrameID %= this.AnimatedBG.Length;
			if(AnimatedBG[BGFrameID])
			{
				GUI.DrawTexture(this.BGRect,this.AnimatedBG[BGFrameID]);
			}
		}

		if(FG != null)
		{
			GUI.DrawTexture(BGRect,FG);
		}

		GUI.color=Color.white;
		foreach(CButton btn in Buttons)
		{
			if(btn.Visible)
			{
				GUI.DrawTexture(btn.ButtonRect,btn.ButtonTex);
			}
		}
	}
	
	public void HandleInput()
	{
		if(!Visible)
		{
			return;
		}
		Vector2 MyTouch,BtnCenter;
		float fRadius,fDistance;
		Vector3 vM=Input.mousePosition;
		// Input measures y from the screen bottom and GUI rects measure from the top, so y is
		// flipped.
		MyTouch=new Vector2(vM.x,Screen.height-Input.mousePosition.y);

		if (Input.GetMouseButtonUp(0) )
		{
			foreach(CButton btn in Buttons)
			{
				if(btn.Enabled)
				{
					BtnCenter=btn.ButtonRect.center;
					// Hit test is a circle of radius half the rect width: a 100x40 rect at (0,0)
					// has center (50,20), so a click at (50,65), outside the rect, still hits.
					fRadius=btn.ButtonRect.xMax-BtnCenter.x;
					fDistance=(MyTouch-BtnCenter).magnitude;
					if (fDistance < fRadius)
					{
						Debug.Log(btn.ButtonTag);
						if (btn.BtnType == CButton.ButtonType.ButtonMenu && btn.InGameBtnType == CButton.InGameButtonType.InGamePlay)
						{
							Time.timeScale = 1;
							Visible=false;
							MenuOwner.PlayBG(MenuOwner.SceneSFX);
							Debug.Log("Level Select play!");
						}

						else if(btn.BtnType == CButton.ButtonType.ButtonInGame && btn.InGameBtnType == CButton.InGameButtonType.InGamePlayAgain)
						{
							Debug.Log("Game Over! Play Again");
							MenuOwner.ReloadLevel();
						}

						else if(btn.BtnType == CButton.ButtonType.ButtonInGame && btn.InGameBtnType == CButton.InGameButtonType.InGameWinner)
						{
							Debug.Log("Winner! Play Next Level");
							MenuOwner.LoadLevelSelect();
						}
					}
				}
			}
		}
	}
	#endregion
}
