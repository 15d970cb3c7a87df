/*
 * Loads scenes with an optional loading panel. Start finds a scene object named LoadingPanel and
 * hides it, and either LoadLevel overload shows it before the load starts.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Static so that the panel found by the last Settings.Start can be shown from the static
    /// LoadLevel calls.
    /// </summary>
    static GameObject LoadingPanel;

    void Start()
    {
        if (GameObject.Find("LoadingPanel"))
        {
            LoadingPanel = GameObject.Find("LoadingPanel");
            LoadingPanel.SetActive(false);
        }
    }
    public static void LoadLevel(string levelName)
    {
        if (LoadingPanel)
        {
            LoadingPanel.SetActive(true);
        }
        if (levelName == "Menu")
        {
            // Returning to Menu from Garage, Map1, Map2 or Gallery raises a flag that
            // UserInterface clears on its first read.
            if (Application.loadedLevelName == "Garage" || Application.loadedLevelName == "Map2" || Application.loadedLevelName == "Map1" || Application.loadedLevelName == "Gallery")
            {
                UserInterface.GaleryGameOrGarage = true;
            }
        }
        Application.LoadLevel(levelName);
    }

    public static void LoadLevel(int levelIndex)
    {
        if (LoadingPanel)
        {
            LoadingPanel.SetActive(true);
        }
        Application.LoadLevel(levelIndex);
    }
}
