/*
 * Button subclass that adds a private GotoScene string field.
 */
using UnityEngine;

public class CNavButton : CButton 
{
	string GotoScene;
}
