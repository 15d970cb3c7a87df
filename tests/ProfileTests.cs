/*
 * Checks a new profile: a starting balance of 1000, Buy refusing any amount above the balance, one
 * name being rejected and another accepted, and the saved car ownership list.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : Play
{
    [Fact]
    public void NewProfileBuysNamesAndOwnsCars()
    {
        Boot();
        Assert.Equal(1000m, UserInterface.Money);
        Assert.Equal("1,000$", UserInterface.GetMoney());
        Assert.False(UserInterface.Buy(1500));
        Assert.Equal(1000m, UserInterface.Money);
        Assert.True(UserInterface.Buy(400));
        Assert.Equal(600m, UserInterface.Money);
        Assert.False(UserInterface.SetName("abc"));
        Assert.True(UserInterface.SetName("Ayse"));
        Assert.Equal("Ayse", UserInterface.Username);
        Assert.Equal("1,0,0,0,0", string.Join(",", UserInterface.HavingObject));
        UserInterface.AddNewCar(2);
        Assert.Equal("1,0,1,0,0", PlayerPrefs.GetString("HasObject"));
        // Adding car 6 to the five-entry list pads it with zeros to seven entries.
        UserInterface.AddNewCar(6);
        Assert.Equal("1,0,1,0,0,0,1", PlayerPrefs.GetString("HasObject"));
        // A negative level reads back as 0.
        UserInterface.Level = -3;
        Assert.Equal(0, UserInterface.Level);
        NoExceptions();
    }
}
