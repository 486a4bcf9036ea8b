/*
 * One-shot button: ClickCount starts at 1, so the first Use swaps textures and disables it.
 */
using UnityEngine;

[System.Serializable]
public class CNetButton : CButton 
{
	public CNetButton()
	{
		ClickCount=1;
	}

	#region PublicMethods
	public bool Use()
	{
		bool ret=false;
		if (ClickCount != 0)
		{
			ret=true;
			ClickCount--;

			if (ClickCount == 0)
			{
				ButtonTex = ButtonAltTex;
				Enabled = false;
			}
		}
		return ret;
	}
	#endregion
}
