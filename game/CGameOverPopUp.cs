/*
 * Popup menu whose constructor tags it as the game-over popup.
 */
using UnityEngine;

[System.Serializable]
public class CGameOverPopUp : CPopUpMenu 
{
	public CGameOverPopUp()
	{
		this.PopUpType=InGamePopUpType.PopUpGameOver;
	}
}
