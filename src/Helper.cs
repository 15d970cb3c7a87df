/*
 * Extension helpers for parsing strings and ints, walking and toggling GameObjects, formatting
 * money and making sprites, shared by the shop and gallery scripts.
 */
using UnityEngine;
public static class Helper
{
    //String Convert To Int
    public static int ToInt(this string i)
    {
        // int.Parse throws on null or non-numeric text; there is no fallback value.
        return int.Parse(i);
    }
    //Turn True Or False
    public static bool ToBool(this string i)
    {
        // Only these three spellings count; "TRUE", "yes" or null give false, so a PlayerPrefs key
        // that was never written reads as false.
        if (i == "True" || i == "true" || i == "1")
            return true;
        return false;
    }
    public static bool ToBool(this int i)
    {
        if (i == 1)
            return true;
        return false;
    }


    public static void SetEnabled(this GameObject g, bool what)
    {
        // A null object is skipped, so callers can pass a field that was never found.
        if (g != null)
        {
            g.SetActive(what);
        }
    }
    public static GameObject Father(this GameObject g)
    {
        // Throws if the object has no parent; BigFather needs two levels of parents.
        return g.transform.parent.gameObject;
    }

    public static GameObject BigFather(this GameObject g)
    {
        return g.transform.parent.gameObject.transform.parent.gameObject;
    }

    public static bool IsNotNull(this GameObject g)
    {
        if (g != null)
            return true;
        return false;
    }

    public static string ToMoney(this int money)
    {
        // Two decimals with digit grouping: 1234567 becomes 1,234,567.00 with the current
        // culture's separators, and an int always ends in .00.
        return string.Format("{0:#,##0.00}", money);
    }
    public static string ToMoney(this string _money)
    {
        int money = int.Parse(_money);

        return string.Format("{0:#,##0.00}", money);
    }
    public static Sprite ToSprite(this Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

}
