/*
 * Popup menu whose constructor tags it as the winner popup.
 */
using UnityEngine;

[System.Serializable]
public class CWinnerPopUp : CPopUpMenu 
{
	public CWinnerPopUp()
	{
		this.PopUpType=InGamePopUpType.PopUpWinner;
	}
}
