using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The race: the selected car spawns facing +z on a straight track with rings along it (Map2
        // has them elsewhere); the canvas holds the timer, the ring count, the pause menu with its
        // panels and the results; the GUI camera holds the on-screen controls.
        static void Map(int number)
        {
            Languages();
            Vehicles.Hud();
            // Publishes the statics that the HUD and the wheel scripts read; the map has no demo menu.
            ControlScript control = Obj("ControlScript").Add<ControlScript>();
            control.noMenu = control.noHud = true;
            control.tireMarkObject = Vehicles.TireMark();
            // Long enough for a car at top speed through the whole run.
            Box("Ground", 0, -0.5f, 1900, new Vector3(80, 1, 4000));
            Vector3[] rings = number == 1
                ? new[] { new Vector3(0, 1, 60), new Vector3(0, 1, 130), new Vector3(0, 1, 200) }
                : new[] { new Vector3(4, 1, 80), new Vector3(-4, 1, 160), new Vector3(4, 1, 240), new Vector3(0, 1, 320) };
            for (int i = 0; i < rings.Length; i++)
            {
                GameObject ring = Obj("Cylinder(" + (i + 1), null, rings[i].x, rings[i].y, rings[i].z);
                ring.Add<MeshRenderer>();
                ring.Add<AudioSource>().clip = new AudioClip { name = "Ring" };
                ring.Add<Waypoint>();
            }

            GameObject gui = Obj("GUICamera");
            gui.Add<Camera>();
            GameObject mobile = Obj("MobileController");
            foreach (string b in new[] { "Gas", "Brake", "EBrake", "Nitro" })
            {
                Button(b, gui).Add<EasyButton>().receiver = mobile;
            }
            Image("SteeringWheel", gui).gameObject.Add<Wheeller>();
            // The PC build steers with the keyboard; the phone build with tilt and the buttons.
            mobile.Add<MobileController>().pc = !Phone;
            Obj("TouchSystem").Add<TouchSystem>();

            GameObject canvas = Obj("Canvas");
            GameObject countdown = Image("CountDownPanel", canvas).gameObject;
            Spawn spawn = Obj("Spawn", null, 0, 0.6f, 0).Add<Spawn>();
            spawn.StartTime = 6;
            spawn.NumberDownText = Text("NumberDownText", countdown);
            spawn.Cars = new GameObject[CarNames.Length];
            for (int i = 0; i < CarNames.Length; i++)
            {
                spawn.Cars[i] = MapCar(i);
            }

            GameMenuController game = Obj("GameMenuController", canvas).Add<GameMenuController>();
            game.GUICamera = gui;
            game.GameTime = 60;
            GameObject home = Obj("Home", canvas);
            home.Add<Image>();
            home.Add<Button>();
            ImageSecond icon = Image("ImageOpen", home).gameObject.Add<ImageSecond>();
            icon.first = SpriteArt("Pause");
            icon.second = SpriteArt("Play");
            Button("BTCamera", canvas, "Camera");
            Text("GText", Image("GPointScore", canvas).gameObject, "0");
            game.TimeElapsed = Text("TimeElapsed", Image("Time", canvas).gameObject, "60");
            Animated(Text("PlayerMoney", canvas).gameObject);
            game.Menu = Panel("Menu", canvas, "Resume", "911", "Restart", "GoMenu", "GoGarage");
            game.AreYouSure911 = Panel("AreYouSure911", canvas, "Yes", "No");
            game.RestartPanel = Panel("RestartPanel", canvas, "Yes", "No");
            game.GoMenuPanel = Panel("GoMenuPanel", canvas, "Yes", "No");
            game.GoGaragePanel = Panel("GoGaragePanel", canvas, "Yes", "No");
            game.TimeBlock = Image("TimeBlock", canvas).gameObject;
            Animated(game.TimeBlock);
            GameObject results = Panel("TimeBlockPanel", canvas, "Restart", "Menu", "Garage");
            foreach (string t in new[] { "CountGP", "GPcalc", "GpMoney", "Acrobatics", "TotalMoneyText" })
            {
                Text(t, results);
            }
        }

        // The car raced for garage car index id: a kit vehicle, tagged Player, finding the rings.
        static GameObject MapCar(int id)
        {
            return Prefab("MapCar" + id, () =>
            {
                GameObject car = Vehicles.Vehicle("Racer" + id);
                car.Add<WaypointFinder>();
                // The camera rides behind the car; the arrow above its bonnet points to the next ring.
                Obj("Main Camera", car, 0, 3, -7, "MainCamera").Add<Camera>().transform.rotation = Quaternion.Euler(15, 0, 0);
                Obj("Arrow", car, 0, 2, 3).Add<LookAt>();
                return car;
            });
        }
    }
}
