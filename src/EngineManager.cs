/*
 * Tracks, for the selected car, which of three engine panels are bought and which one is equipped,
 * storing both in PlayerPrefs under keys prefixed with the car's Name. BuyEngine and UseEngine
 * write those keys and then call ControlSystem, which rereads them and shows or hides each panel's
 * buy and use buttons. UseEngine also copies the panel's Engine bonuses onto
 * CameraManager.SelectedCarReference and refreshes the extra sliders. Start gathers the button
 * objects into three lists by their numbered names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class EngineManager : MonoBehaviour {

    public List<GameObject> Buy;
    public List<GameObject> Use;
    public List<GameObject> Using;
    void Start()
    {
        // ControlSystem finds the panels by name itself and does not read the lists, so it can run
        // before they are filled.
        this.ControlSystem();

        bool Work1 = true;
        int g1 = 1;
        // Collects EnginePropertiesUsing1, 2, ... in order and stops at the first missing number,
        // so with objects 1, 2 and 4 only 1 and 2 are added; the flag never changes and only the
        // break ends the loop. The two loops below follow the same rule.
        while (Work1)
        {
            if (GameObject.Find("EnginePropertiesUsing" + g1) != null)
            {
                Using.Add(GameObject.Find("EnginePropertiesUsing" + g1));
                g1 += 1;
            }
            else
            {
                break;
            }
        }


        bool Work2 = true;
        int g2 = 1;
        while (Work2)
        {
            if (GameObject.Find("EnginePropertiesUse" + g2) != null)
            {
                Use.Add(GameObject.Find("EnginePropertiesUse" + g2));
                g2 += 1;
            }
            else
            {
                break;
            }
        }


        bool Work3 = true;
        int g3 = 1;
        while (Work3)
        {
            if (GameObject.Find("EngineBuy" + g3) != null)
            {
                Buy.Add(GameObject.Find("EngineBuy" + g3));
                g3 += 1;
            }
            else
            {
                break;
            }
        }
    }
    public void BuyEngine(int i)
    {

        // Panel i must exist and carry an Engine component, whose price decides the purchase.
        var what = GameObject.Find("EnginePanel" + i.ToString()).GetComponent<Engine>();
        // UserInterface.Buy reports whether the money sufficed; on success the key car Name +
        // "EnginePanel" + i is set to "true", which ControlSystem reads back through ToBool.
        if (UserInterface.Buy(what.price))
        {
            PlayerPrefs.SetString(CameraManager.SelectedCarReference.Name + "EnginePanel" + i.ToString(), "true");
        }
        else
        {
            // Not enough money: the PlayerMoney animator's para flag is raised, and back lowers it
            // again 0.2 s later.
            GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", true);
            Invoke("back", 0.2f);
        }
        ControlSystem();
    }
    public void back()
    {
        GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", false);
    }
    public void UseEngine(int i)
    {
        // The equipped panel number is stored per car; ControlSystem compares it with each panel
        // number to pick which use button to hide.
        PlayerPrefs.SetInt(CameraManager.SelectedCarReference.Name + "UsingEngine", i);

        var Engine = GameObject.Find("EnginePanel" + i.ToString()).GetComponent<Engine>();
        // The bonuses replace the car's extra values rather than adding to them, so switching
        // engines drops the previous engine's bonus.
        CameraManager.SelectedCarReference.ExtraDrift = Engine.exDrift;
        CameraManager.SelectedCarReference.ExtraSpeed = Engine.exSpeed;
        CameraManager.SelectedCarReference.ExtraPower = Engine.exPower;

        // Sliders 0, 1 and 2 are refreshed only after all three extras are set.
        GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetSliderExtra(0);
        GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetSliderExtra(1);
        GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetSliderExtra(2);
        ControlSystem();
    }


    public void ControlSystem()
    {
        // Only panels 1 to 3 are checked.
        for (int i = 1; i < 4; i++)
        {
            if (PlayerPrefs.GetString(CameraManager.SelectedCarReference.Name + "EnginePanel" + i.ToString()).ToBool())
            {
                foreach (Transform T in GameObject.Find("EnginePanel" + i).transform)
                {
                    #region BuyButton If Have Buy Disable Buy Button
                    if (T.gameObject.name == "EngineBuy" + i)
                    {
                        T.gameObject.GetComponent<Image>().enabled = false;
                        T.gameObject.transform.GetChild(0).GetComponent<Text>().enabled = false;
                    }
                    #endregion

                    // The default of 0 matches no panel, so before any UseEngine every bought
                    // panel shows its use button. With engine 2 equipped, panel 2 hides its use
                    // button while panels 1 and 3 show theirs if bought.
                    int  ActiveEngine = PlayerPrefs.GetInt(CameraManager.SelectedCarReference.Name + "UsingEngine", 0);

                    if (i == ActiveEngine )
                    {
                        if (T.gameObject.name == "EnginePropertiesUse" + i)
                        {
                            T.gameObject.GetComponent<Image>().enabled = false;
                            T.transform.GetChild(0).GetComponent<Text>().enabled = false;

                        }
                    }
                    else
                    {
                        if (T.gameObject.name == "EnginePropertiesUse" + i)
                        {
                            T.gameObject.GetComponent<Image>().enabled = true;
                            T.transform.GetChild(0).GetComponent<Text>().enabled = true;

                        }
                    }

                }
            }
            else
            {
                // Unbought panel: only the buy button is shown again; the use button keeps
                // whatever state it already had.
                foreach (Transform T in GameObject.Find("EnginePanel" + i).transform)
                {
                    #region BuyButton If Not Bought Enable Buy Button
                    if (T.gameObject.name == "EngineBuy" + i)
                    {
                        T.gameObject.GetComponent<Image>().enabled = true;
                        T.gameObject.transform.GetChild(0).GetComponent<Text>().enabled = true;
                    }
                    #endregion
                }
            }

        }
    }
}
