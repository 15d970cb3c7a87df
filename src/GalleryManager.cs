/*
 * Runs a showroom scene where the player browses the cars not yet paid for and buys one. Start
 * fills Cars from the HavedObjectMono entries whose isPay is false, spawns the car at Index under
 * CreateTransform and binds the UI, or loads the Menu scene when no such car is left. Setting
 * Index wraps around, replaces the spawned car and refreshes the labels and sliders, so Left,
 * Right and the arrow keys only change Index. A purchase goes from Buy to Yes or No/Exit on the
 * confirm panel, then through RealBuy and BuyCompleted to the receipt panel, and ends with
 * Contiune.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class GalleryManager : MonoBehaviour
{

    #region Fields
    /// <summary>
    /// Flipped every 10 seconds by Other; Update eases this object toward POS1 while true and
    /// toward POS2 while false.
    /// </summary>
    public bool move;
    public GameObject POS1;
    public GameObject POS2;
    public GameObject LookAtMe;
    public GameObject CreateTransform;
    /// <summary>
    /// The currently spawned car; SetUI, Buy, No, Exit and the receipt all read its Car component.
    /// </summary>
    public GameObject InstantiateBE;
    private GameObject BackToMenu;

    public List<GameObject> Cars = new List<GameObject>();
    private int _index;
    private Slider Slider_Power;
    private Slider Slider_Speed;
    private Slider Slider_Drift;
    private Text YoursMoney;
    private Text CarsMoney;
    Text CarsName;
    GameObject BuyPanel;
    GameObject ReceiptPanel;
    GameObject YesNoPanel;

    GameObject RightArrow;
    GameObject LeftArrow;



    #endregion








    /// <summary>
    /// Out-of-range values wrap: with 3 cars, setting 3 gives 0 and setting -1 gives 2. Every set,
    /// even to the same value, respawns the car and refreshes the UI, so the setter needs
    /// InstantiateBE and the UI fields to exist already.
    /// </summary>
    public int Index
    {
        get
        {
            return this._index;
        }
        set
        {
            if (value > Cars.Count - 1)
            {
                this._index = 0;
                CreateNewCar();
                SetUI();
            }
            else if (value < 0)
            {
                this._index = Cars.Count - 1;
                CreateNewCar();
                SetUI();
            }
            else
            {
                this._index = value;
                CreateNewCar();
                SetUI();
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        YesNoPanel = YesNoPanel == null ? GameObject.Find("YesNoPanel") : null;
        YesNoPanel.SetActive(false);
        BackToMenu.SetEnabled(false);
        // Starts the self-repeating 10-second camera toggle.
        Invoke("Other", 10f);
        bool IsAwaible = false;
        
        var ob = GameObject.Find("HaveObject").GetComponent<HavedObjectMono>().AwaibleHaved;
        foreach (HavedObject ha in ob)
        {
            if (!ha.isPay)
            {
                
                // Unpaid entries are added in the order of AwaibleHaved, which sets the browsing
                // order.
                Cars.Add(ha.CarObj.I);
                IsAwaible = true;
            }
        }
        // Without any unpaid car the UI objects are never looked up and the Menu scene loads
        // instead.
        if (IsAwaible)
        {
            // Only the getter has been read so far, so the index is still its default 0 and the
            // first unpaid car is shown.
            InstantiateBE = (GameObject)Instantiate(Cars[Index], CreateTransform.transform.position, CreateTransform.transform.rotation);
            InstantiateBE.transform.parent = CreateTransform.transform;
            this.Slider_Drift = GameObject.Find("SliderDrift").GetComponent<Slider>();
            this.Slider_Speed = GameObject.Find("SliderSpeed").GetComponent<Slider>();
            this.Slider_Power = GameObject.Find("SliderPower").GetComponent<Slider>();
            this.YoursMoney = GameObject.Find("YoursMoney").GetComponent<Text>();
            this.CarsMoney = GameObject.Find("Price").GetComponent<Text>();
            this.CarsName = GameObject.Find("Name").GetComponent<Text>();
            this.BuyPanel = GameObject.Find("BuyingPanel");
            this.BuyPanel.SetActive(false);
            this.ReceiptPanel = GameObject.Find("ReceiptPanel");
            this.ReceiptPanel.SetActive(false);
            SetUI();
        }
        else
            Application.LoadLevel("Menu");

    }
    void Other()
    {
        this.move = !move;
        // Re-scheduling itself keeps the toggle going for as long as the scene is loaded.
        Invoke("Other", 10f);
    }
    public void SetUI()
    {
        this.CarsMoney.text = LanguageManager.Instance["price"] + " " + InstantiateBE.GetComponent<Car>().GetMoney();
        this.CarsName.text = InstantiateBE.GetComponent<Car>().Name;
        this.YoursMoney.text = LanguageManager.Instance["yourmoney"] + " " + UserInterface.GetMoney();
        // Stats are scaled by 0.01 for the sliders, so a Drift of 80 gives a slider value of 0.8.
        this.Slider_Drift.value = this.InstantiateBE.GetComponent<Car>().Drift * 0.01f;
        this.Slider_Power.value = this.InstantiateBE.GetComponent<Car>().Power * 0.01f;
        this.Slider_Speed.value = this.InstantiateBE.GetComponent<Car>().Speed * 0.01f;
    }
    //YesNo Panel

    public void YesTo()
    {
        Settings.LoadLevel("Menu");

    }
    public void NoTo()
    {
        YesNoPanel.SetActive(false);

    }
    public void OpenTo()
    {
        YesNoPanel.SetActive(true);

    }


    public void Left()
    {
        // With a single car there is nothing to switch to, so no respawn happens.
        if (Cars.Count > 1)
        {
            Index--;
        }
    }
    public void Right()
    {
        if (Cars.Count > 1)
        {
            Index++;

        }


    } //Right Button
    public void Buy()
    {
        // The money is taken here, before the confirm panel opens; No and Exit give it back.
        if (UserInterface.Buy(this.InstantiateBE.GetComponent<Car>().Money))
        {

            this.BuyPanel.SetActive(true);
        }
        else
        {
            // Not enough money: the oynat flag on the money text's animator is raised, and back
            // lowers it 0.3 s later.
            YoursMoney.GetComponent<Animator>().SetBool("oynat", true);
            Invoke("back", 0.3f);
        }
    }
    public void back()
    {
        YoursMoney.GetComponent<Animator>().SetBool("oynat", false);
    }


    // BuyPanel
    public void Yes()
    {


        this.RealBuy();      
    } //Yes Button
    public void No()
    {
        UserInterface.Money += this.InstantiateBE.GetComponent<Car>().Money;
        this.BuyPanel.SetActive(false);
    } //No Button
    public void Exit()
    {
        UserInterface.Money += this.InstantiateBE.GetComponent<Car>().Money;
        this.BuyPanel.SetActive(false);
    }  // Exit Button

    public void RealBuy()
    {
        var hc = GameObject.Find("HaveObject").GetComponent<HavedObjectMono>().AwaibleHaved;
        HavedObject o = new HavedObject();
        foreach (HavedObject ha in hc)
        {
            // List.Find returns the first entry whose ID equals the spawned car's Car.ID, and that
            // ID is what AddNewCar receives.
            o = hc.Find(t => t.ID == InstantiateBE.GetComponent<Car>().ID);
        }
        UserInterface.AddNewCar(o.ID);

        BuyCompleted();
    }






    public void BuyCompleted()
    {
        this.BuyPanel.SetActive(false);
        this.ReceiptPanel.SetActive(true);

        RightArrow = GameObject.Find("RightArrow");
        LeftArrow = GameObject.Find("LeftArrow");

        // Hiding the arrow buttons stops browsing by button while the receipt is shown.
        LeftArrow.SetEnabled(false);
        RightArrow.SetEnabled(false);

        var yourMoneyText = GameObject.Find("ab_yourmoney").GetComponent<Text>();
        var carMoneyText = GameObject.Find("ab_carmoney").GetComponent<Text>();
        var changedText = GameObject.Find("ab_changed").GetComponent<Text>();

        // The price was already deducted in Buy, so adding it back shows the balance before the
        // purchase: with 3,000 left after a 2,000 car this line reads 5,000.00$, while the changed
        // line shows the current balance.
        yourMoneyText.text = Helper.ToMoney((int)UserInterface.GetMoneyDecimal() + InstantiateBE.GetComponent<Car>().Money) + "$";
        carMoneyText.text = InstantiateBE.GetComponent<Car>().GetMoney();
        changedText.text = UserInterface.GetMoney();

    }
    public void Contiune()
    {
        // When only one unpaid car was listed, GalleryIsOver is set to 1 and the menu loads;
        // otherwise the scene reloads so Start rebuilds Cars from the current isPay values.
        if (Cars.Count == 1)
        {
            PlayerPrefs.SetInt("GalleryIsOver", 1);
            Settings.LoadLevel("Menu");
        }
        else
        {

            Application.LoadLevel(Application.loadedLevelName);
        }
    }//Contiune Buy Button
    public void CreateNewCar()
    {
        // The old car is destroyed before the new one spawns at CreateTransform, so only one car
        // exists at a time.
        Destroy(InstantiateBE.gameObject);
        InstantiateBE = (GameObject)Instantiate(Cars[Index], CreateTransform.transform.position, CreateTransform.transform.rotation);
        InstantiateBE.transform.parent = CreateTransform.transform;

    }//Create New Car


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Left();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Right();


        }

        // Escape opens the quit confirmation; YesTo then loads the Menu scene and NoTo closes it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenTo();
        }

        // At 60 fps the Slerp factor 0.2 * deltaTime is about 0.0033, so each frame covers roughly
        // a third of a percent of the remaining distance, a slow ease toward the target.
        transform.LookAt(LookAtMe.transform);
        if (move)
            transform.position = Vector3.Slerp(transform.position, POS1.transform.position, 0.2f * Time.deltaTime);
        else
            transform.position = Vector3.Slerp(transform.position, POS2.transform.position, 0.2f * Time.deltaTime);

    }
}
