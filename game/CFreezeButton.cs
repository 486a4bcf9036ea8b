/*
 * Button allowing two Use calls; the second swaps in the alternate texture and disables it.
 */
using UnityEngine;

[System.Serializable]
public class CFreezeButton : CButton 
{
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
				this.ButtonTex = this.ButtonAltTex;
				this.Enabled = false;
			}
		}
		return ret;
	}
	#endregion
}
