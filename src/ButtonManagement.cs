/*
 * Runs the garage screen's buttons. Escape in the "Garage" scene toggles the confirm panel, and
 * Yes and No on that panel either load "Menu" or toggle the panel again. Left and right presses go
 * to the Elevator component on the object found as "Elevator", but only while CameraManager.Index
 * is 0. Up and back set the flags on the shared carGO. Car stats are written into text fields and
 * into slider pairs, scaled from 0–100 to 0–1. ManagedObject is set in Start, so the arrow buttons
 * need Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManagement : MonoBehaviour {
    public Slider[] Sliders;
    public Text[] Texts;
    GameObject PanelMenuOpenClose;
    public static GameObject ManagedObject;
    public static CarGoPosition carGO;
	

    void Start()
    {
        // Find is called twice when the object exists. When it is absent, the field stays null and
        // that null is still passed to Helper.SetEnabled.
        if (GameObject.Find("PanelMenuOpenClose"))
        {
            PanelMenuOpenClose = GameObject.Find("PanelMenuOpenClose");

        }
        Helper.SetEnabled(PanelMenuOpenClose, false);

        ManagedObject = GameObject.Find("Elevator");
    }
    public void LoadLevel()
    {
        Settings.LoadLevel("Map" + UserInterface.Map);
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(Application.loadedLevelName=="Garage")
            BackToMenu();

        }
    }

    public void GarageLeftButton()
    {
        if (CameraManager.Index == 0)
        {
            ManagedObject.GetComponent<Elevator>().GoLeft();
        }
    }

    public void GarageRightButton()
    {
        if (CameraManager.Index == 0)
        {
            ManagedObject.GetComponent<Elevator>().GoRight();
        }
    }

    public void GarageUP()
    {
        // Does nothing while carGO is null or the car is already coming up.
        if (carGO != null)
            if (!carGO.comeUp)
            {
                Helper.SetEnabled(GameObject.Find("Left_Arrow"), false);
                Helper.SetEnabled(GameObject.Find("Right_Arrow"), false);
                // comeDown is cleared before comeUp is set, so these two methods never leave both
                // flags true.
                carGO.comeDown = false;
                carGO.comeUp = true;
            }
    }


    public void GarageBack()
    {
        if (carGO != null)
            if (carGO.comeUp)
            {
                carGO.comeUp = false;
                carGO.comeDown = true;
            }
    }
    public void SetText(params string[ ] textx)
    {
        for (int i = 0; i < textx.Length; i++)
        {
            // Strings beyond the Texts array or aimed at a null slot are skipped.
            // SetText("a","b","c") with two Texts writes only two.
            if (Texts.Length > i&&Texts[i]!= null) 
                Texts[i].text = textx[i];
        }
    }
    public void SetSlider(params float[] par)
    {
        for (int i = 0; i < par.Length; i++)
        {
            // There is no bounds check here, so Sliders needs at least par.Length entries. A value
            // of 75 becomes 0.75, and each slider's "_Extra" partner is then updated.
            Sliders[ i].value = par[ i] * 0.01f;
            SetSliderExtra(i);
        }
    }
    public void SetSliderExtra(int i)
    {
        Car c = CameraManager.SelectedCarReference as Car;
        // The partner slider is the scene object named after this slider plus "_Extra". The stat
        // is picked by the first of Power, Speed or Drift found in the slider's name.
        // Car.ExtraPower is base plus stored bonus, so Power 60 with bonus 10 gives 0.7.
        Slider ExtraSlider = GameObject.Find(Sliders[i].gameObject.name + "_Extra").GetComponent<Slider>();

        if (Sliders[i].gameObject.name.Contains("Power"))
        {
            ExtraSlider.value = c.ExtraPower * 0.01f;
        }
        else if (Sliders[i].gameObject.name.Contains("Speed"))
        {
            ExtraSlider.value = c.ExtraSpeed * 0.01f;
        }
        else if (Sliders[i].gameObject.name.Contains("Drift"))
        {
            ExtraSlider.value = c.ExtraDrift * 0.01f;
        }
    }
    public void BackToMenu()
    {
        Helper.SetEnabled(PanelMenuOpenClose, !PanelMenuOpenClose.activeSelf);

    }
    public void Yes()
    {
        Settings.LoadLevel("Menu");
    }
    public void No()
    {
        BackToMenu();
    }
}
