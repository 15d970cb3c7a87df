using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every car of the game, one entry per ID in order, with ownership read from the saved profile.
/// </summary>
public class HavedObjectMono : MonoBehaviour
{
    public List<HavedObject> AwaibleHaved = new List<HavedObject>();

    void Awake()
    {
        // "1" at the entry's ID means owned; an ID beyond the saved list is not owned.
        string[] having = UserInterface.HavingObject;
        foreach (HavedObject haved in AwaibleHaved)
        {
            haved.isPay = haved.ID < having.Length && having[haved.ID] == "1";
        }
    }
}
