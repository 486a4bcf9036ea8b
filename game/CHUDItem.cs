/*
 * One HUD icon with a text label. Prepare fixes the scaled icon and text rectangles, and the
 * render methods draw the icon with a string the caller passes in.
 */
using UnityEngine;

public class CHUDItem
{
	public	Texture2D	ObjTex;
	
	public	Rect		ObjRect;
	private Rect		TextRect;
		
	private string		Title;
	private string		DisplayText;
	private GUIStyle	TextStyle;
	
	public CHUDItem()
	{
	}
	
	public void Prepare(Vector2 Pos, string Title, string Text, GUIStyle TextStyle)
	{
		// Without a texture the rectangles stay unset, and both render methods later draw nothing.
		if (ObjTex != null)
		{
			ObjRect		=	new Rect(0, 0, 0, 0);
			
			ObjRect.width	=	ObjTex.width * AppData.ImageScaleX;
			ObjRect.height	=	ObjTex.height * AppData.ImageScaleY;
			
			ObjRect.x		=	Pos.x * AppData.ImageScaleX;
			ObjRect.y		=	Pos.y * AppData.ImageScaleY;		
			
			// The text box starts at the icon's right edge and is twice the icon's width.
			TextRect		=	new Rect(ObjRect.x + ObjRect.width*1, ObjRect.y,  ObjRect.width*2, ObjRect.height);
		}
		
		this.Title		=	Title;
		this.TextStyle	=	TextStyle;
		DisplayText		=	Text;
	}
	
	public void Render(string DisplayText)
	{
		if (ObjTex != null)
		{
			GUI.DrawTexture(ObjRect, ObjTex);
			GUI.Label(TextRect, DisplayText, TextStyle);
		}
	}
	
	public void RenderStone(string DisplayText)
	{
		if (ObjTex!=null)
		{
			Rect	SecondTextRect		=	new Rect(TextRect);
			
			SecondTextRect.y			+= 	ObjRect.height*0.15f;
			
			GUI.DrawTexture(ObjRect, ObjTex);
			// CHUD passes one style object to all its items, so the colour is set back to white
			// after this label.
			TextStyle.normal.textColor 		= Color.black;
			GUI.Label(SecondTextRect, DisplayText, TextStyle);
			TextStyle.normal.textColor 		= Color.white;
		}
	}
	
	public static void RenderText(Rect DisplayRect, string DisplayText, GUIStyle Style)
	{
		Rect MRect	=	new Rect(DisplayRect);
		
		// Only the position is scaled; width and height are used as given.
		MRect.x		*= AppData.ImageScaleX;
		MRect.y		*= AppData.ImageScaleY;
		
		GUI.Label(MRect, DisplayText, Style);
	}
}
