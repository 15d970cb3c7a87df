/*
 * Runs the garage screen. Awake spawns the car chosen in UserInterface, and Start parks it on the
 * elevator and looks up the UI objects by name. Each frame the camera eases toward the Cam point
 * at the static Index while facing the matching entry in targets, and every change of Index goes
 * through SetVisibility to show that view's controls. The View methods pick a part category, move
 * the camera and let SelectedActivator fill Modifications. OnGUI then draws those parts as a tile
 * row and enables the Buy, Use or Used button, which Buy and Use act on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// Car whose parts are edited. It starts as the spawned car, and SelectedActivator replaces it
    /// with the last child of DynamicPlatform; Use and OnGUI read its Car component.
    /// </summary>
    public GameObject SelectedCar;
    public RectTransform Item;
    /// <summary>
    /// Position of the shown part within Modifications; OnGUI treats slot 0 as usable without
    /// buying.
    /// </summary>
    private int panelIndex;
    /// <summary>
    /// Static copy of Cam, assigned in Start, so the static Index setter can wrap against its
    /// count.
    /// </summary>
    public static List<GameObject> cam;
    public List<GameObject> Cam;
    /// <summary>
    /// Look-at points paired with Cam by position; Update indexes both with the same Index, so it
    /// needs at least as many entries as Cam.
    /// </summary>
    public List<GameObject> targets;
    /// <summary>
    /// Current view: 0 is the main view, 1 the free view with joystick, and 2 to 5 the part views.
    /// SetVisibility reacts only to these values.
    /// </summary>
    private static int index;
    /// <summary>
    /// Per-second factor for the Slerp in Update; larger values close the gap to the camera point
    /// faster.
    /// </summary>
    public float Speed;
    public static GameObject ModifyCar;
    public static GameObject LeftArrow;
    public static GameObject RightArrow;
    public static GameObject BackObject;
    public static GameObject QuickStart;
    public static GameObject PanelItem;
    public static GameObject SaveAndExit;
    private static GameObject easyTouch;
    private static GameObject moveJoystick;
    private static GameObject EngineContainer;
    private GameObject SelectCarObj;
    private static GameObject CarColor;
    private Text PlayerMoney;
    private static GameObject PanelBuy;
    private static GameObject PanelBuyPrice;
    private static GameObject PanelBuyName;
    private static GameObject PanelItemContainer;
    private static GameObject PanelUseButton;
    private static GameObject PanelUsedButton;
    private static GameObject PanelBuyButton;
    public GameObject Elevator;
    private GameObject firstcar;
    public GUISkin guiSkin;
    private bool ChangeControl;
    private bool oneTime;
    /// <summary>
    /// Part category currently loaded into Modifications. With Null, Use changes nothing and
    /// isActive stays false in OnGUI.
    /// </summary>
    public Selected SelectedMatch = Selected.Null;
    /// <summary>
    /// Objects destroyed and emptied on every SelectedActivator call.
    /// </summary>
    public List<GameObject> HPanel = new List<GameObject>();
    /// <summary>
    /// Parts of the current category in slot order; PanelIndex indexes it and the OnGUI tiles are
    /// drawn from it.
    /// </summary>
    public List<Modification> Modifications = new List<Modification>();
    public Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// Car currently shown in the garage. Elevator replaces it whenever it spawns the next or
    /// previous car, and SelectCar and Update compare its ID with the stored choice.
    /// </summary>
    public static Car SelectedCarReference = null;

    public int PanelIndex
    {
        get { return panelIndex; }
        set { panelIndex = value; }
    }

    void Awake()
    {
        index = 0;
        Index = 0;
        PanelIndex = 0;
        // Takes the prefab entry at the stored car selection from the list on the HaveObject
        // object.
        HavedObject haved = GameObject.Find("HaveObject").GetComponent<HavedObjectMono>().AwaibleHaved[UserInterface.SelectedCar];
        firstcar = Instantiate(haved.CarObj.gameObject, new Vector3(0, 0, 0), haved.CarObj.gameObject.transform.rotation) as GameObject;
        // Instantiate appends "(Clone)" to the name; keeping the text before the first '(' turns
        // "Car1(Clone)" back into "Car1".
        firstcar.name = firstcar.name.Split('(')[0];
        SelectedCarReference = firstcar.GetComponent<Car>();
        SelectedCar = firstcar;
    }

    /// <summary>
    /// Stores the shown car's ID as the chosen one; because the IDs then match, Update hides the
    /// SelectCar button.
    /// </summary>
    public void SelectCar()
    {
        UserInterface.SelectedCar = SelectedCarReference.ID;
    }

    void Start()
    {
        // Restores normal game speed in case the clock was left paused or slowed.
        Time.timeScale = 1f;
        firstcar.AddComponent<CarGoPosition>();
        firstcar.transform.position = new Vector3(0, 0, 0);
        firstcar.transform.eulerAngles = new Vector3(0, -90, 0);
        // The car is parented to the elevator so it moves with it, and its world position and yaw
        // are set again under the new parent.
        firstcar.transform.parent = this.Elevator.transform;
        firstcar.transform.position = new Vector3(5f, 0.35f, 4f);
        firstcar.transform.eulerAngles = new Vector3(0, -90, 0);
        // CarGoPosition is told which elevator the car belongs to.
        firstcar.GetComponent<CarGoPosition>().ElevatorObject = this.Elevator;
        // GameObject.Find returns only active objects, so these lookups must run before any of the
        // objects are hidden below.
        SelectCarObj = GameObject.Find("SelectCar");
        // Publishes Cam to the static field that Index and Update read.
        cam = Cam;
        CarColor = GameObject.Find("CarColor");
        PanelBuyName = GameObject.Find("PanelBuy_Name");
        PanelBuyPrice = GameObject.Find("PanelBuy_Price");
        PanelItemContainer = GameObject.Find("PanelItemContainer");
        moveJoystick = GameObject.Find("MoveJoystick");
        easyTouch = GameObject.Find("EasyTouch");
        PanelItem = GameObject.Find("PanelItem");
        RightArrow = GameObject.Find("Left_Arrow");
        LeftArrow = GameObject.Find("Right_Arrow");
        ModifyCar = GameObject.Find("ModifyCar");
        BackObject = GameObject.Find("Back");
        QuickStart = GameObject.Find("QuickStart");
        SaveAndExit = GameObject.Find("SaveAndExit");
        PanelBuy = GameObject.Find("PanelBuy");
        EngineContainer = GameObject.Find("EngineContainer");
        PanelUseButton = GameObject.Find("PanelBuyBtn_Use");
        PanelBuyButton = GameObject.Find("PanelBuyBtn_Buy");
        PanelUsedButton = GameObject.Find("PanelBuyBtn_Deactive");
        PlayerMoney = GameObject.Find("PlayerMoney").GetComponent<Text>();
        // Panels that open only on demand start hidden.
        Helper.SetEnabled(EngineContainer, false);
        Helper.SetEnabled(PanelUsedButton, false);
        Helper.SetEnabled(PanelUseButton, false);
        Helper.SetEnabled(PanelBuy, false);
        Helper.SetEnabled(moveJoystick, false);
        Helper.SetEnabled(SaveAndExit, false);
        Helper.SetEnabled(CarColor, false);
        Helper.SetEnabled(BackObject, false);
        Helper.SetEnabled(SelectCarObj, false);
    }

    /// <summary>
    /// Wraps only single steps: one past the last view goes to 0, and one below 0 goes to the last
    /// view. Any other negative value is ignored, any other value is stored as given, and every
    /// accepted change calls SetVisibility.
    /// </summary>
    public static int Index
    {
        get { return index; }
        set
        {
            // With 6 camera points, Index++ from 5 gives 6, which becomes 0; Index-- from 0 gives
            // -1, which becomes 5.
            if (value == index + 1 && value >= cam.Count)
            {
                index = 0;
                SetVisibility();
                return;
            }
            if (value == index - 1 && value < 0)
            {
                index = cam.Count - 1;
                SetVisibility();
                return;
            }
            // A jump to a negative value keeps the current view.
            if (value < 0)
            {
                return;
            }
            index = value;
            SetVisibility();
        }
    }

    /// <summary>
    /// Shows the controls for the current index. View 1 gets the joystick, item panel and Back;
    /// view 0 gets the arrows and ModifyCar; views 2 to 5 get the buy panel and SaveAndExit. Any
    /// other index leaves everything unchanged.
    /// </summary>
    public static void SetVisibility()
    {
        if (index == 1)
        {
            Helper.SetEnabled(ModifyCar, false);
            Helper.SetEnabled(LeftArrow, false);
            Helper.SetEnabled(RightArrow, false);
            Helper.SetEnabled(SaveAndExit, false);
            Helper.SetEnabled(QuickStart, true);
            Helper.SetEnabled(ModifyCar, false);
            Helper.SetEnabled(PanelItem, true);
            Helper.SetEnabled(BackObject, true);
            easyTouch.SetActive(true);
            moveJoystick.SetActive(true);
            Helper.SetEnabled(PanelBuy, false);
        }
        else if (index == 0)
        {
            Helper.SetEnabled(ModifyCar, true);
            Helper.SetEnabled(LeftArrow, true);
            Helper.SetEnabled(RightArrow, true);
            Helper.SetEnabled(BackObject, false);
            Helper.SetEnabled(BackObject, false);
            Helper.SetEnabled(QuickStart, true);
            Helper.SetEnabled(ModifyCar, true);
            Helper.SetEnabled(SaveAndExit, false);
        }
        else if (index > 1 && index <= 5)
        {
            Helper.SetEnabled(ModifyCar, false);
            Helper.SetEnabled(LeftArrow, false);
            Helper.SetEnabled(RightArrow, false);
            Helper.SetEnabled(BackObject, false);
            Helper.SetEnabled(PanelItem, false);
            Helper.SetEnabled(ModifyCar, false);
            Helper.SetEnabled(QuickStart, false);
            Helper.SetEnabled(ModifyCar, false);
            Helper.SetEnabled(SaveAndExit, true);
            easyTouch.SetActive(false);
            Helper.SetEnabled(moveJoystick, false);
            Helper.SetEnabled(PanelBuy, true);
        }
    }

    /// <summary>
    /// Hides the current part mesh, moves one slot right (from the last back to the first) and shows
    /// the new part; the OnGUI tiles mark the slot.
    /// </summary>
    public void PanelIndexNext()
    {
        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = false;
        // The modulo wraps the last slot to 0: with 4 parts, slot 3 goes to 0. Modifications must
        // not be empty.
        PanelIndex = (PanelIndex + 1) % Modifications.Count;
        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = true;
        // The buy panel texts follow the new slot.
        PanelBuyName.GetComponent<Text>().text = Modifications[PanelIndex].Name;
        PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(Modifications[PanelIndex].Price);
    }

    /// <summary>
    /// Moves one slot left the same way PanelIndexNext moves right, wrapping from the first slot to
    /// the last.
    /// </summary>
    public void PanelIndexPreious()
    {
        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = false;
        // Count is added first because C# % keeps the sign of the left operand: with 4 parts, slot
        // 0 gives (0 + 3) % 4 = 3.
        PanelIndex = (PanelIndex + Modifications.Count - 1) % Modifications.Count;
        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = true;
        PanelBuyName.GetComponent<Text>().text = Modifications[PanelIndex].Name;
        PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(Modifications[PanelIndex].Price);
    }

    void Update()
    {
        // The SelectCar button shows only while the displayed car differs from the stored choice,
        // and only while QuickStart is visible.
        if (SelectedCarReference.ID != UserInterface.SelectedCar)
        {
            Helper.SetEnabled(SelectCarObj, QuickStart.activeSelf);
        }
        else
        {
            Helper.SetEnabled(SelectCarObj, false);
        }
        PlayerMoney.text = LanguageManager.Instance["money", true] + " " + UserInterface.GetMoney();
        // Space cycles the views through the wrapping Index setter.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Index++;
        }
        // Slerp with factor Speed * deltaTime covers a fraction of the remaining distance each
        // frame, so the camera slows as it nears cam[Index].
        this.transform.position = Vector3.Slerp(this.gameObject.transform.position, cam[Index].transform.position, Speed * Time.deltaTime);
        // iTween turns the camera toward the target that matches the current view.
        iTween.LookUpdate(this.gameObject, targets[Index].transform.position, 10f);
    }

    public void ViewSpoiler()
    {
        SelectedMatch = Selected.Spoiler;
        // Spoilers use camera point 2 and car child 2.
        Index = 2;
        SelectedActivator("ImageSpoiler", "_Spoiler", 2);
    }

    public void ViewMirror()
    {
        SelectedMatch = Selected.Mirror;
        // Mirrors use camera point 4 and car child 1.
        Index = 4;
        SelectedActivator("ImageMirror", "_Mirror", 1);
    }

    public void ViewWheel()
    {
        SelectedMatch = Selected.Wheel;
        // Wheels use camera point 3, which sends SelectedActivator into its nested branch, and car
        // child 3.
        Index = 3;
        SelectedActivator("ImageWheel", "_Wheel", 3);
    }

    /// <summary>
    /// Toggles the colour panel and gives the item panel, SaveAndExit, Back and QuickStart the
    /// opposite state.
    /// </summary>
    public void ViewColor()
    {
        SelectedMatch = Selected.Null;
        Helper.SetEnabled(CarColor, !CarColor.activeSelf);
        Helper.SetEnabled(PanelItem, !CarColor.activeSelf);
        Helper.SetEnabled(GameObject.Find("SaveAndExit"), !CarColor.activeSelf);
        Helper.SetEnabled(GameObject.Find("Back"), !CarColor.activeSelf);
        Helper.SetEnabled(GameObject.Find("QuickStart"), !CarColor.activeSelf);
        // Closing the colour panel returns to the free view and saves the car.
        if (!CarColor.activeSelf)
        {
            ViewSaveAndExit();
        }
    }

    public void ViewExoust()
    {
        // Exhausts use camera point 5 and car child 0; Index is set before SelectedActivator
        // because SelectedActivator branches on it.
        Index = 5;
        SelectedMatch = Selected.Exhoust;
        SelectedActivator("ImageExhaust", "_Exhaust", 0);
    }

    /// <summary>
    /// Returns to the free view, calls GetSave on the shown car and clears the category so the part
    /// panel no longer acts on it.
    /// </summary>
    public void ViewSaveAndExit()
    {
        Index = 1;
        SelectedCarReference.GetSave();
        SelectedMatch = Selected.Null;
    }

    /// <summary>
    /// Toggles the engine panel. Opening it hides the navigation buttons and lets EngineManager set
    /// up its controls; closing it restores the buttons and returns to the free view through
    /// ViewSaveAndExit.
    /// </summary>
    public void ViewEngine()
    {
        if (EngineContainer.activeSelf)
        {
            Helper.SetEnabled(EngineContainer, false);
            Helper.SetEnabled(GameObject.Find("SaveAndExit"), true);
            Helper.SetEnabled(GameObject.Find("Back"), true);
            Helper.SetEnabled(GameObject.Find("QuickStart"), true);
            ViewSaveAndExit();
        }
        else
        {
            Helper.SetEnabled(EngineContainer, true);
            EngineContainer.GetComponent<EngineManager>().ControlSystem();
            Helper.SetEnabled(GameObject.Find("SaveAndExit"), false);
            Helper.SetEnabled(GameObject.Find("Back"), false);
            Helper.SetEnabled(GameObject.Find("QuickStart"), false);
        }
        // The item panel shows only while the engine panel is closed.
        Helper.SetEnabled(PanelItem, !EngineContainer.activeSelf);
        SelectedMatch = Selected.Null;
    }

    /// <summary>
    /// UserInterface.Buy decides whether the price is paid. On success, the part's object name is
    /// stored in PlayerPrefs with "true", which OnGUI reads back to offer Use instead of Buy. On
    /// failure, the money label's animator flag "para" is raised and back clears it 0.2 seconds
    /// later.
    /// </summary>
    public void Buy()
    {
        if (UserInterface.Buy(Modifications[PanelIndex].Price))
        {
            PlayerPrefs.SetString(Modifications[PanelIndex].gameObject.name, "true");
        }
        else
        {
            GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", true);
            Invoke("back", 0.2f);
        }
    }

    public void back()
    {
        GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", false);
    }

    /// <summary>
    /// Makes the shown slot the car's active part for the current category; with Null nothing
    /// changes.
    /// </summary>
    public void Use()
    {
        switch (SelectedMatch)
        {
            case Selected.Exhoust:
                SelectedCar.GetComponent<Car>().ActiveExhoust = PanelIndex;
                break;
            case Selected.Mirror:
                SelectedCar.GetComponent<Car>().ActiveMirror = PanelIndex;
                break;
            case Selected.Spoiler:
                SelectedCar.GetComponent<Car>().ActiveSpoiler = PanelIndex;
                break;
            case Selected.Wheel:
                SelectedCar.GetComponent<Car>().ActiveWheel = PanelIndex;
                break;
        }
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, so everything here repeats for each GUI event.
    /// </summary>
    void OnGUI()
    {
        // SelectedActivator sets oneTime. The first pass afterwards moves PanelIndex to the part
        // the car already uses, so the highlighted tile matches it.
        if (oneTime)
        {
            switch (SelectedMatch)
            {
                case Selected.Exhoust:
                    PanelIndex = SelectedCar.GetComponent<Car>().ActiveExhoust;
                    break;
                case Selected.Mirror:
                    PanelIndex = SelectedCar.GetComponent<Car>().ActiveMirror;
                    break;
                case Selected.Spoiler:
                    PanelIndex = SelectedCar.GetComponent<Car>().ActiveSpoiler;
                    break;
                case Selected.Wheel:
                    PanelIndex = SelectedCar.GetComponent<Car>().ActiveWheel;
                    break;
            }
            oneTime = false;
        }
        // The tile row is drawn only in the part views.
        if (Index > 1)
        {
            // The row starts Screen.height/16 from the top and is Screen.height/6 tall, and each
            // tile is Screen.width/10 wide. The content is one tile wider than the list: at width
            // 1920 with 5 parts, tiles are 192 px and the content is 1152 px, using integer
            // division.
            scrollPosition = GUI.BeginScrollView(new Rect(0, Screen.height / 16, Screen.width, Screen.height / 6), scrollPosition, new Rect(0, 0, Modifications.Count * (Screen.width / 10) + Screen.width / 10, 0));
            for (int item = 0; item < Modifications.Count; item++)
            {
                GUI.skin = guiSkin;
                if (item != PanelIndex)
                {
                    // Drawing any unselected tile clears ChangeControl, so the button state below
                    // is recomputed on this pass.
                    ChangeControl = false;
                    GUI.backgroundColor = Color.white;
                    if (GUI.Button(new Rect(item * (Screen.width / 10), 0, Screen.width / 10, Screen.height / 7), Modifications[item].icon))
                    {
                        if (SelectedMatch == Selected.Wheel)
                        {
                            // For wheels, every part mesh under each child of the current part's
                            // Helper.BigFather object is hidden first, so only the newly chosen
                            // variant shows afterwards.
                            for (int wheel = 0; wheel < Helper.BigFather(Modifications[PanelIndex].gameObject).transform.childCount; wheel++)
                            {
                                for (int part = 0; part < Helper.BigFather(Modifications[PanelIndex].gameObject).transform.GetChild(wheel).transform.childCount; part++)
                                {
                                    Helper.BigFather(Modifications[PanelIndex].gameObject).transform.GetChild(wheel).GetChild(part).GetComponent<MeshRenderer>().enabled = false;
                                }
                            }
                        }
                        // Hides the old part's mesh, shows the clicked one and refreshes the buy
                        // panel.
                        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = false;
                        PanelIndex = item;
                        Modifications[PanelIndex].gameObject.GetComponent<MeshRenderer>().enabled = true;
                        PanelBuyName.GetComponent<Text>().text = Modifications[PanelIndex].Name;
                        PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(Modifications[PanelIndex].Price);
                        if (SelectedMatch == Selected.Wheel)
                        {
                            for (int wheel = 0; wheel < Helper.BigFather(Modifications[PanelIndex].gameObject).transform.childCount; wheel++)
                            {
                                for (int part = 0; part < Helper.BigFather(Modifications[PanelIndex].gameObject).transform.GetChild(wheel).transform.childCount; part++)
                                {
                                    // On each wheel, the child at position PanelIndex is the
                                    // chosen variant, so wheel children must be in the same order
                                    // as Modifications.
                                    if (part == PanelIndex)
                                    {
                                        Helper.BigFather(Modifications[PanelIndex].gameObject).transform.GetChild(wheel).GetChild(part).GetComponent<MeshRenderer>().enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    PanelBuyName.GetComponent<Text>().text = Modifications[PanelIndex].Name;
                    PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(Modifications[PanelIndex].Price);
                    // The selected tile is tinted blue and keeps the buy panel texts in step.
                    GUI.backgroundColor = new Color(0.38f, 0.47f, 1f, 1f);
                    GUI.Button(new Rect(item * (Screen.width / 10), 0, Screen.width / 10, Screen.height / 7), Modifications[item].icon);
                }
            }
            GUI.EndScrollView();
        }
        // Runs only after ChangeControl has been cleared, and only with a non-empty list.
        if (!ChangeControl && Modifications != null && Modifications.Count > 0)
        {
            // isActive is true when the shown slot is the car's active part for the current
            // category.
            bool isActive = false;
            switch (SelectedMatch)
            {
                case Selected.Exhoust:
                    if (PanelIndex == SelectedCar.GetComponent<Car>().ActiveExhoust)
                    {
                        isActive = true;
                    }
                    break;
                case Selected.Mirror:
                    if (PanelIndex == SelectedCar.GetComponent<Car>().ActiveMirror)
                    {
                        isActive = true;
                    }
                    break;
                case Selected.Spoiler:
                    if (PanelIndex == SelectedCar.GetComponent<Car>().ActiveSpoiler)
                    {
                        isActive = true;
                    }
                    break;
                case Selected.Wheel:
                    if (PanelIndex == SelectedCar.GetComponent<Car>().ActiveWheel)
                    {
                        isActive = true;
                    }
                    break;
            }
            // Slot 0 is offered for use without buying, an active slot shows Used, and a slot
            // recorded as bought in PlayerPrefs shows Use. Any other slot shows Buy, so exactly
            // one of the three buttons ends up enabled.
            if (PanelIndex == 0 && !isActive)
            {
                Helper.SetEnabled(PanelUsedButton, false);
                Helper.SetEnabled(PanelBuyButton, false);
                Helper.SetEnabled(PanelUseButton, true);
            }
            else if (isActive)
            {
                Helper.SetEnabled(PanelUsedButton, true);
                Helper.SetEnabled(PanelBuyButton, false);
                Helper.SetEnabled(PanelUseButton, false);
            }
            else if (Helper.ToBool(PlayerPrefs.GetString(Modifications[PanelIndex].gameObject.name)))
            {
                Helper.SetEnabled(PanelBuyButton, false);
                Helper.SetEnabled(PanelUsedButton, false);
                Helper.SetEnabled(PanelUseButton, true);
            }
            else
            {
                Helper.SetEnabled(PanelUsedButton, false);
                Helper.SetEnabled(PanelUseButton, false);
                Helper.SetEnabled(PanelBuyButton, true);
            }
            ChangeControl = true;
        }
    }

    /// <summary>
    /// Loads one category of parts into Modifications and resets the slot to 0. It sets oneTime so
    /// OnGUI then jumps to the part the car already uses; slot is the car child that holds the
    /// category.
    /// </summary>
    public void SelectedActivator(string imageName, string suffix, int slot)
    {
        oneTime = true;
        SelectedCar = GameObject.Find("DynamicPlatform");
        // The edited car is the last child of DynamicPlatform.
        SelectedCar = SelectedCar.transform.GetChild(SelectedCar.transform.childCount - 1).gameObject;
        PanelIndex = 0;
        Modifications.Clear();
        // Reads the static index, already set by the caller. View 3, the wheels, reads parts from
        // the first grandchild of that slot instead of looking them up by name.
        if (index != 3)
        {
            foreach (GameObject panel in HPanel)
            {
                Destroy(panel);
            }
            HPanel.Clear();
            // Each child of the slot stands for one part, found by name as car name, suffix and a
            // 1-based number: for a car named Car1 with suffix _Mirror, child 0 looks up
            // Car1_Mirror1.
            for (int child = 0; child < SelectedCar.transform.GetChild(slot).childCount; child++)
            {
                int number = child + 1;
                // The first part fills the buy panel, matching PanelIndex 0.
                if (child == 0)
                {
                    PanelBuyName.GetComponent<Text>().text = GameObject.Find(SelectedCar.name + suffix + number.ToString()).GetComponent<Modification>().Name;
                    PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(GameObject.Find(SelectedCar.name + suffix + number.ToString()).GetComponent<Modification>().Price);
                }
                string objectName = SelectedCar.name + suffix + number.ToString();
                Modifications.Add(GameObject.Find(objectName).GetComponent<Modification>());
            }
        }
        else
        {
            foreach (GameObject panel in HPanel)
            {
                Destroy(panel);
            }
            HPanel.Clear();
            // Wheel parts are the Modification components on the children of the slot's first
            // child, taken in order.
            for (int child = 0; child < SelectedCar.transform.GetChild(slot).GetChild(0).childCount; child++)
            {
                if (child == 0)
                {
                    PanelBuyName.GetComponent<Text>().text = SelectedCar.transform.GetChild(slot).GetChild(0).GetChild(child).GetComponent<Modification>().Name;
                    PanelBuyPrice.GetComponent<Text>().text = Helper.ToMoney(SelectedCar.transform.GetChild(slot).GetChild(0).GetChild(child).GetComponent<Modification>().Price);
                }
                Modifications.Add(SelectedCar.transform.GetChild(slot).GetChild(0).GetChild(child).GetComponent<Modification>());
            }
        }
    }
}
