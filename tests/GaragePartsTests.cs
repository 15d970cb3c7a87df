/*
 * Checks buying and fitting car parts, colours and engines in the garage's modify view. Lifted
 * boots the game, grants car 1, selects a car, sets the money and raises the car on the lift. Each
 * test then clicks CameraManager, CarColor and EngineContainer actions through Do and reads
 * prices, fitted renderers, textures, button images, PlayerPrefs ownership and money. Previewed
 * items are drawn on the car before they are bought, and leaving a view keeps only what was bought
 * and used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

public class GaragePartsTests : Play
{
    // Cars 0 and 1 (Reno 09) owned, one selected, the money set, then the Garage button and the lift.
    static void Lifted(int car, int money)
    {
        Boot();
        UserInterface.AddNewCar(1);
        UserInterface.SelectedCar = car;
        UserInterface.Money = money;
        Do("click SelectManager LoadGarage", "wait 2", "click ButtonManager GarageUP", "wait 2.5");
    }

    /// <summary>
    /// A button counts as on when its Image is enabled, not when its object is active.
    /// </summary>
    static bool On(string name) { return Player.Find(name).GetComponent<Image>().enabled; }

    /// <summary>
    /// The player money text's animator bool, set during the too-little-money flash.
    /// </summary>
    static bool Flashing() { return Player.Find("PlayerMoney").GetComponent<Animator>().GetBool("para"); }

    // The variants of one part group of the lifted car that are drawn.
    static string[] Fitted(string group)
    {
        // Enabled renderers below the group, leaving out the group's own; the four wheels give
        // four entries with the same name.
        return Player.Find(group).GetComponentsInChildren<MeshRenderer>().Where(r => r.enabled && r.gameObject.name != group).Select(r => r.gameObject.name).ToArray();
    }

    /// <summary>
    /// Name of the main texture, or null when the material has none, as with the exhaust below.
    /// </summary>
    static string Texture(string name) { Texture t = Player.Find(name).GetComponent<Renderer>().material.mainTexture; return t == null ? null : t.name; }

    [Fact]
    public void SpoilerAndWheelAreBoughtFittedAndShownAfterSaveAndExit()
    {
        Lifted(0, 1000);
        Do("click CameraManager ViewSpoiler", "wait 0.1");
        // Car 0 has one icon per spoiler, three in all, and the view starts on Spoiler 1, which is
        // already fitted, so Buy shows as deactivated.
        Assert.Equal(new[] { "Car0_Spoiler1Icon", "Car0_Spoiler2Icon", "Car0_Spoiler3Icon" }, GUI.Drawn);
        Assert.Equal("Spoiler 1", TextOf("PanelBuy_Name"));
        Assert.True(Shown("PanelBuyBtn_Deactive"));
        Do("gui Car0_Spoiler2Icon");
        // Picking an icon fits that spoiler for preview and shows its price.
        Assert.Equal("500.00", TextOf("PanelBuy_Price"));
        Assert.Equal(new[] { "Car0_Spoiler2" }, Fitted("Car0_Spoilers"));
        Assert.True(Shown("PanelBuyBtn_Buy"));
        Do("click CameraManager Buy", "wait 0.1");
        // Buying for 500.00 from 1,000 leaves 500 and stores the string true under the part's
        // name.
        Assert.Equal(500m, UserInterface.Money);
        Assert.Equal("true", PlayerPrefs.GetString("Car0_Spoiler2"));
        Assert.True(Shown("PanelBuyBtn_Use") && !Shown("PanelBuyBtn_Buy"));
        Do("click CameraManager Use", "wait 0.1");
        Assert.True(Shown("PanelBuyBtn_Deactive") && !Shown("PanelBuyBtn_Use"));

        Do("click CameraManager ViewWheel", "wait 0.1", "gui Car0_Wheel2Icon");
        Assert.Equal("Wheel 2", TextOf("PanelBuy_Name"));
        Assert.Equal(Enumerable.Repeat("Car0_Wheel2", 4), Fitted("Car0_Wheels"));
        // The wheel costs 400, taking the money from 500 to 100; Spoiler 3 is then only previewed.
        Do("click CameraManager Buy", "click CameraManager Use", "click CameraManager ViewSpoiler", "wait 0.1", "gui Car0_Spoiler3Icon");
        Do("click CameraManager ViewSaveAndExit", "wait 0.1");
        // Save and exit goes back to the item panel at camera index 1 and drops the Spoiler 3
        // preview.
        Assert.Equal(1, CameraManager.Index);
        Assert.True(Shown("PanelItem") && !Shown("PanelBuy"));
        Assert.Equal(new[] { "Car0_Spoiler2" }, Fitted("Car0_Spoilers"));
        Assert.Equal(Enumerable.Repeat("Car0_Wheel2", 4), Fitted("Car0_Wheels"));
        Assert.Equal(100m, UserInterface.Money);
        NoExceptions();
    }

    [Fact]
    public void NextAndPreviousBrowseAndBuysWithTooLittleMoneyFlashAndRecordNothing()
    {
        Lifted(1, 400);
        // Car 1 is Reno 09; two Next clicks from Mirror 1 reach Mirror 3.
        Do("click CameraManager ViewMirror", "wait 0.1", "click CameraManager PanelIndexNext", "click CameraManager PanelIndexNext", "wait 0.1");
        Assert.Equal("Mirror 3", TextOf("PanelBuy_Name"));
        Assert.Equal("1,000.00", TextOf("PanelBuy_Price"));
        // Next from the last and previous from the first wrap round.
        Do("click CameraManager PanelIndexNext", "click CameraManager PanelIndexPreious", "click CameraManager PanelIndexPreious", "wait 0.1");
        Assert.Equal("Mirror 2", TextOf("PanelBuy_Name"));
        Assert.Equal(new[] { "Car1_Mirror2" }, Fitted("Car1_Mirrors"));
        // Buying with too little money flashes for less than 0.3 s and writes no key.
        Do("click CameraManager Buy");
        Assert.True(Flashing());
        Do("wait 0.3");
        Assert.False(Flashing());
        Assert.False(PlayerPrefs.HasKey("Car1_Mirror2"));

        // The colour 3 purchase also fails for lack of money and leaves the colour unowned.
        Do("click CameraManager ViewSaveAndExit", "click CameraManager ViewColor", "click CarColor ChangeColor 3", "click CarColor BuyColor");
        Assert.True(Flashing());
        Assert.False(UserInterface.GetBuy("Reno 09", 3));
        Do("wait 0.3", "click CameraManager ViewColor", "click CameraManager ViewEngine", "click EngineContainer BuyEngine 1", "wait 0.1");
        Assert.True(Flashing());
        // Engine 1 stays unbought and the money stays at 400.
        Assert.True(On("EngineBuy1") && !On("EnginePropertiesUse1"));
        Assert.Equal(400m, UserInterface.Money);
        NoExceptions();
    }

    [Fact]
    public void ColoursPreviewRetextureTheBodyAndBoughtOnesSwitchWithUse()
    {
        Lifted(1, 1000);
        Do("click CameraManager ViewColor", "wait 0.1");
        // The colour view hides the item panel and QuickStart.
        Assert.True(Shown("CarColor") && !Shown("PanelItem") && !Shown("QuickStart"));
        Do("click CarColor ChangeColor 1", "wait 0.1");
        Assert.Equal("Price : 300.00", TextOf("ColorMoneyText"));
        // Previewing colour 1 retextures the body and the spoiler but leaves the exhaust
        // untextured.
        Assert.Equal("Car1Color1", Texture("Car1"));
        Assert.Equal("Car1Color1", Texture("Car1_Spoiler1"));
        Assert.Null(Texture("Car1_Exhaust1"));
        Assert.True(On("ColorBuyBtn") && !On("UseColorBtn"));
        Do("click CarColor BuyColor", "click CarColor ChangeColor 2", "click CarColor BuyColor", "wait 0.1");
        // Colour 1 costs 300, so colour 2 took the other 400 of the 700 spent; the last colour
        // bought is the one applied.
        Assert.Equal(300m, UserInterface.Money);
        Assert.True(UserInterface.GetBuy("Reno 09", 1) && UserInterface.GetBuy("Reno 09", 2));
        Assert.Equal(2, UserInterface.GetColor("Reno 09"));

        // An owned colour that is not applied offers Use, which applies it and moves the check mark.
        Do("click CarColor ChangeColor 1", "wait 0.1");
        Assert.Equal("Owned", TextOf("ColorMoneyText"));
        Assert.True(On("UseColorBtn") && !On("ColorBuyBtn"));
        Do("click CarColor ChangeBlocked", "wait 0.1");
        Assert.Equal(1, UserInterface.GetColor("Reno 09"));
        // Only the second swatch, colour 1, shows its check mark.
        Assert.Equal(new[] { false, true, false, false }, Player.Find("Colors").transform.Cast<Transform>().Select(s => s.GetChild(0).GetComponent<Image>().enabled));
        // Once a colour is applied, neither Use nor Buy is offered.
        Assert.False(On("UseColorBtn") || On("ColorBuyBtn"));
        // Leaving the view while colour 3 is only previewed puts colour 1's texture back.
        Do("click CarColor ChangeColor 3", "click CameraManager ViewColor", "wait 0.1");
        Assert.True(Shown("PanelItem") && !Shown("CarColor"));
        Assert.Equal("Car1Color1", Texture("Car1"));
        NoExceptions();
    }

    [Fact]
    public void EnginesShowTheirBonusesAndAreBoughtAndUsedInTurn()
    {
        // Car 0 is Mini Cooper, whose engine choice is stored under Mini CooperUsingEngine.
        Lifted(0, 10000);
        Do("click CameraManager ViewEngine", "wait 0.1");
        Assert.True(Shown("EngineContainer") && !Shown("PanelItem"));
        Assert.Equal("2,500.00", Player.Find("EnginePanel1").transform.Find("EnginePrice").GetChild(0).GetComponent<Text>().text);
        Assert.Equal(new[] { "+10 Power", "+8 Speed", "+6 Drift" }, Player.Find("EnginePanel2").transform.Find("EngineProperties").Cast<Transform>().Select(t => t.GetComponent<Text>().text));
        // Engine 1 costs 2,500, so engine 2 took 5,000 of the 7,500 spent from 10,000.
        Do("click EngineContainer BuyEngine 1", "click EngineContainer BuyEngine 2");
        Assert.Equal(2500m, UserInterface.Money);
        Assert.True(!On("EngineBuy1") && !On("EngineBuy2") && On("EngineBuy3"));
        // A bought engine offers Use until it is used; using one hides its own Use and shows the
        // other's.
        Assert.True(On("EnginePropertiesUse1") && On("EnginePropertiesUse2") && !On("EnginePropertiesUse3"));
        Do("click EngineContainer UseEngine 1");
        Assert.True(!On("EnginePropertiesUse1") && On("EnginePropertiesUse2"));
        // Engine 1 puts the power extra slider at 0.45; engine 2 gives ExtraPower 50, a speed
        // extra of 0.58 and a drift extra of 0.36.
        Assert.Equal(0.45f, Player.Find("SliderPower_Extra").GetComponent<Slider>().value, 3);
        Do("click EngineContainer UseEngine 2");
        Assert.True(On("EnginePropertiesUse1") && !On("EnginePropertiesUse2"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mini CooperUsingEngine"));
        Assert.Equal(50f, CameraManager.SelectedCarReference.ExtraPower);
        Assert.Equal(0.58f, Player.Find("SliderSpeed_Extra").GetComponent<Slider>().value, 3);
        Assert.Equal(0.36f, Player.Find("SliderDrift_Extra").GetComponent<Slider>().value, 3);
        NoExceptions();
    }

    [Fact]
    public void MirrorColourAndEngineButtonsFollowTheCarOnShow()
    {
        Lifted(1, 10000);
        Assert.True(On("Mirrors") && On("Color"));
        // Engine 1 is bought and used on Reno 09, then the view goes back and right to Mini
        // Cooper.
        Do("click CameraManager ViewEngine", "click EngineContainer BuyEngine 1", "click EngineContainer UseEngine 1");
        Do("click CameraManager ViewEngine", "click ButtonManager GarageBack", "wait 2.5", "click ButtonManager GarageRightButton", "wait 2.1");
        Assert.Equal("Mini Cooper", TextOf("CarName"));
        Do("click ButtonManager GarageUP", "wait 2.5");
        // On Mini Cooper the mirror and colour images are off and the Mirrors button is disabled.
        Assert.False(On("Mirrors") || On("Color"));
        Assert.False(Player.Find("Mirrors").GetComponent<Button>().enabled);
        Do("click CameraManager ViewEngine", "wait 0.1");
        // Engines are owned per car: engine 1 is unbought for Mini Cooper, and only the earlier
        // 2,500 was spent.
        Assert.True(On("EngineBuy1") && !On("EnginePropertiesUse1"));
        Assert.Equal(7500m, UserInterface.Money);
        NoExceptions();
    }
}
