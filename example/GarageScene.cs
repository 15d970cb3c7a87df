using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The garage: the owned cars ride a vertical elevator (created below, removed above); Up drives
        // the car along x onto DynamicPlatform (on the Turn table) for the part views.
        static void Garage()
        {
            Languages();
            HaveObject();
            Obj("ElevatorPosCreate", null, 1, -10, 4);
            Obj("ElevatorPosStand", null, 1, 0, 4);
            Obj("ElevatorPosRemove", null, 1, 10, 4);
            GameObject elevator = Lift();
            elevator.transform.position = new Vector3(1, 0, 4);
            Obj("GarageManager").Add<GarageManager>().Elevator = Prefab("Elevator", Lift);
            Obj("DynamicPlatform", Obj("Turn", null, -5, 0, 4), -5, 0, 4);
            Obj("Door", null, 0, 0, 10).Add<Door>().speed = 2;
            Obj("EasyTouch").Add<EasyTouch>();

            GameObject canvas = Obj("Canvas");
            ButtonManagement buttons = Obj("ButtonManager", canvas).Add<ButtonManagement>();
            buttons.Texts = new[] { Text("CarName", canvas) };
            string[] stats = { "SliderPower", "SliderSpeed", "SliderDrift" };
            buttons.Sliders = new Slider[stats.Length];
            for (int i = 0; i < stats.Length; i++)
            {
                buttons.Sliders[i] = Slider(stats[i], canvas);
                Slider(stats[i] + "_Extra", canvas);
            }
            GameObject leave = Image("PanelMenuOpenClose", canvas).gameObject;
            Text("PanelMenuOpenCloseText", leave, "Leave the garage?");
            Button("Yes", leave);
            Button("No", leave);
            foreach (string b in new[] { "Left_Arrow", "Right_Arrow", "ModifyCar", "Back", "QuickStart", "SaveAndExit", "SelectCar" })
            {
                Button(b, canvas);
            }
            GameObject items = Image("PanelItem", canvas).gameObject;
            items.Add<CarEditor>();
            foreach (string b in new[] { "Wheel", "Exhoust", "Spoiler", "Engine", "Mirrors", "Color" })
            {
                Button(b, items);
            }
            Image("MoveJoystick", canvas);
            Animated(Text("PlayerMoney", canvas).gameObject);
            // Built before the camera: CameraManager's Start hides these panels after their scripts find their parts.
            GaragePanels(canvas);

            // Views: 0 the elevator, 1 the platform, then spoiler, wheel, mirror and exhaust close-ups.
            Vector3[] views = { new Vector3(5, 2, -6), new Vector3(-5, 3, -6), new Vector3(-9, 2, 4), new Vector3(-6, 1, 0), new Vector3(-4, 2, 1), new Vector3(-1, 1, 4) };
            Vector3[] looks = { new Vector3(5, 0.5f, 4), new Vector3(-5, 0.5f, 4), new Vector3(-6, 1, 4), new Vector3(-6, 0.3f, 3), new Vector3(-4, 1, 3), new Vector3(-3, 0.3f, 4) };
            GameObject camera = Obj("CameraManager", null, 5, 2, -6, "MainCamera");
            camera.Add<Camera>();
            CameraManager manager = camera.Add<CameraManager>();
            for (int i = 0; i < views.Length; i++)
            {
                manager.Cam.Add(Obj("CamView" + i, null, views[i].x, views[i].y, views[i].z));
                manager.targets.Add(Obj("CamTarget" + i, null, looks[i].x, looks[i].y, looks[i].z));
            }
            manager.Elevator = elevator;
            manager.Speed = 2;
            manager.guiSkin = ScriptableObject.CreateInstance<GUISkin>();
        }

        // The elevator platform: the scene's one and GarageManager's prefab for each new one.
        static GameObject Lift()
        {
            GameObject g = Obj("Elevator");
            g.Add<Elevator>().Speed = 3;
            return g;
        }
    }
}
