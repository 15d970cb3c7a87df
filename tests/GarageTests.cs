/*
 * Checks the garage scene. The Menu's Garage button loads it with the selected owned car on the
 * elevator; arrow keys and buttons swap that car for the next owned one, Up drives it to the
 * modify view, and Back returns it. Garage boots the game, grants cars 2 and 3, selects car 2 and
 * waits before each test checks names, stat sliders, shown panels and the camera index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

public class GarageTests : Play
{
    // Cars 0, 2 and 3 owned, car 2 (Falcon) selected, then the Menu's Garage button.
    static void Garage(float wait = 1.5f)
    {
        Boot();
        UserInterface.AddNewCar(2);
        UserInterface.AddNewCar(3);
        UserInterface.SelectedCar = 2;
        Do("click SelectManager LoadGarage", "wait " + wait);
    }

    /// <summary>
    /// The car model is the elevator's first child.
    /// </summary>
    static string OnElevator() { return Player.Find("Elevator").transform.GetChild(0).name; }

    static float Value(string slider) { return Player.Find(slider).GetComponent<Slider>().value; }

    /// <summary>
    /// Exactly one CarGoPosition is expected in the scene.
    /// </summary>
    static Transform Car() { return Runtime.AllComponents<CarGoPosition>().Single().transform; }

    [Fact]
    public void MenuGarageButtonPutsTheSelectedCarOnTheElevator()
    {
        Garage();
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal("Car2", OnElevator());
        Assert.Equal("Falcon", TextOf("CarName"));
        // Falcon's base power slider reads 0.6 and its drift extra reads 0.54.
        Assert.Equal(0.6f, Value("SliderPower"), 3);
        Assert.Equal(0.54f, Value("SliderDrift_Extra"), 3);
        NoExceptions();
    }

    [Fact]
    public void ArrowsBringTheNextOwnedCarWithItsStatsWrappingAtBothEnds()
    {
        Garage();
        // With 10 extra power, Tornado's extra slider reads 0.8 over a base of 0.7.
        UserInterface.SetExtra("TornadoPower", 10);
        Do("key RightArrow", "wait 2.1");
        Assert.Equal("Car3", OnElevator());
        Assert.Equal("Tornado", TextOf("CarName"));
        Assert.Equal(0.7f, Value("SliderPower"), 3);
        Assert.Equal(0.8f, Value("SliderPower_Extra"), 3);
        // The owned cars are 0, 2 and 3, so right from Tornado wraps to Mini Cooper and left from
        // Mini Cooper wraps back to Tornado.
        Do("click ButtonManager GarageRightButton", "wait 2.1");
        Assert.Equal("Mini Cooper", TextOf("CarName"));
        Do("key LeftArrow", "wait 2.1");
        Assert.Equal("Car3", OnElevator());
        Do("click ButtonManager GarageLeftButton", "wait 2.1");
        Assert.Equal("Falcon", TextOf("CarName"));
        NoExceptions();
    }

    [Fact]
    public void PressesBeforeReadyOrWhileLeavingAreIgnoredAndTheOldPlatformGoes()
    {
        // One second after loading, the first press is ignored.
        Garage(1);
        Do("key RightArrow");
        Assert.Equal("Falcon", TextOf("CarName"));
        // Of the three presses made while the swap runs, only the first takes effect.
        Do("wait 0.3", "key RightArrow", "key RightArrow", "click ButtonManager GarageLeftButton", "wait 1");
        Assert.Equal("Tornado", TextOf("CarName"));
        // Mid-swap, the old and new elevators both exist; 1.1 s later one is left, level at y ≈ 0.
        Assert.Equal(2, Runtime.AllComponents<Elevator>().Count());
        Do("wait 1.1");
        Assert.Equal(0, Runtime.AllComponents<Elevator>().Single().transform.position.y, 1);
        NoExceptions();
    }

    [Fact]
    public void UpDrivesTheCarToTheModifyViewAndBackReturnsIt()
    {
        Garage();
        Do("click ButtonManager GarageBack", "wait 0.6", "click ButtonManager GarageUP", "wait 0.1");
        Assert.False(Shown("Left_Arrow") || Shown("Right_Arrow") || Shown("ModifyCar"));
        Assert.Equal(1, CameraManager.Index);
        Do("wait 2.2");
        // After the drive, the car sits on DynamicPlatform with the modify controls shown and
        // touch input on.
        Assert.Equal("DynamicPlatform", Car().parent.name);
        Assert.True(Shown("Wheel") && Shown("Color") && Shown("MoveJoystick") && Shown("Back"));
        Assert.True(Player.Find("EasyTouch").GetComponent<EasyTouch>().enabled);
        // Turn is set to -10°, and Back rotates it home; eulerAngles.y then reads just under 360
        // rather than 0.
        Player.Find("Turn").transform.eulerAngles = new Vector3(0, -10, 0);
        Do("click ButtonManager GarageBack", "wait 5");
        Assert.InRange(Player.Find("Turn").transform.eulerAngles.y, 359, 360);
        Assert.Equal("Elevator", Car().parent.name);
        Assert.Equal(0, CameraManager.Index);
        Assert.True(Shown("Left_Arrow") && Shown("ModifyCar") && !Shown("Wheel") && !Shown("Back"));
        Assert.False(Player.Find("EasyTouch").GetComponent<EasyTouch>().enabled);
        NoExceptions();
    }

    [Fact]
    public void SelectShowsForAnotherCarEscapeAsksAndButtonsLeave()
    {
        Garage();
        Assert.Equal("Money: 1,000$", TextOf("PlayerMoney"));
        Assert.False(Shown("SelectCar"));
        Do("key RightArrow", "wait 2.1");
        Assert.True(Shown("SelectCar"));
        Do("click CameraManager SelectCar", "wait 0.1");
        // Selecting makes Tornado the selected car and hides SelectCar, which shows only for a car
        // other than the selected one.
        Assert.Equal(3, UserInterface.SelectedCar);
        Assert.False(Shown("SelectCar"));
        Do("key Escape");
        Assert.True(Shown("PanelMenuOpenClose"));
        Do("click ButtonManager No");
        Assert.False(Shown("PanelMenuOpenClose"));
        // Yes leaves for the menu, which names the newly selected Tornado.
        Do("key Escape", "click ButtonManager Yes", "wait 0.1");
        Assert.Equal("Tornado", TextOf("Car_Name_Text"));
        Do("click SelectManager LoadGarage", "wait 0.1");
        NoExceptions();
        Do("click ButtonManager LoadLevel", "wait 0.05");
        Assert.Equal("Map1", Application.loadedLevelName);
    }

    [Fact]
    public void DoorRisesFiveAfterASecondAndGoesWithoutAnElevator()
    {
        Garage(0.9f);
        // The door starts at y = 0 and has risen to 5 by the 3 s check.
        Assert.Equal(0, Player.Find("Door").transform.position.y);
        Do("wait 3");
        Assert.InRange(Player.Find("Door").transform.position.y, 5, 5.05f);
        // Once the elevator is destroyed, the door is hidden within 0.1 s.
        Object.Destroy(Player.Find("Elevator"));
        Do("wait 0.1");
        Assert.False(Shown("Door"));
        NoExceptions();
    }
}
