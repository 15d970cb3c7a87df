using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Looks up words in the current language of CurrentPack and switches between its languages.
/// </summary>
public class LanguageManager : ManagerBase<LanguageManager>
{
    public LanguagePack CurrentPack;

    /// <summary>
    /// An unknown word gives an empty string.
    /// </summary>
    public string this[string word]
    {
        get { return CurrentPack[word]; }
    }

    /// <summary>
    /// With colon true a known word gets ":" appended, e.g. "Money:"; an unknown word stays empty.
    /// </summary>
    public string this[string word, bool colon]
    {
        get
        {
            string text = CurrentPack[word];
            return colon && text != string.Empty ? text + ":" : text;
        }
    }

    public void Next()
    {
        Move(1);
    }

    public void Previous()
    {
        Move(-1);
    }

    /// <summary>
    /// Steps through the pack's languages by name, wrapping at both ends; setting
    /// CurrentLanguage saves the choice.
    /// </summary>
    private void Move(int step)
    {
        int count = CurrentPack.Languages.Count;
        int current = CurrentPack.Languages.FindIndex(t => t.Name == CurrentPack.CurrentLanguage);
        CurrentPack.CurrentLanguage = CurrentPack.Languages[((current + step) % count + count) % count].Name;
    }

    /// <summary>
    /// Reads the tab-separated language file: a first line "key" and the word keys, then one line
    /// per language, its name and its words in the keys' order. Each language gets a blank icon.
    /// </summary>
    public static LanguagePack Load(string text)
    {
        LanguagePack pack = ScriptableObject.CreateInstance<LanguagePack>();
        string[] lines = text.Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        pack.Words.AddRange(lines[0].Split('\t').Skip(1));
        foreach (string line in lines.Skip(1))
        {
            string[] cells = line.Split('\t');
            Language language = new Language { Name = cells[0], Icon = new Texture2D(1, 1) };
            language.Icon.name = cells[0];
            language.Words.AddRange(cells.Skip(1));
            pack.Languages.Add(language);
        }
        return pack;
    }
}
