/*
 * Serializable button data: textures, screen rectangle, flags and type tags that popup menus read
 * to place, draw and dispatch clicks.
 */
using UnityEngine;

[System.Serializable]
public class CButton
{
	public enum ButtonType
	{
		ButtonMenu,
		ButtonInGame,
		ButtonMenuLevelSelect,
		ButtonMenuHelp,
		Undefined
	}

	public enum InGameButtonType
	{
		InGamePlay,
		InGamePause,
		InGameSound,
		InGameExit,
		InGameFBShare,
		InGamePlayAgain,
		InGameWinner,
		InGameMainMenu,
		InGameCredit,
		Undefined
	}

	public Texture2D ButtonTex, ButtonAltTex, ButtonNormalTex;
	public Rect ButtonRect;
	public bool Enabled=true;
	public bool Visible=true;
	public bool NavToScene;
	public bool NavToWeb;

	public string SceneName;
	public string WebAddress;
	public string ButtonTag;

	public ButtonType BtnType;
	public InGameButtonType InGameBtnType=InGameButtonType.Undefined;
	/// <summary>
	/// Uses left for subclass Use methods; 2 unless a subclass constructor changes it.
	/// </summary>
	protected int ClickCount=2;
}
