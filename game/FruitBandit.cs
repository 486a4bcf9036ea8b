using UnityEngine;

public class FruitBandit : MonoBehaviour 
{
	float ScreenAspectRatio=1.0f;
	int SelectedScreenWidth=800;
	int SelectedScreenHeight=480;

	// Use this for initialization
	void Start () 
	{
		//Get the screen resolution
		ScreenAspectRatio = (float)Screen.width / Screen.height;

		// Aspect ratio picks the base layout. Below 1.2 no scene loads and LoadRes and the scales
		// stay as they were.
		if(ScreenAspectRatio>=1.2f && ScreenAspectRatio<1.5f)
		{
			//Goto 1024x768 Scene
			AppData.LoadRes="1024x768";
			AppData.ImageScaleX=Screen.width/1024.0f;
			AppData.ImageScaleY=Screen.height/768.0f;
			Application.LoadLevel("MainMenu1024x768");
		}
		else if(ScreenAspectRatio>=1.5f && ScreenAspectRatio<1.6f)
		{
			//Goto 960x640 Scene
			AppData.LoadRes="960x640";
			AppData.ImageScaleX=Screen.width/960.0f;
			AppData.ImageScaleY=Screen.height/640.0f;
			Application.LoadLevel("MainMenu960x640");
		}
		else if(ScreenAspectRatio>=1.6f)
		{
			//Goto 800x480 Scene
			AppData.LoadRes="800x480";
			// For example, 1280x800 has a ratio of 1.6 and gives scales 1.6 and 1.667.
			AppData.ImageScaleX=Screen.width/800.0f;
			AppData.ImageScaleY=Screen.height/480.0f;
			Application.LoadLevel("MainMenu800x480");
		}
		// Saved so later screens can notice a resolution change.
		AppData.EffectiveScreenSize=Screen.width*Screen.height;

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
