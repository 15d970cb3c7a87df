using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One language of a LanguagePack: its words follow the order of the pack's Words.
/// </summary>
[Serializable]
public class Language
{
    public string Name;
    public Texture2D Icon;
    public List<string> Words = new List<string>();

    /// <summary>
    /// An index beyond Words gives an empty string.
    /// </summary>
    public string this[int index]
    {
        get { return index < Words.Count ? Words[index] : string.Empty; }
    }
}
