/*
 * Car component for the garage. It collects part variants (wheels, mirrors, exhausts, spoilers)
 * from child objects named after the car. It shows only the saved variant of each and applies the
 * saved colour texture. It also exposes stats with stored bonuses and formats the price. Start
 * strips the name to before the first '(', then SetParca fills the lists and calls GetSave, which
 * calls IsChanged. Part choices are saved in PlayerPrefs under the part key plus Name, while child
 * groups are matched by gameObject.name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


[System.Serializable]
public class HParca
{
    /// <summary>
    /// Parca is the group object. AltObjeler holds its direct children as found when SetParca ran.
    /// </summary>
    public GameObject Parca;
    public List<GameObject> AltObjeler;

}



[System.Serializable]
public class Car : MonoBehaviour
{
    public List<HParca> Wheels = new List<HParca>();
    public List<HParca> Mirrors = new List<HParca>();
    public  List<HParca> Exhaust = new List<HParca>();
    public  List<HParca> Spoilers = new List<HParca>();

	public List<Texture> ColorTextures = new List<Texture> ();


    public float Power;
    public float Speed;
    public float Drift;
    //these are variables for extra bonuses
    public float ExtraPower
    {
        get
        {
            // The getter returns base plus stored bonus, but the setter stores only the bonus.
            // Setting 10 with Power 50 then reads back 60.
            return UserInterface.GetExtra(Name+ "Power") + Power;
        }
        set
        {
            UserInterface.SetExtra(Name + "Power",value);
        }
    }
    public float ExtraDrift
    {
        get
        {
            return UserInterface.GetExtra(Name + "Drift") + Drift;
        }
        set
        {
            UserInterface.SetExtra(Name + "Drift",value);
        }
    }
    public float ExtraSpeed
    {
        get
        {
            return UserInterface.GetExtra(Name + "Speed") + Speed;
        }
        set
        {
            UserInterface.SetExtra(Name + "Speed",value);
        }
    }
    //Mirrors,Wheels,Exhoust,Spoilers
    #region Save Load System

    public int ActiveMirror
    {
        get
        {
            // The key is "ActiveMirror" plus Name, and it defaults to 0, so the first variant
            // shows when nothing is saved.
            return PlayerPrefs.GetInt("ActiveMirror" + Name, 0);
        }
        set
        {
            PlayerPrefs.SetInt("ActiveMirror" + Name, value);
        }
    }
    public int ActiveWheel
    {
        get
        {
            return PlayerPrefs.GetInt("ActiveWheel" + Name, 0);
        }
        set
        {
            PlayerPrefs.SetInt("ActiveWheel" + Name, value);
        }
    }
    public int ActiveSpoiler
    {
        get
        {
            return PlayerPrefs.GetInt("ActiveSpoiler" + Name, 0);
        }
        set
        {
            PlayerPrefs.SetInt("ActiveSpoiler" + Name, value);
        }
    }
    public int ActiveExhoust
    {
        get
        {
            return PlayerPrefs.GetInt("ActiveExhoust" + Name, 0);
        }
        set
        {
            PlayerPrefs.SetInt("ActiveExhoust" + Name, value);
        }
    }
    #endregion
    #region Spec shit

    public string Name;
    public int ID;
    public int Money;
    public bool Haved;
    public Sprite icon;
    public GameObject I;
    #endregion

    /// <summary>
    /// Wheels are one level deeper: each variant object's children are indexed by ActiveWheel.
    /// Mirrors, exhausts and spoilers index the variant list itself. An index past the end hides
    /// every variant, and every child used needs a MeshRenderer.
    /// </summary>
    public void GetSave()
	{
        for (int i = 0; i < Wheels.Count; i++)
        {
            for (int j = 0; j < Wheels[i].AltObjeler.Count; j++)
            {
                
                for (int k = 0; k < Wheels[i].AltObjeler[j].transform.childCount; k++)
                {
                    if (k != ActiveWheel)
                    {
                        Wheels[i].AltObjeler[j].transform.GetChild(k).GetComponent<MeshRenderer>().enabled = false;
                    }
                    else
                    {
                        Wheels[i].AltObjeler[j].transform.GetChild(k).GetComponent<MeshRenderer>().enabled = true;

                    }
                }
            }
        }


		for(int i = 0; i < Mirrors.Count;i++)
		{
			for(int j = 0; j < Mirrors[i].AltObjeler.Count;j++)
			{
				if(j != ActiveMirror)
				{
					Mirrors[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = false;
				}
				else
				{
					Mirrors[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = true;

				}
			}
		}

        for (int  i= 0; i < Exhaust.Count; i++)
        {
            for (int j = 0; j < Exhaust[i].AltObjeler.Count; j++)
            {
                if (j != ActiveExhoust)
                {
                    Exhaust[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = false;
                }
                else
                {
                    Exhaust[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = true;

                }

            }
        }
        for (int i = 0; i < Spoilers.Count; i++)
        {
            for (int j = 0; j < Spoilers[i].AltObjeler.Count; j++)
            {
                if (j != ActiveSpoiler)
                {
                    Spoilers[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = false;
                }
                else
                {
                    Spoilers[i].AltObjeler[j].GetComponent<MeshRenderer>().enabled = true;

                }
            }
        }
        IsChanged();
    }

   
    /// <summary>
    /// Adds to the lists without clearing them, so entries from the Inspector or an earlier call
    /// stay in place. Only children named exactly gameObject.name plus "_Exhausts", "_Mirrors",
    /// "_Spoilers" or "_Wheels" are used.
    /// </summary>
    public void SetParca()
    {
        foreach (Transform child in transform)
        {

            if (child.gameObject.name == this.gameObject.name + "_Exhausts")
            {
                List<GameObject> Altlar = new List<GameObject>();
                foreach (Transform child2 in child)
                {
                    Altlar.Add(child2.gameObject);
                }
                HParca bir = new HParca();
                bir.Parca = child.gameObject;
                bir.AltObjeler = Altlar;
                Exhaust.Add(bir);
            }

            if (child.gameObject.name == this.gameObject.name + "_Mirrors")
            {
                List<GameObject> Altlar = new List<GameObject>();
                foreach (Transform child2 in child)
                {
                    Altlar.Add(child2.gameObject);
                }
                HParca bir = new HParca();
                bir.Parca = child.gameObject;
                bir.AltObjeler = Altlar;
                Mirrors.Add(bir);
            }

            if (child.gameObject.name == this.gameObject.name + "_Spoilers")
            {
                List<GameObject> Altlar = new List<GameObject>();
                foreach (Transform child2 in child)
                {
                    Altlar.Add(child2.gameObject);
                }
                HParca bir = new HParca();
                bir.Parca = child.gameObject;
                bir.AltObjeler = Altlar;
                Spoilers.Add(bir);
            }

            if (child.gameObject.name == this.gameObject.name + "_Wheels")
            {
                List<GameObject> Altlar = new List<GameObject>();
                foreach (Transform child2 in child)
                {
                    Altlar.Add(child2.gameObject);
                }
                HParca bir = new HParca();
                bir.Parca = child.gameObject;
                bir.AltObjeler = Altlar;
                Wheels.Add(bir);
            }

        }
        GetSave();
    }
    
	public string GetMoney()
	{
		// Money 12500 becomes "12,500.00", then "12,500", then "12,500$". The ".00" is removed
		// only when the current culture's decimal mark is '.'.
		string Str = string.Format ("{0:#,##0.00}", Money);
		if (Str.EndsWith (".00")) {
			Str = Str.Substring (0, Str.Length - 3);
		}
		return Str +"$";
	}

	public decimal GetMoneyDecimal()
	{
		string Str = string.Format ("{0:#,##0.00}", Money);
		if (Str.EndsWith (".00")) {
			Str = Str.Substring (0, Str.Length - 3);
		}

		// decimal.Parse uses the current culture and accepts group separators, so "12,500" parses
		// to 12500.
		return decimal.Parse(Str);
	}


    /// <summary>
    /// Cars are equal when their Name strings match. This is an overload rather than an override of
    /// object.Equals, so default comparers do not call it.
    /// </summary>
    public bool Equals(Car o)
    {
        if (o.Name == this.Name)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    
    
    void Start()
    {
        // "Car1(Clone)" becomes "Car1". Child groups are matched against this name, so it must be
        // trimmed before SetParca runs.
        gameObject.name = gameObject.name.Split('(')[0];
        SetParca();
        IsChanged();
        I = gameObject;
    }

    void Update()
    {
        // Each frame while "Mirrors" exists, the Image and Button of "Mirrors" and "Color" are
        // hidden for ID 0 and shown otherwise. "Color" must exist whenever "Mirrors" does.
        if (GameObject.Find("Mirrors"))
        {
            if (ID == 0)
            {
                GameObject.Find("Mirrors").GetComponent<Image>().enabled = false;
                GameObject.Find("Mirrors").GetComponent<Button>().enabled = false;

                GameObject.Find("Color").GetComponent<Image>().enabled = false;
                GameObject.Find("Color").GetComponent<Button>().enabled = false;

            }
            else
            {
                GameObject.Find("Mirrors").GetComponent<Image>().enabled = true;
                GameObject.Find("Mirrors").GetComponent<Button>().enabled = true;

                GameObject.Find("Color").GetComponent<Image>().enabled = true;
                GameObject.Find("Color").GetComponent<Button>().enabled = true;
            }
        }
    }
	
	public void ColorChange(int i)
	{
		// Texture i goes on the car body and on each grandchild under every child except the
		// exhaust and wheel groups. It is not saved here, and i must be a valid index into
		// ColorTextures.
		if (ID != 0) {
			foreach (Transform child in transform) {
				if (child.gameObject.name != this.gameObject.name + "_Exhausts" && child.gameObject.name != this.gameObject.name + "_Wheels") {
					foreach (Transform child2 in child) {
						child2.GetComponent<Renderer> ().material.mainTexture = ColorTextures [i];
					}
				}
			}
			this.gameObject.GetComponent<Renderer> ().material.mainTexture = ColorTextures [i];
		}
	}

    /// <summary>
    /// Same as ColorChange, but the index comes from UserInterface.GetColor(Name). Cars with ID 0
    /// are left unchanged.
    /// </summary>
    public void IsChanged()
    {
        if (ID != 0)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name != this.gameObject.name + "_Exhausts" && child.gameObject.name != this.gameObject.name + "_Wheels")
                {
                    foreach (Transform child2 in child)
                    {
                        child2.GetComponent<Renderer>().material.mainTexture = ColorTextures[UserInterface.GetColor(Name)];
                    }
                }
            }
            this.gameObject.GetComponent<Renderer>().material.mainTexture = ColorTextures[UserInterface.GetColor(Name)];
        }
    }
}
