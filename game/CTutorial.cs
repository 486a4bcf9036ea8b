/*
 * Tutorial screen that shows one image per click, starting at AppData.TutorialStartFrame, and
 * loads AppData.LoadedFromScene after the last image.
 */
using UnityEngine;

public class CTutorial : MonoBehaviour
{
	public	Texture2D[]				TutorialTexs;
	private int						FrameID;
	public	Rect					ObjRect;
	
	public	string					LoadedFromScene;
	
	void Start()
	{
		FrameID						=	AppData.TutorialStartFrame;
		
		if (AppData.LoadRes			==	"1024x768")
		{
			ObjRect					=	new Rect(112, 114, 0, 0);
		}
		else
		{
			ObjRect					=	new Rect(0, 0, 0, 0);
		}
		
		ObjRect.width				=	TutorialTexs[0].width * AppData.ImageScaleX;
		ObjRect.height				=	TutorialTexs[0].height * AppData.ImageScaleY;
	}
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			if (TutorialTexs[0] != null)
			{
				// The end check runs before the step, so with 3 images starting at 0, clicks go to
				// 1 and then 2, and the third click loads the scene.
				if (FrameID == TutorialTexs.Length-1)
				{
					Application.LoadLevel(AppData.LoadedFromScene);
				}
				
				if (FrameID < TutorialTexs.Length-1)
				{
					FrameID++;
				}
			}
		}
	}
	
	void OnGUI()
	{
		if (TutorialTexs[0] != null)
		{
			GUI.DrawTexture(ObjRect, TutorialTexs[FrameID]);
		}
	}
}
