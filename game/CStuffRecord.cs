/*
 * Serializable credit records: each title holds an optional image and its list of credited names.
 */
using UnityEngine;

[System.Serializable]
public class CStuffRecord
{
    public string Name;
}


[System.Serializable]
public class CTitleRecord
{
    public string TitleName;
    public Texture2D TitleTex;

    public CStuffRecord[] Stuffs;
	

}
