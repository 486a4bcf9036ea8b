/*
 * Button subclass that adds a private string field named http.
 */
using UnityEngine;

public class CWebButton : CButton 
{
	string http;
}
