/*
 * One-use button: the first Use returns true, swaps textures and disables it; later calls return
 * false.
 */
using UnityEngine;

[System.Serializable]
public class FruitBusketButton : CButton 
{
	public FruitBusketButton()
	{
		ClickCount=1;
	}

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
}
