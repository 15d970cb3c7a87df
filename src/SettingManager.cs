/*
 * Shows the current language's flag on Start and after each step back or forward through
 * LanguageManager. It re-reads the pack's current language each time so the image follows the
 * switch.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingManager : MonoBehaviour
{
    void Start()
    {
        GameObject.Find("Flag").GetComponent<Image>().sprite = LanguageManager.Instance.CurrentPack.GetCurrentLanguage().Icon.ToSprite();
    }
    public void PreviousLanguage()
    {
        LanguageManager.Instance.Previous();
        GameObject.Find("Flag").GetComponent<Image>().sprite = LanguageManager.Instance.CurrentPack.GetCurrentLanguage().Icon.ToSprite();
    }
    public void NextLanguage()
    {
        LanguageManager.Instance.Next();
        GameObject.Find("Flag").GetComponent<Image>().sprite = LanguageManager.Instance.CurrentPack.GetCurrentLanguage().Icon.ToSprite();
    }
}
