using System.Linq;
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The vehicle demo: ControlScript's menu on a 200 m ground with spikes ahead, water behind
        // the spawn point and the fall off every edge.
        static void Demo()
        {
            Languages();
            Box("Ground", 0, -0.5f, 0, new Vector3(200, 1, 200));
            Box("Spikes", 0, 0.05f, 60, new Vector3(6, 0.1f, 4)).tag = "Spikes";
            BoxCollider water = Box("Water", 0, 1, -40, new Vector3(30, 4, 30));
            water.isTrigger = true;
            water.gameObject.Add<WaterScript>().flow = new Vector3(0, 0, -2);
            GameObject cam = Obj("Main Camera", tag: "MainCamera");
            cam.Add<Camera>();
            cam.Add<CameraScript>();
            GameObject hud = Vehicles.Hud();
            // HUDScript's Start needs a vehicle: ControlScript shows the HUD once one is picked.
            hud.SetActive(false);
            ControlScript control = Obj("ControlScript").Add<ControlScript>();
            control.title = Obj("Title");
            control.title.Add<TextMesh>().text = "Vehicle Demo";
            control.tireMarkObject = Vehicles.TireMark();
            control.hudBoostMaterials = Enumerable.Range(0, 5).Select(i => new Material { name = "Boost" + i }).ToArray();
            control.vehicles = Vehicles.Names.Select(Vehicles.Vehicle).ToArray();
            control.mainCam = cam.transform;
            control.hud = hud.transform;
        }
    }
}
