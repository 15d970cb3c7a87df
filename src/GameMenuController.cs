/*
 * Runs the in-race UI. Start begins a once-per-second countdown. MenuOpenClose opens a pause menu
 * that sets Time.timeScale to 0. Several confirm panels (911, restart, go to menu, go to garage)
 * each hide Menu and Home while open and restore them when closed. When the countdown ends outside
 * FreeMode, the HUD is hidden, the TimeBlock animation plays, and three seconds later a results
 * panel shows and adds the earnings to UserInterface.Money. Every scene load first sets timeScale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuController : MonoBehaviour
{
    public GameObject GUICamera;
    public GameObject Menu;
    public GameObject AreYouSure911;
    public GameObject RestartPanel;
    public GameObject GoMenuPanel;
    public GameObject GoGaragePanel;
    public bool FreeMode;
    GameObject ImageOpen;
    GameObject GPointScore;
    GameObject BTCamera;
    GameObject Home;
    public int GameTime;
    public Text TimeElapsed;
    public GameObject TimeBlock;
    GameObject TimeBlockPanel;
    /// <summary>
    /// Called every second by the InvokeRepeating set up in Start. In FreeMode it instead destroys
    /// the object named "Time" on each tick.
    /// </summary>
    void RepeatTimer()
    {
        if (!FreeMode) {
            if (!gameIsOver) {
                // The first tick runs at once, so GameTime 60 shows 59 straight away. The tick
                // that finds 0 starts the end sequence.
                if (GameTime > 0) {
                    GameTime -= 1;
                    TimeElapsed.text = GameTime.ToString();
                }
                else {
                    GUICamera.SetActive(false);
                    Menu.SetActive(false);
                    Helper.SetEnabled(TimeBlock, true);
                    Helper.SetEnabled(Home, false);
                    Helper.SetEnabled(BTCamera, false);
                    TimeBlock.GetComponent<Animator>().SetBool("ended", true);
                    // Setting gameIsOver makes all later ticks do nothing, so the end sequence and
                    // its money payout run only once.
                    gameIsOver = true;
                    // The results panel opens three seconds after "ended" is set on the TimeBlock
                    // Animator.
                    Invoke("TimeBlockPanelOpen", 3);
                }
            }
        } 
        else
        {
            Destroy(GameObject.Find("Time"));
        }
    }
    void TimeBlockPanelOpen()
    {
        Helper.SetEnabled(TimeBlockPanel, true);
        // The G point count is parsed from the "GText" label and paid at UserInterface.KatmaDeger
        // each. The Player's VehicleParent score is truncated to int. With 12 points, KatmaDeger
        // 50 and score 340.7, the panel shows "600$", "340$" and "940$", and Money grows by 940.
        int countGP = Helper.ToInt(GameObject.Find("GText").GetComponent<Text>().text);
        GameObject.Find("CountGP").GetComponent<Text>().text = countGP.ToString();
        GameObject.Find("GPcalc").GetComponent<Text>().text = countGP.ToString() + "x" + UserInterface.KatmaDeger;
        GameObject.Find("GpMoney").GetComponent<Text>().text = (countGP * UserInterface.KatmaDeger).ToString() + "$";
        string score = (int)GameObject.FindWithTag("Player").GetComponent<VehicleParent>().score + "$";
        GameObject.Find("Acrobatics").GetComponent<Text>().text = score;
        GameObject.Find("TotalMoneyText").GetComponent<Text>().text = ((int)GameObject.FindWithTag("Player").GetComponent<VehicleParent>().score + (countGP * UserInterface.KatmaDeger)).ToString() + "$";
        UserInterface.Money += (int)GameObject.FindWithTag("Player").GetComponent<VehicleParent>().score + (countGP * UserInterface.KatmaDeger);
    }
    public bool oye;
    /// <summary>
    /// Public flag that becomes true when the countdown reaches zero. It stops RepeatTimer from
    /// acting again.
    /// </summary>
    public bool gameIsOver;

	void Start () {
        gameIsOver = false;
        // Inspector references are used when set. Otherwise each object is looked up by name in
        // the scene.
        TimeBlock = TimeBlock ?? GameObject.Find("TimeBlock");
        TimeBlockPanel = TimeBlockPanel ?? GameObject.Find("TimeBlockPanel");
        Helper.SetEnabled(TimeBlockPanel, false);
        Helper.SetEnabled(TimeBlock, false);
        TimeElapsed = TimeElapsed ?? GameObject.Find("TimeElapsed").GetComponent<Text>();
        // The countdown starts here, before the other lookups in this method.
        InvokeRepeating("RepeatTimer", 0f,1f);
        GPointScore = GPointScore ?? GameObject.Find("GPointScore");
        Home = GameObject.Find("Home");
        BTCamera = BTCamera ?? GameObject.Find("BTCamera");
        GoMenuPanel = GoMenuPanel ?? GameObject.Find("GoMenuPanel");
        GoGaragePanel = GoGaragePanel ?? GameObject.Find("GoGaragePanel");
        GoGaragePanel.SetActive(false);
        GoMenuPanel.SetActive(false);
        // Resets timeScale to 1, so a scene entered from the paused menu starts running.
        Time.timeScale = 1;

        if (RestartPanel == null)
        {
            RestartPanel = GameObject.Find("RestartPanel");
        }
        if(GUICamera==null)
        {
            GUICamera = GameObject.Find("GUICamera");

        }
        if(Menu==null)
        {
            Menu = GameObject.Find("Menu");

        }
        // Menu and AreYouSure911 must exist, either assigned or found by name, or these calls
        // fail. All the panels start inactive.
        Menu.SetActive(false);
        if(AreYouSure911==null)
        {
            AreYouSure911 = GameObject.Find("AreYouSure911");

        }
        AreYouSure911.SetActive(false);
        RestartPanel.SetActive(false);
	    ImageOpen = GameObject.Find("ImageOpen");
	}
	
	public void MenuOpenClose () {

        // BTCamera is always set to the opposite of Menu.
        Menu.SetActive(!Menu.activeSelf);
        BTCamera.SetActive(!Menu.activeSelf);
        // Closing resumes time and restores the GUI and score. Opening sets timeScale to 0, which
        // freezes physics and scaled time. ImageOpen swaps its sprite in both branches, so its
        // icon only tracks the menu state while every open is matched by a close.
        if (!Menu.activeSelf) {
            AreYouSure911.SetActive(false);
            Helper.SetEnabled(GUICamera, true);
            Helper.SetEnabled(GPointScore, true);
            Time.timeScale = 1;
            ImageOpen.GetComponent<ImageSecond>().Change();
        } else {
            ImageOpen.GetComponent<ImageSecond>().Change();
            Helper.SetEnabled(GUICamera, false);
            Time.timeScale = 0;
            Helper.SetEnabled(GPointScore, false);
        }
    }
    /// <summary>
    /// Each confirm panel toggles itself, hiding Menu and Home while open and showing both again
    /// when closed. The panels are opened from the menu.
    /// </summary>
    public void AreYouOpenClose()
    {
        AreYouSure911.SetActive(!AreYouSure911.activeSelf);
        if(AreYouSure911.activeSelf)
        {
            Menu.SetActive(false);
            Helper.SetEnabled(Home, false);
        }
        else
        {
            Menu.SetActive(true);
            Helper.SetEnabled(Home, true);
        }
    }

    public void GoMenuPanelOpenClose()
    {
        GoMenuPanel.SetActive(!GoMenuPanel.activeSelf);
        if (GoMenuPanel.activeSelf)
        {
            Menu.SetActive(false);
            Helper.SetEnabled(Home, false);
        }
        else
        {
            Menu.SetActive(true);
            Helper.SetEnabled(Home, true);
        }
    }

    public void GoGaragePanelOpenClose()
    {
        GoGaragePanel.SetActive(!GoGaragePanel.activeSelf);
        if (GoGaragePanel.activeSelf)
        {
            Menu.SetActive(false);
            Helper.SetEnabled(Home, false);
        }
        else
        {
            Menu.SetActive(true);
            Helper.SetEnabled(Home, true);
        }
    }

    public void GoGarageYes()
    {
        Garage();
    }

    public void GoMenuYes()
    {
        MainMenu();
    }
    public void RestartMenu()
    {
        RestartPanel.SetActive(!RestartPanel.activeSelf);
        if(RestartPanel.activeSelf)
        {
            Menu.SetActive(false);
            Helper.SetEnabled(Home, false);
            // Opening the restart panel also closes the 911 panel.
            AreYouSure911.SetActive(false);
        }
        else
        {
            Menu.SetActive(true);
            Helper.SetEnabled(Home, true);
        }
    }
    public void RestartYes()
    {
        Time.timeScale = 1;
        // Reloads the current scene. timeScale is global and survives scene loads, so it is reset
        // to 1 first.
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void Cal911Yes()
    {
        // Nothing happens unless UserInterface.Buy(500) returns true.
        if(UserInterface.Buy(500))
        {
            Time.timeScale = 1;
            MobileController.SetReset();
            RestartPanel.SetActive(false);
            // Order matters here. AreYouOpenClose closes the 911 panel, which turns Menu back on.
            // MenuOpenClose then toggles Menu off, sets timeScale to 1 and swaps the ImageOpen
            // sprite.
            AreYouOpenClose();
            MenuOpenClose();
            Helper.SetEnabled(Home, true);
        }
    }
    public void back()
    {
        // Sets the "para" bool on the PlayerMoney Animator to false.
        GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para",false);
    }
    public void MainMenu()
    {
        Time.timeScale = 1;
        Settings.LoadLevel("Menu");
    }
    public void Garage()
    {
            Time.timeScale = 1;
            Settings.LoadLevel("Garage");
    }
   }
