/*
 * Shows a scrolling credits list with immediate-mode GUI. Start measures the total height of all
 * titles, images and names, and OnGUI lays them out with the same spacing inside a group. Update
 * moves that group up two pixels a frame until a mouse release disables the component.
 */
using UnityEngine;

public class CCreditController : MonoBehaviour {
	
	
    public CTitleRecord[] Titles;
	
	public  GUIStyle TitleStyle;
	public GUIStyle CreditStyle;
	float LeftAlingTex;
	
	Rect RectScroll;
	int  VerticalScroll;
	
	int LeftAling = 100;
	
	int TextHeight = 60;
	int VerticalSpace = 64;
	
	// Use this for initialization
	void Start () {
		
		LeftAling = 0;	
		LeftAlingTex = Screen.width*0.5f;
		
		// Index 7 needs at least 8 titles.
		if (AppData.TitlesLength > 7)
		{
			// Replaces the first credit line of the eighth title with a fixed string.
			Titles[7].Stuffs[0].Name = "credits@studio.example";
		}
		
		// Heights add up as in OnGUI: a title with no image and three names takes 64 + 60 + 3 × 60
		// = 304 pixels.
		for(int i= 0; i<AppData.TitlesLength; i++)
		{
			VerticalScroll += VerticalSpace;
			
			VerticalScroll += TextHeight; // title
			if (Titles[i].TitleTex != null)
			{
				VerticalScroll += Titles[i].TitleTex.height;
			}
			for(int j = 0; j<Titles[i].Stuffs.Length; j++)
			{
				
				VerticalScroll += TextHeight;
			}
			
		}
		
		RectScroll = new Rect(0, 0, Screen.width, VerticalScroll);
	}
	
	void OnEnable()
	{
		RectScroll.y = 0;
	}
	
	void OnGUI()
	{
		
		int VerticalScroll = 0;		
		
		GUI.BeginGroup(RectScroll);		
		{
			
			for(int i= 0; i<AppData.TitlesLength; i++)
			{
				VerticalScroll += VerticalSpace;
				
				GUI.Label(new Rect(LeftAling, VerticalScroll,  Screen.width, TextHeight), Titles[i].TitleName, TitleStyle);
				VerticalScroll += TextHeight;
				
				if (Titles[i].TitleTex != null)
				{
					GUI.color = Color.white;
					GUI.DrawTexture(new Rect(LeftAlingTex - Titles[i].TitleTex.width*0.5f, VerticalScroll, Titles[i].TitleTex.width, Titles[i].TitleTex.height), Titles[i].TitleTex);
					VerticalScroll += Titles[i].TitleTex.height;
					GUI.color = Color.white;
				}
				
				for(int j = 0; j<Titles[i].Stuffs.Length; j++)
				{
					GUI.Label(new Rect(LeftAling , VerticalScroll,  Screen.width, TextHeight), Titles[i].Stuffs[j].Name, CreditStyle);
					VerticalScroll += TextHeight;
				}
			}
		}
		
		GUI.EndGroup();
	}
	
	// Update is called once per frame
	void Update () { 
		RectScroll.y -= 2f;
		
		// Once the whole list has passed above the top, it restarts from the bottom of the screen;
		// OnEnable puts it back at the top.
		if (RectScroll.y < -VerticalScroll){
			RectScroll.y = Screen.height;
		}
		
		
		if (Input.GetMouseButtonUp(0)){
			enabled = false;
		}
		
		
	}
}
