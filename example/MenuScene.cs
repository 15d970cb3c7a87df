/*
 * Builds two scenes. Name is only a camera. Menu is a canvas with the car selector, the garage and
 * gallery buttons, the flag, the music slider and the Sound object, plus a ComponentManager
 * holding two of the cars.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The name entry scene: the music object removes itself here.
        static void Name()
        {
            // The only object in this scene.
            Obj("Main Camera", tag: "MainCamera").Add<Camera>();
        }

        // The hub: money, name and the selected car, garage and gallery buttons, language, music.
        static void Menu()
        {
            Obj("Main Camera", tag: "MainCamera").Add<Camera>();
            Languages();
            GameObject canvas = Obj("Canvas");
            Obj("Settings", canvas).Add<Settings>();
            Obj("LoadingPanel", canvas).Add<Image>();
            SelectManager select = Obj("SelectManager", canvas).Add<SelectManager>();
            // Both arrays are sized by CarNames.Length, so each car index matches its sprite.
            select.Cars = new Sprite[CarNames.Length];
            select.CarsObj = new Car[CarNames.Length];
            for (int i = 0; i < CarNames.Length; i++)
            {
                select.CarsObj[i] = Car(i);
                // The icon comes from the cached car prefab, so it is the same sprite the other
                // scenes show.
                select.Cars[i] = select.CarsObj[i].icon;
            }
            Text("SelectPanel_TText_Money", canvas);
            Text("SelectPanel_TText_Name", canvas);
            Text("Car_Name_Text", canvas);
            Image("Car_Icon_Image", canvas);
            Button("GarageButton", canvas, "Garage");
            Button("GalleryButton", canvas, "Gallery");
            Obj("SettingManager", canvas).Add<SettingManager>();
            Image("Flag", canvas);
            // Tagged, as is Sound below, so other scripts can find them by tag.
            Slider("SliderMusic", canvas).tag = "SliderMusic";
            GameObject music = Obj("Sound", tag: "Sound");
            music.Add<AudioSource>().clip = new AudioClip { name = "Music" };
            music.Add<Sound>();
            ComponentManager cars = Obj("ComponentManager").Add<ComponentManager>();
            // The same cached prefabs as CarsObj[0] and CarsObj[1], not copies.
            cars.MiniCooper = Car(0);
            cars.Reno09 = Car(1);
        }
    }
}
