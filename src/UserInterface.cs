/*
 * Holds static game state persisted in PlayerPrefs: money, username, level, selected car, sound
 * volume, car ownership, and per-car colour and extra values. Most getters seed a default into
 * PlayerPrefs when the key is absent. Setters clamp negative numbers to zero and empty names to
 * "Player". Other scripts read and write these static members directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserInterface : MonoBehaviour
{
    /// <summary>
    /// A one-shot flag: reading it returns true once after it is set and clears it at the same
    /// time, so only the first reader sees true.
    /// </summary>
    public static bool GaleryGameOrGarage { get { if (_galeryGameOrGarage) { _galeryGameOrGarage = false; return true; } else { return false; } } set { _galeryGameOrGarage = value; } }


    public static List<Car> CarList = new List<Car>();
    public static int KatmaDeger { get { return 500; } }
    public static int CarSize = 5;
    public static int Map { get { return PlayerPrefs.GetInt("map", 1); } set { PlayerPrefs.SetInt("map", value); } }

    public static string GetMoney()
    {
        // Formats with group separators and two decimals, then drops a trailing ".00". For Money
        // 1234567 under a culture using comma and dot, this gives "1,234,567$".
        var str = String.Format("{0:#,##0.00}", Money);
        if (str.EndsWith(".00"))
        {
            str = str.Substring(0, str.Length - 3);
        }

        return str + "$";
    }



    public static void BuyColor(string carName, int color)
    {
        // The purchase key is the car name with the colour number appended, so car "Bus" with
        // colour 3 stores "true" under "Bus3".
        PlayerPrefs.SetString(carName + color, "true");
    }

    public static bool GetBuy(string carName, int color)
    {
        return Helper.ToBool(PlayerPrefs.GetString(carName + color, "false"));
    }

    public static void SetColor(string carName, int color)
    {
        // Stores the chosen colour under the bare car name; GetColor returns 0 when it is unset.
        PlayerPrefs.SetInt(carName, color);
    }

    public static int GetColor(string carName)
    {
        return PlayerPrefs.GetInt(carName, 0);
    }

    public static float GetExtra(string carName)
    {
        return PlayerPrefs.GetFloat(carName);
    }

    public static void SetExtra(string carName , float value)
    {
        PlayerPrefs.SetFloat(carName, value);
    }

    public static decimal GetMoneyDecimal()
    {
        var str = String.Format("{0:#,##0.00}", Money);
        if (str.EndsWith(".00"))
        {
            str = str.Substring(0, str.Length - 3);
        }

        // decimal.Parse accepts the group separators produced by the same format string under the
        // same culture.
        return decimal.Parse(str);
    }

    /// <summary>
    /// Ownership is a comma list of "0"/"1" flags, one per car index. An index beyond the list
    /// grows it, the new entries unowned.
    /// </summary>
    public static void AddNewCar(int number)
    {
        // With stored "1,0,0,0,0" and number 6, the array grows to seven. The two new slots are
        // null: index 5 becomes "0" and index 6 becomes "1", giving "1,0,0,0,0,0,1".
        var having = HavingObject;
        if (number >= having.Length)
        {
            Array.Resize(ref having, number + 1);
        }
        string hasList = string.Empty;
        for (int i = 0; i < having.Length; i++)
        {
            if (i == number)
            {
                hasList += "1";
            }
            else
            {
                hasList += having[i] ?? "0";
            }
            if (i != having.Length - 1)
            {
                hasList += ",";
            }
        }
        PlayerPrefs.SetString("HasObject", hasList);
    }

    public static string[] HavingObject
    {
        get
        {
            if (PlayerPrefs.HasKey("HasObject"))
            {
                return PlayerPrefs.GetString("HasObject").Split(new char[] { ',' });
            }
            else
            {
                // Without a saved list, car 0 is owned and the rest are not. CarSize 5 gives
                // "1,0,0,0,0", which is saved before being split.
                string hasList = string.Empty;
                for (int i = 0; i < CarSize; i++)
                {
                    if (i == 0)
                    {
                        hasList += "1" + ",";
                    }
                    else if (i != CarSize - 1)
                    {
                        hasList += "0" + ",";
                    }
                    else
                    {
                        hasList += "0";
                    }
                }
                PlayerPrefs.SetString("HasObject", hasList);
                return hasList.Split(new char[] { ',' });
            }
        }
    }

    public static string MoneyIcon
    {
        get
        {
            return "G";
        }
    }

    public static bool FirstLogin
    {
        get
        {
            // Returns true only on the first read ever, since that read creates the key.
            if (PlayerPrefs.HasKey("FirstLogin"))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetInt("FirstLogin", 1);
                return true;
            }
        }
    }

    public static int SelectedCar
    {
        get { return PlayerPrefs.GetInt("SelectedCar", 0); }
        set { PlayerPrefs.SetInt("SelectedCar", value); }
    }

    public static int Level
    {
        get
        {
            if (PlayerPrefs.HasKey("Level"))
            {
                return PlayerPrefs.GetInt("Level");
            }
            else
            {
                PlayerPrefs.SetInt("Level", 0);
                return PlayerPrefs.GetInt("Level");
            }
        }
        set
        {
            // Negative levels are saved as 0, and a missing key is seeded with 0 on read.
            if (value >= 0)
            {
                PlayerPrefs.SetInt("Level", value);
            }
            else
            {
                PlayerPrefs.SetInt("Level", 0);
            }
        }
    }

    public static decimal Money
    {
        get
        {
            // A new save starts with 1000.
            if (PlayerPrefs.HasKey("Money"))
            {
                return PlayerPrefs.GetInt("Money");
            }
            else
            {
                PlayerPrefs.SetInt("Money", 1000);
                return PlayerPrefs.GetInt("Money");
            }
        }
        set
        {
            if (value >= 0)
            {
                // Stored as an int, so a fractional amount is truncated; negative values are saved
                // as 0.
                PlayerPrefs.SetInt("Money", (int)value);
            }
            else
            {
                PlayerPrefs.SetInt("Money", 0);
            }
        }
    }

    public static string Username
    {
        get
        {
            if (PlayerPrefs.HasKey("Username"))
            {
                return PlayerPrefs.GetString("Username");
            }
            else
            {
                PlayerPrefs.SetString("Username", "Player");
                return PlayerPrefs.GetString("Username");
            }
        }
        set
        {
            if (value != string.Empty)
            {
                PlayerPrefs.SetString("Username", value);
            }
            else
            {
                PlayerPrefs.SetString("Username", "Player");
            }
        }
    }

    public static bool SetName(string name)
    {
        // Accepts names of 4 to 9 characters. Anything else leaves Username unchanged and returns
        // false.
        if (name != null && name != string.Empty && name.Length > 3 && name.Length < 10)
        {
            Username = name;
            return true;
        }

        return false;
    }

    public static bool Buy(decimal price)
    {
        // Deducts the price only when it is affordable; a price equal to Money is allowed and
        // leaves 0.
        if (price <= Money)
        {
            Money -= price;
            return true;
        }

        return false;
    }
    public static float SoundVolume { get { return PlayerPrefs.GetFloat("SoundVolume", 1f); } set { PlayerPrefs.SetFloat("SoundVolume", value); } }

    public static void Clear()
    {
        // Removes every PlayerPrefs key, so later reads fall back to their defaults, including a
        // fresh ownership list and FirstLogin true again.
        PlayerPrefs.DeleteAll();
    }
    public static void ClearKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    private static bool _galeryGameOrGarage = false;
}
public enum Selected
{
    Wheel = 1,
    Spoiler = 2,
    Mirror = 3,
    Exhoust = 4,
    Null = 5,
}
