/*
 * Gathers six scene objects, found by name, into ItemList and shows or hides them as a group.
 * CarGoPosition calls SetVisibility every frame while the car moves: it hides them on the way down
 * and shows them once the car is locked on the platform.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarEditor : MonoBehaviour {
    GameObject WheelButton;
    GameObject ExhoustButton;
    GameObject SpoilerButton;
    GameObject EngineButton;
    GameObject MirrorButton;
    GameObject ColourButton;
    static CarGoPosition carGoPosition;
    /// <summary>
    /// Starts true so the SetVisibility(false) call at the end of Start actually runs the loop and
    /// hides the items.
    /// </summary>
    public bool aktifite = true;
    public List<GameObject> ItemList = new List<GameObject>();
    public void SetVisibility(bool set)
    {
        // Returns early when the state already matches, so the repeated per-frame calls change
        // nothing.
        if (set == aktifite)
        {
            return;
        }
        else
        {
            foreach (GameObject item in ItemList)
            {
                item.SetActive(set);
            }
            aktifite = set;
        }
    }
    void Start () {
        WheelButton = GameObject.Find("Wheel");
        ExhoustButton= GameObject.Find("Exhoust");
        SpoilerButton=GameObject.Find("Spoiler");
        EngineButton=GameObject.Find("Engine");
        MirrorButton=GameObject.Find("Mirrors");
        ColourButton = GameObject.Find("Color");

        ItemList.Add(WheelButton);
        ItemList.Add(ExhoustButton);
        ItemList.Add(SpoilerButton);
        ItemList.Add(EngineButton);
        ItemList.Add(MirrorButton);
        ItemList.Add(ColourButton);
        SetVisibility(false);
    }
    public void Wheel()
    {

    }
    public void Spoiler()
    {

    }
    public void Engine()
    {

    }
    public void Mirrors()
    {

    }
    public void Exhoust()
    {

    }
}
