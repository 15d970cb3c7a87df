/*
 * Drives the two race maps through the test player's typed commands and checks the countdown, race
 * timer, ring counting, pause and tow menus, scene loads, and keyboard and phone input. Each test
 * boots the player fresh through the Play base and advances time with "wait". It then reads state
 * back from scene objects, the static fields of UserInterface and MobileController, and the
 * spawned car's VehicleParent. Each test ends with NoExceptions, so a run that logged any
 * exception fails even when every other assertion holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

public class MapTests : Play
{
    /// <summary>
    /// The car is looked up by tag on every access instead of being cached, so it still resolves to
    /// the new clone after a scene reload such as the one RestartYes triggers.
    /// </summary>
    static GameObject Car { get { return GameObject.FindWithTag("Player"); } }

    static VehicleParent Vehicle { get { return Car.GetComponent<VehicleParent>(); } }

    /// <summary>
    /// This overload builds the ring name without a closing parenthesis, so 2 gives "Cylinder(2".
    /// It checks the MeshRenderer's enabled flag, so a ring that exists but is hidden reads false.
    /// The inherited string overload only checks whether the object can be found.
    /// </summary>
    static bool Shown(int ring) { return Player.Find("Cylinder(" + ring).GetComponent<MeshRenderer>().enabled; }

    /// <summary>
    /// Gives the pause button's sprite name; the tests expect "Play" while paused and "Pause" while
    /// running.
    /// </summary>
    static string Icon { get { return Player.Find("ImageOpen").GetComponent<Image>().sprite.name; } }

    /// <summary>
    /// Opens the pause menu, then clicks each named GameMenuController handler in the given order;
    /// with no arguments it only opens the menu.
    /// </summary>
    static void Pause(params string[] then)
    {
        Do("click GameMenuController MenuOpenClose");
        Do(then.Select(m => "click GameMenuController " + m).ToArray());
    }

    // Records the OnMouseDown that a touch sends to the object it hits.
    class Touched : MonoBehaviour
    {
        /// <summary>
        /// Static so a test can read it after a touch without holding the component; tests set it
        /// to null before touching.
        /// </summary>
        public static string Last;

        void OnMouseDown() { Last = name; }
    }

    [Fact]
    public void CountdownSpawnsTheSelectedCarAndGivesBackTheGuiCamera()
    {
        Boot();
        UserInterface.SelectedCar = 2;
        Do("load Map1", "wait 0.5");
        Assert.Equal("Racer2(Clone)", Car.name);
        // The selected car must spawn at z 0, checked to one decimal place.
        Assert.Equal(0, Car.transform.position.z, 1);
        Assert.False(Shown("GUICamera"));
        string counted = TextOf("NumberDownText");
        // The text is read once now and again after each of six one-second waits, so the seven
        // readings join into "6543210".
        for (int i = 0; i < 6; i++)
        {
            Do("wait 1");
            counted += TextOf("NumberDownText");
        }
        Assert.Equal("6543210", counted);
        Assert.False(Shown("GUICamera"));
        // One more second after zero ends the countdown, hiding its panel and bringing the
        // GUICamera back.
        Do("wait 1");
        Assert.False(Shown("CountDownPanel"));
        Assert.True(Shown("GUICamera"));
        NoExceptions();
    }

    [Fact]
    public void TheTimerRunsOutToTheResultsAndPaysRingsAndStunts()
    {
        Boot("Map1");
        Assert.Equal("59", TextOf("TimeElapsed"));
        // The scene's 60 seconds, shortened.
        Object.FindObjectOfType<GameMenuController>().GameTime = 14;
        // With GameTime cut to 14, driving for 9 s and waiting 12.5 s in all leaves the clock at
        // "2" with three rings counted.
        Do("hold UpArrow", "wait 9", "release UpArrow", "wait 3.5");
        Assert.Equal("2", TextOf("TimeElapsed"));
        Assert.Equal("3", TextOf("GText"));
        Do("wait 2");
        Assert.Equal("0", TextOf("TimeElapsed"));
        Assert.False(Shown("TimeBlock"));
        Do("wait 1");
        Assert.True(Player.Find("TimeBlock").GetComponent<Animator>().GetBool("ended"));
        // At the end of the race, the GUI, menu and time panels are gone, and no money has been
        // paid yet.
        Assert.False(new[] { "GUICamera", "Menu", "Home", "BTCamera", "TimeBlockPanel" }.Any(Shown));
        Assert.Equal(1000m, UserInterface.Money);
        Do("wait 3");
        int score = (int)Vehicle.score;
        // The expected payout is 3 rings at 500 each, which makes 1500, plus one dollar per stunt
        // point. For example, a score of 200 gives "200$" and a total of "1700$".
        Assert.Equal(new[] { "3", "3x500", "1500$", score + "$", (score + 1500) + "$" },
            new[] { "CountGP", "GPcalc", "GpMoney", "Acrobatics", "TotalMoneyText" }.Select(TextOf));
        Assert.Equal(2500m + score, UserInterface.Money);
        // A further two-second wait must not pay the reward a second time.
        Do("wait 2");
        Assert.Equal(2500m + score, UserInterface.Money);
        NoExceptions();
    }

    [Fact]
    public void FreeModeRunsNoCountdownAndRemovesTheClock()
    {
        Boot("Map1");
        GameMenuController game = Object.FindObjectOfType<GameMenuController>();
        game.FreeMode = true;
        Do("wait 2");
        // In free mode the clock is removed and GameTime stays at 59 after 2 s.
        Assert.False(Shown("Time"));
        Assert.Equal(59, game.GameTime);
        NoExceptions();
    }

    [Fact]
    public void PausingHoldsTheRunAndATowCosts500AndResetsTheCar()
    {
        Boot("Map1");
        // The 7.5 s wait lets the seven-second countdown finish before the car drives.
        Do("wait 7.5", "hold UpArrow", "wait 2", "release UpArrow");
        string left = TextOf("TimeElapsed");
        Pause();
        Vector3 at = Car.transform.position;
        Do("wait 2");
        // Pausing sets timeScale to 0, so neither the car nor the clock may move during the 2 s
        // wait.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Play", Icon);
        Assert.Equal(at, Car.transform.position);
        Assert.Equal(left, TextOf("TimeElapsed"));
        Assert.False(new[] { "BTCamera", "GUICamera", "GPointScore" }.Any(Shown));
        // The tow confirmation replaces the menu and home panels instead of opening over them.
        Do("click GameMenuController AreYouOpenClose");
        Assert.True(Shown("AreYouSure911"));
        Assert.False(Shown("Menu") || Shown("Home"));
        // The tow takes 500 of the starting 1000, unpauses, restores the race HUD and lifts the
        // car more than 0.8 above where it stopped.
        Do("click GameMenuController Cal911Yes", "wait 0.05");
        Assert.Equal(500m, UserInterface.Money);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Pause", Icon);
        Assert.False(Shown("AreYouSure911") || Shown("Menu"));
        Assert.True(new[] { "Home", "BTCamera", "GUICamera", "GPointScore" }.All(Shown));
        Assert.True(Car.transform.position.y > at.y + 0.8f);
        Assert.False(MobileController.Reset);
        // Once unpaused, the clock moves again within 1.1 s.
        Do("wait 1.1");
        Assert.NotEqual(left, TextOf("TimeElapsed"));
        NoExceptions();
    }

    [Fact]
    public void ATowWithoutMoneyDoesNothingAndEachPanelSwapsWithTheMenu()
    {
        Boot("Map1");
        // 499 is one below the 500 the tow costs, so confirming must leave money, pause and dialog
        // unchanged.
        UserInterface.Money = 499;
        Pause("AreYouOpenClose", "Cal911Yes");
        Assert.Equal(499m, UserInterface.Money);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("AreYouSure911"));
        Assert.False(MobileController.Reset);
        Do("click GameMenuController AreYouOpenClose");
        Assert.True(Shown("Menu") && Shown("Home"));
        // Each pair is a toggle handler and the panel it opens. Two clicks must open the panel in
        // place of menu and home, then close it and bring them back.
        foreach (string[] p in new[] { new[] { "RestartMenu", "RestartPanel" }, new[] { "GoMenuPanelOpenClose", "GoMenuPanel" }, new[] { "GoGaragePanelOpenClose", "GoGaragePanel" } })
        {
            Do("click GameMenuController " + p[0]);
            Assert.True(Shown(p[1]));
            Assert.False(Shown("Menu") || Shown("Home"));
            Do("click GameMenuController " + p[0]);
            Assert.False(Shown(p[1]));
            Assert.True(Shown("Menu") && Shown("Home"));
        }
        NoExceptions();
    }

    [Fact]
    public void RestartMenuAndGarageLoadUnpaused()
    {
        Boot("Map1");
        Do("hold UpArrow", "wait 5", "release UpArrow");
        Pause("RestartMenu", "RestartYes");
        Do("wait 0.05");
        // Restarting reloads Map1 unpaused, with the ring count back at 0 and the car back at z 0.
        Assert.Equal("Map1", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("0", TextOf("GText"));
        Assert.Equal(0, Car.transform.position.z, 1);
        Pause("GoMenuPanelOpenClose", "GoMenuYes");
        Do("wait 0.05");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // Map2 is loaded directly so that the garage button is also checked from the second map.
        Do("load Map2", "wait 0.05");
        Pause("GoGaragePanelOpenClose", "GoGarageYes");
        Do("wait 0.05");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        NoExceptions();
    }

    [Fact]
    public void DrivingThroughARingCountsItAndShowsTheNext()
    {
        Boot("Map1");
        // At the start only the first ring is shown.
        Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(Shown));
        Transform arrow = Player.Find("Arrow").transform;
        // The arrow must point at the shown ring to within one degree.
        Assert.Equal(0, Vector3.Angle(arrow.forward, Player.Find("Cylinder(1").transform.position - arrow.position), 1);
        Do("hold UpArrow", "wait 3.5");
        Assert.Equal("1", TextOf("GText"));
        // Only the ring just passed plays its sound.
        Assert.True(Player.Find("Cylinder(1").audio.isPlaying);
        Assert.False(Player.Find("Cylinder(2").audio.isPlaying);
        // After the pass the second ring is shown and the arrow turns toward it.
        Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(Shown));
        Assert.Equal(0, Vector3.Angle(arrow.forward, Player.Find("Cylinder(2").transform.position - arrow.position), 1);
        NoExceptions();
    }

    [Fact]
    public void OnlyTheShownRingCountsAndAfterTheLastTheFirstShowsAgain()
    {
        Boot("Map2");
        Assert.Equal(4, Car.GetComponent<WaypointFinder>().Points.Count);
        // Placing the car at z 240 must leave the ring count at 0.
        Do("move Racer0(Clone) 0 0.6 240", "wait 0.05");
        Assert.Equal("0", TextOf("GText"));
        // After 11 s of driving from the start all four rings are counted, and the first ring is
        // shown again and is the nearest waypoint.
        Do("move Racer0(Clone) 0 0.6 0", "hold UpArrow", "wait 11");
        Assert.Equal("4", TextOf("GText"));
        Assert.Equal(new[] { true, false, false, false }, new[] { 1, 2, 3, 4 }.Select(Shown));
        Assert.Equal("Cylinder(1", Car.GetComponent<WaypointFinder>().Nearest.name);
        NoExceptions();
    }

    [Fact]
    public void ArrowsSpaceAndNDriveOnThePcBuild()
    {
        Boot("Map1");
        Do("wait 7.5", "hold LeftArrow", "hold UpArrow", "hold Space", "hold N", "wait 0.5");
        Transform wheel = Player.Find("SteeringWheel").transform;
        Assert.Equal(-1, MobileController.Horizontal);
        // After half a second of holding left, the expected wheel angle is still only one frame's
        // turn, 500 × FrameTime, below the rest angle of 90.
        Assert.Equal(90 - 500 * Player.FrameTime, wheel.localEulerAngles.z, 2);
        Assert.True(Vehicle.wheels[0].steerAngle < 0);
        Assert.Equal(1, Vehicle.accelInput);
        Assert.True(Vehicle.ebrakeButton && Vehicle.boosting);
        // Releasing everything and holding DownArrow returns the wheel to 90, sets accelInput to
        // -1 and turns the e-brake and boost off.
        Do("release LeftArrow", "release UpArrow", "release Space", "release N", "hold DownArrow", "wait 0.1");
        Assert.Equal(90, wheel.localEulerAngles.z, 2);
        Assert.Equal(-1, Vehicle.accelInput);
        Assert.False(Vehicle.ebrakeButton || Vehicle.boosting);
        Do("release DownArrow", "wait 0.1");
        // With no key held, both the acceleration and the brake read 0.
        Assert.Equal(new[] { 0f, 0f }, new[] { Vehicle.accelInput, MobileController.Brake });
        NoExceptions();
    }

    [Fact]
    public void TheMapsStaticsLetASkidMarkTheRoadAndTheStuntTextClear()
    {
        Boot("Map1");
        // After the countdown, 3 s of gas followed by half a second of Space leaves at least one
        // tire mark.
        Do("wait 7", "hold UpArrow", "wait 3", "hold Space", "wait 0.5");
        Assert.NotEmpty(Runtime.AllComponents<TireMarkScript>());
        // Fifteen seconds without input must clear the stunt text and remove every tire mark.
        Do("release Space", "release UpArrow", "wait 15");
        Assert.Equal("", Player.Find("stuntScore").GetComponent<TextMesh>().text);
        Assert.Empty(Runtime.AllComponents<TireMarkScript>());
        NoExceptions();
    }

    [Fact]
    public void OnAPhoneTiltSteersHeldButtonsDriveTheNitroButtonFollowsBoostAndATouchSendsOnMouseDown()
    {
        Boot("Map1", phone: true);
        // On the phone build a tilt of 0.2 must give Horizontal 0.6, a positive value even though
        // LeftArrow is held.
        Do("wait 7.5", "tilt 0.2", "hold LeftArrow", "press Gas on", "press EBrake on", "press Nitro on", "wait 0.05");
        Assert.Equal(0.6f, MobileController.Horizontal, 3);
        // The wheel turns by 0.6 of one frame's 500 × FrameTime, this time above the rest angle of
        // 90.
        Assert.Equal(90 + 0.6f * 500 * Player.FrameTime, Player.Find("SteeringWheel").transform.localEulerAngles.z, 2);
        Assert.True(Vehicle.wheels[0].steerAngle > 0);
        Assert.Equal(1, Vehicle.accelInput);
        Assert.True(Vehicle.ebrakeButton && Vehicle.boosting);
        // Below 1% the nitro button goes off and the boost stops; at 5% it comes back on.
        EasyButton nitro = Player.Find("Nitro").GetComponent<EasyButton>();
        // 0.005 is half of one percent, so it is below the threshold.
        Vehicle.boost = 0.005f;
        Do("wait 0.1");
        Assert.False(nitro.enabled || Vehicle.boosting);
        // A 2.5 s wait lets the boost refill enough for the button and boosting to resume.
        Do("wait 2.5");
        Assert.True(nitro.enabled && Vehicle.boosting);
        Do("press Gas off", "press Brake on", "wait 0.05");
        Assert.Equal(-1, Vehicle.accelInput);
        // With Touched on the car, a touch that hits the car records its name. The touch at 960
        // 1080 must miss the car and the touch at 960 540 must hit it.
        Car.AddComponent<Touched>();
        Touched.Last = null;
        Do("touch 960 1080");
        Assert.Null(Touched.Last);
        Do("touch 960 540");
        Assert.Equal(Car.name, Touched.Last);
        NoExceptions();
    }
}
