/*
 * Lays out the gallery scene. A camera carries GalleryManager, with two swing points and a look-at
 * point placed symmetrically around the origin, and the canvas holds car texts, stat sliders,
 * arrows and three confirmation panels.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The showroom: the camera swings between POS1 and POS2 looking at the car shown under
        // CreateTransform; the canvas holds the car's texts and sliders, the arrows and the panels.
        static void Gallery()
        {
            // Sits between POS1 and POS2 at x = 0, slightly further back at z = -8.
            GameObject camera = Obj("GalleryManager", null, 0, 2, -8, "MainCamera");
            camera.Add<Camera>();
            GalleryManager gallery = camera.Add<GalleryManager>();
            gallery.POS1 = Obj("POS1", null, -6, 2, -6);
            gallery.POS2 = Obj("POS2", null, 6, 2, -6);
            gallery.LookAtMe = Obj("LookAtMe", null, 0, 0.5f, 0);
            gallery.CreateTransform = Obj("CreateTransform");
            // Builds, or reuses from the cache, all five car prefabs that the gallery pages
            // through.
            HaveObject();
            Languages();
            GameObject canvas = Obj("Canvas");
            Text("Name", canvas);
            Text("Price", canvas);
            Animated(Text("YoursMoney", canvas).gameObject);
            foreach (string s in new[] { "SliderPower", "SliderSpeed", "SliderDrift" })
            {
                Slider(s, canvas);
            }
            Button("LeftArrow", canvas, "<");
            Button("RightArrow", canvas, ">");
            Button("BuyButton", canvas, "Buy");
            // Button names follow Panel's rule, for example YesNoPanel_YesTo and BuyingPanel_Exit.
            Panel("YesNoPanel", canvas, "YesTo", "NoTo");
            Panel("BuyingPanel", canvas, "Yes", "No", "Exit");
            GameObject receipt = Panel("ReceiptPanel", canvas, "Continue");
            // The receipt's three texts sit beside its Continue button inside ReceiptPanel.
            foreach (string s in new[] { "ab_yourmoney", "ab_carmoney", "ab_changed" })
            {
                Text(s, receipt);
            }
        }
    }
}
