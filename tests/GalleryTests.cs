/*
 * Checks the car gallery. Each test sets money and ownership, clicks or presses through the
 * gallery and menu scenes with Do, then reads UI texts, the HasObject ownership string in
 * PlayerPrefs and the loaded level. Ownership is a comma list with one flag per car, so a purchase
 * turns one 0 into 1 and the next gallery load leaves that car out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

public class GalleryTests : Play
{
    /// <summary>
    /// The GalleryManager object is also the camera that the last test follows.
    /// </summary>
    static GalleryManager Gallery { get { return Player.Find("GalleryManager").GetComponent<GalleryManager>(); } }

    /// <summary>
    /// The money text's animator bool, set while the too-little-money flash plays.
    /// </summary>
    static bool Flashing { get { return Player.Find("YoursMoney").GetComponent<Animator>().GetBool("oynat"); } }

    [Fact]
    public void BuyingACarRecordsItAndTheReloadLeavesItOut()
    {
        Boot();
        UserInterface.Money = 5000;
        Do("click SelectManager LoadGalery", "wait 0.05");
        // The first car offered is Reno 09, at 1,500$.
        Assert.Equal("Reno 09", TextOf("Name"));
        Assert.Equal("Price 1,500$", TextOf("Price"));
        Assert.Equal("Your money 5,000$", TextOf("YoursMoney"));
        Assert.Equal(0.6f, Player.Find("SliderSpeed").GetComponent<Slider>().value, 3);
        Do("click GalleryManager Buy", "click GalleryManager Yes");
        Assert.Null(GameObject.Find("BuyingPanel"));
        Assert.Null(GameObject.Find("RightArrow"));
        // The confirm panel shows the money, the price and what is left: 5,000 − 1,500 = 3,500.
        Assert.Equal(new[] { "5,000.00$", "1,500$", "3,500$" }, new[] { "ab_yourmoney", "ab_carmoney", "ab_changed" }.Select(TextOf));
        // The second flag turns to 1, so the reload below lists only Car2 to Car4.
        Assert.Equal("1,1,0,0,0", PlayerPrefs.GetString("HasObject"));
        Do("click GalleryManager Contiune", "wait 0.05");
        Assert.Equal(new[] { "Car2", "Car3", "Car4" }, Gallery.Cars.Select(c => c.name));
        Assert.Equal("Falcon", TextOf("Name"));
        Do("key Escape");
        Assert.NotNull(GameObject.Find("YesNoPanel"));
        Do("click GalleryManager NoTo");
        Assert.Null(GameObject.Find("YesNoPanel"));
        Do("key Escape", "click GalleryManager YesTo", "wait 0.05");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Leaving through YesTo also sets GaleryGameOrGarage.
        Assert.True(UserInterface.GaleryGameOrGarage);
        NoExceptions();
    }

    [Fact]
    public void TooLittleMoneyFlashesAndNoClosesWithoutRecording()
    {
        Boot("Gallery");
        Do("click GalleryManager Buy");
        // At 1,000$ against 1,500$, Buy only flashes and opens no panel.
        Assert.True(Flashing);
        Assert.Null(GameObject.Find("BuyingPanel"));
        Assert.Equal(1000m, UserInterface.Money);
        Do("wait 0.35");
        Assert.False(Flashing);
        UserInterface.Money = 2500;
        Do("click GalleryManager Buy");
        // With 2,500$ the panel opens and the money already reads 1,000$; No below puts it back to
        // 2,500$ and records nothing.
        Assert.NotNull(GameObject.Find("BuyingPanel"));
        Assert.Equal(1000m, UserInterface.Money);
        Do("click GalleryManager No");
        Assert.Equal(2500m, UserInterface.Money);
        Assert.Null(GameObject.Find("BuyingPanel"));
        Assert.Equal("1,0,0,0,0", PlayerPrefs.GetString("HasObject"));
        NoExceptions();
    }

    [Fact]
    public void ArrowsWrapAtBothEndsShowingOneCar()
    {
        Boot("Gallery");
        Do("key LeftArrow");
        // Left from the first car wraps to the last one, Storm.
        Assert.Equal("Storm", TextOf("Name"));
        Assert.Equal(0.78f, Player.Find("SliderDrift").GetComponent<Slider>().value, 3);
        Do("key RightArrow", "click GalleryManager Right", "wait 0.05");
        Assert.Equal("Falcon", TextOf("Name"));
        // Only the car on show is instantiated under CreateTransform.
        Assert.Equal("Car2", Player.Find("CreateTransform").transform.GetChild(0).name);
        Assert.Equal(1, Player.Find("CreateTransform").transform.childCount);
        NoExceptions();
    }

    [Fact]
    public void LastCarEndsTheGalleryAndThenItGoesStraightToMenu()
    {
        Boot("Name");
        // Only the fourth flag is 0, so Tornado is the one car left; buying it sets GalleryIsOver
        // and loads Menu.
        PlayerPrefs.SetString("HasObject", "1,1,1,0,1");
        UserInterface.Money = 6000;
        Do("load Gallery", "wait 0.05", "key LeftArrow");
        Assert.Equal("Tornado", TextOf("Name"));
        Do("click GalleryManager Buy", "click GalleryManager Yes", "click GalleryManager Contiune", "wait 0.05");
        Assert.Equal(1, PlayerPrefs.GetInt("GalleryIsOver"));
        Assert.Equal("Menu", Application.loadedLevelName);
        // Once the gallery is over, loading it lands straight in Menu.
        Do("load Gallery", "wait 0.05");
        Assert.Equal("Menu", Application.loadedLevelName);
        NoExceptions();
    }

    [Fact]
    public void CameraLooksAtTheCarAndSwitchesPointsEvery10Seconds()
    {
        Boot("Gallery");
        Transform cam = Player.Find("GalleryManager").transform, pos1 = Player.Find("POS1").transform, pos2 = Player.Find("POS2").transform;
        // At 9.9 s the camera is nearer POS2 and aims within 1° of LookAtMe; ten seconds later it
        // is nearer POS1.
        Do("wait 9.9");
        Assert.True(Vector3.Distance(cam.position, pos2.position) < Vector3.Distance(cam.position, pos1.position));
        Assert.True(Vector3.Angle(cam.forward, Player.Find("LookAtMe").transform.position - cam.position) < 1);
        Do("wait 10");
        Assert.True(Vector3.Distance(cam.position, pos1.position) < Vector3.Distance(cam.position, pos2.position));
        NoExceptions();
    }
}
