/*
 * Looks up translated strings by word: a word's position in Words selects the same position in the
 * current Language. The current language name is cached, and it is persisted in PlayerPrefs under
 * "CurrentLanguage".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#region Serializable variables for the inspector
[Serializable]
#endregion
public class LanguagePack : ScriptableObject
{
    #region Editor variables
    public List<string> Words = new List<string>();

    public List<Language> Languages = new List<Language>();

    private string _CurrentLanguage = string.Empty;

    #endregion
    #region Index access

    /// <summary>
    /// Gives an empty string for a word not in Words. Otherwise the word's index is used on the
    /// Language whose Name equals CurrentLanguage.
    /// </summary>
    public string this[string Word]
    {
        get
        {
            var wordIndex = Words.IndexOf(Word);
            return wordIndex == -1
            ? string.Empty
            : GetCurrentLanguage()[wordIndex];
        }
    }

    #endregion

    public Language GetCurrentLanguage()
    {
        // FirstOrDefault yields null when no entry in Languages has a matching Name.
        return Languages.FirstOrDefault(t => { return t.Name == this.CurrentLanguage; });
    }

    public string CurrentLanguage
    {
        get
        {
            // On first read the default is "tr" on a Turkish system and "en" otherwise, but a
            // choice already saved in PlayerPrefs takes precedence.
            if (string.IsNullOrEmpty(_CurrentLanguage))
            {
                string defaultLanguage = "en";
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Turkish:
                        defaultLanguage = "tr";
                        break;
                    default:
                        break;
                }
                _CurrentLanguage = PlayerPrefs.GetString("CurrentLanguage", defaultLanguage);
            }

            return _CurrentLanguage;
        }
        set
        {
            _CurrentLanguage = value;
            PlayerPrefs.SetString("CurrentLanguage", value);
        }
    }
}
