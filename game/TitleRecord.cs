using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store and edit these public fields in the Inspector.
/// </summary>
[Serializable]
public class StuffRecord
{
    public string stuffName;
    public GUIText titleText;
}

[Serializable]
public class TitleRecord
{
    public string TitleName;
    /// <summary>
    /// Each entry carries its own name and text.
    /// </summary>
    public StuffRecord[] StuffRecords;
    public GUIText titleText;
}
