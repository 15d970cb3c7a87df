using UnityEngine;

/// <summary>
/// One variant of a car part (spoiler, mirror, wheel or exhaust) with its shop name, price and tile
/// icon.
/// </summary>
public class Modification : MonoBehaviour
{
    public string Name;
    public int Price;
    public Texture2D icon;
}
