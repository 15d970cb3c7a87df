/*
 * Fills the car selection screen. On Start it looks up UI elements by scene object name, then
 * shows the player's money, username, and the selected car's name and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectManager : MonoBehaviour
{
    Text SelectPanel_TText_Money, SelectPanel_TText_Name, Car_Name_Text;
    Image Car_Icon_Image;
    public Sprite[] Cars;
    public Car[] CarsObj;

    public void LoadGarage()
    {
        Settings.LoadLevel("Garage");
    }

    public void LoadGalery()
    {
        Settings.LoadLevel("Gallery");
    }

    void Start()
    {
        SelectPanel_TText_Money = GameObject.Find("SelectPanel_TText_Money").GetComponent<Text>();
        SelectPanel_TText_Name = GameObject.Find("SelectPanel_TText_Name").GetComponent<Text>();
        SelectPanel_TText_Money.text = UserInterface.GetMoney();
        SelectPanel_TText_Name.text = UserInterface.Username;
        Car_Name_Text = GameObject.Find("Car_Name_Text").GetComponent<Text>();
        Car_Icon_Image = GameObject.Find("Car_Icon_Image").GetComponent<Image>();
        // Cars and CarsObj are parallel arrays indexed by the saved SelectedCar, so both need an
        // entry at that index.
        Car_Name_Text.text = CarsObj[UserInterface.SelectedCar].Name;
        Car_Icon_Image.sprite = Cars[UserInterface.SelectedCar];
    }
}
