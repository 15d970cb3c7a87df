using System;

/// <summary>
/// One car of the game in the scene's list: its ID, its Car and whether the player owns it.
/// </summary>
[Serializable]
public class HavedObject
{
    public int ID;
    public Car CarObj;
    public bool isPay;
}
