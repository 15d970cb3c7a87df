/*
 * Exercises the menu hub through the test player: the profile text and car shown, scene loads from
 * the SelectManager buttons, and the return flag set when coming back to Menu. It also checks
 * language switching and saving, the single music object kept across scenes, and the car list that
 * ComponentManager builds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reads a UI Image's sprite name by object name; it is used for the car icon and the language
    /// flag.
    /// </summary>
    static string Sprite(string name) { return Player.Find(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void HubShowsProfileAndLoadsGarageAndGallery()
    {
        Boot();
        // A fresh profile shows 1,000$, the name "Player" and car 0.
        Assert.Equal("1,000$", TextOf("SelectPanel_TText_Money"));
        Assert.Equal("Player", TextOf("SelectPanel_TText_Name"));
        Assert.Equal("Mini Cooper", TextOf("Car_Name_Text"));
        Assert.Equal("Car0Icon", Sprite("Car_Icon_Image"));
        // The loading panel exists only after LoadGarage is clicked, before the following wait
        // switches the scene.
        Assert.Null(GameObject.Find("LoadingPanel"));
        Do("click SelectManager LoadGarage");
        Assert.NotNull(GameObject.Find("LoadingPanel"));
        Do("wait 0.05");
        Assert.Equal("Garage", Application.loadedLevelName);
        UserInterface.SelectedCar = 2;
        Do("load Menu", "wait 0.05");
        Assert.Equal("Falcon", TextOf("Car_Name_Text"));
        Assert.Equal("Car2Icon", Sprite("Car_Icon_Image"));
        Do("click SelectManager LoadGalery", "wait 0.05");
        Assert.Equal("Gallery", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyGarageGalleryAndMapsRaiseTheReturnFlagOnce()
    {
        Boot();
        foreach (string scene in new[] { "Garage", "Map1", "Map2", "Name" })
        {
            Do("load " + scene);
            Settings.LoadLevel("Menu");
            // The flag must be true for every scene except Name, and must read false straight
            // after, so reading it clears it.
            Assert.Equal(scene != "Name", UserInterface.GaleryGameOrGarage);
            Assert.False(UserInterface.GaleryGameOrGarage);
        }
    }

    [Fact]
    public void LanguageWrapsBothWaysIsSavedAndFollowedByTheGallery()
    {
        Boot();
        // Stepping back from en and stepping forward from en both land on tr, so the language list
        // wraps both ways.
        Assert.Equal("en", Sprite("Flag"));
        Do("click SettingManager PreviousLanguage");
        Assert.Equal("tr", Sprite("Flag"));
        Do("click SettingManager NextLanguage");
        Assert.Equal("en", Sprite("Flag"));
        Do("click SettingManager NextLanguage");
        Assert.Equal("tr", PlayerPrefs.GetString("CurrentLanguage"));
        // Unknown keys give an empty string with or without the second argument.
        Assert.Equal("", LanguageManager.Instance["nosuchword"]);
        Assert.Equal("", LanguageManager.Instance["nosuchword", true]);
        Assert.Equal("Para:", LanguageManager.Instance["money", true]);
        // The gallery texts follow the language that was saved.
        Do("click SelectManager LoadGalery", "wait 0.05");
        Assert.Equal("Fiyat 1,500$", TextOf("Price"));
        Assert.Equal("Paranız 1,000$", TextOf("YoursMoney"));
        NoExceptions();
    }

    [Fact]
    public void SavedLanguageWinsOverTurkishSystemLanguage()
    {
        try
        {
            // Without a saved choice the Turkish system language picks tr; in the second pass a
            // saved "en" overrides it.
            Boot("Name");
            Application.systemLanguage = SystemLanguage.Turkish;
            Do("load Menu", "wait 0.05");
            Assert.Equal("tr", Sprite("Flag"));
            Boot("Name");
            Application.systemLanguage = SystemLanguage.Turkish;
            PlayerPrefs.SetString("CurrentLanguage", "en");
            Do("load Menu", "wait 0.05");
            Assert.Equal("en", Sprite("Flag"));
        }
        finally
        {
            // Restored so that later tests do not start with a Turkish system language.
            Application.systemLanguage = SystemLanguage.English;
        }
        NoExceptions();
    }

    [Fact]
    public void OneMusicObjectKeepsTheSavedVolumeUntilName()
    {
        Boot();
        GameObject music = Player.Find("Sound");
        Do("slider SliderMusic 0.4", "wait 0.05", "click SelectManager LoadGalery", "wait 0.05", "load Menu", "wait 0.05");
        // The object found before leaving Menu must be the only Sound-tagged object after coming
        // back.
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Sound").Single());
        Assert.Equal(0.4f, Player.Find("SliderMusic").GetComponent<Slider>().value);
        Assert.Equal(0.4f, music.GetComponent<AudioSource>().volume);
        // F5 gives 5,000,000$ and the name "Admin MOD".
        Do("key F5");
        Assert.Equal("5,000,000$", UserInterface.GetMoney());
        Assert.Equal("Admin MOD", UserInterface.Username);
        foreach (string map in new[] { "Map1", "Map2" })
        {
            Do("load " + map, "wait 0.05");
            // On the maps the source plays at 0.025 while the saved setting stays at 0.4.
            Assert.Equal(0.025f, music.GetComponent<AudioSource>().volume);
            Assert.Equal(0.4f, UserInterface.SoundVolume);
        }
        Do("load Name", "wait 0.05");
        Assert.Null(GameObject.FindWithTag("Sound"));
    }

    [Fact]
    public void CarListAppendsBothCarsEachCallAndLogsThem()
    {
        Boot();
        ComponentManager cars = Player.Find("ComponentManager").GetComponent<ComponentManager>();
        cars.BeginCall();
        // The second call returns four entries, so each call appends both cars to the same list.
        Assert.Equal(new[] { "Car0", "Car1", "Car0", "Car1" }, cars.BeginCall().Select(c => c.name));
        Do("click ComponentManager ToString");
        Assert.Equal(new[] { "Car0 (Car)", "Car1 (Car)", "Car0 (Car)", "Car1 (Car)" }, Runtime.Log);
        NoExceptions();
    }
}
