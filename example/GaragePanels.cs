/*
 * Builds the garage's colour, part-buy and engine panels under the given canvas. The colour
 * panel's Prices list decides how many swatches are made. Each engine panel gets stats that scale
 * with its number, plus a Use button whose image and label start disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The garage's colour panel (ColorManager), part buy panel (CameraManager) and engine
        // panels (EngineManager, Engine), found by name; CameraManager hides them at start.
        static void GaragePanels(GameObject canvas)
        {
            GameObject carColor = Obj("CarColor", canvas);
            ColorManager colors = carColor.Add<ColorManager>();
            // Four prices, so the loop below makes ColorSwatch0 to ColorSwatch3, with swatch 0
            // free.
            colors.Prices.AddRange(new float[] { 0, 300, 400, 600 });
            GameObject swatches = Obj("Colors", carColor);
            for (int i = 0; i < colors.Prices.Count; i++)
            {
                GameObject swatch = Obj("ColorSwatch" + i, swatches);
                swatch.Add<Image>();
                swatch.Add<Button>();
                // Each swatch's check mark is its own child Image.
                Image("Check", swatch);
            }
            Text("ColorMoneyText", carColor);
            Button("ColorBuyBtn", carColor, "Buy");
            Button("UseColorBtn", carColor, "Use");

            GameObject panelBuy = Obj("PanelBuy", canvas);
            Text("PanelBuy_Name", panelBuy);
            Text("PanelBuy_Price", panelBuy);
            Button("PanelBuyBtn_Use", panelBuy, "Use");
            Button("PanelBuyBtn_Buy", panelBuy, "Buy");
            Button("PanelBuyBtn_Deactive", panelBuy, "Used");
            // Created empty.
            Obj("PanelItemContainer", canvas);

            GameObject engines = Obj("EngineContainer", canvas);
            engines.Add<EngineManager>();
            string[] names = { "Street", "Sport", "Race" };
            // Engines are numbered from 1, so panel i reads names[i - 1].
            for (int i = 1; i <= names.Length; i++)
            {
                GameObject panel = Obj("EnginePanel" + i, engines);
                Engine engine = panel.Add<Engine>();
                engine.Name = names[i - 1];
                // Bonuses and price scale with the number. Street gets +5/+4/+3 for 2500, and Race
                // gets +15/+12/+9 for 7500.
                engine.exPower = 5 * i;
                engine.exSpeed = 4 * i;
                engine.exDrift = 3 * i;
                engine.price = 2500 * i;
                // These child names repeat in every engine panel; only the buttons and the Using
                // object carry the number.
                Text("EnginePriceText", Obj("EnginePrice", panel));
                GameObject properties = Obj("EngineProperties", panel);
                Text("PowerText", properties);
                Text("SpeedText", properties);
                Text("DriftText", properties);
                Button("EngineBuy" + i, panel, "Buy");
                // Use starts hidden: EngineManager only shows it for an engine bought for this car.
                GameObject use = Button("EnginePropertiesUse" + i, panel, "Use");
                // The button stays active, but its image and label are switched off so it does not
                // show.
                use.GetComponent<Image>().enabled = false;
                // Child 0 is the label that Button creates first.
                use.transform.GetChild(0).GetComponent<Text>().enabled = false;
                Obj("EnginePropertiesUsing" + i, panel);
            }
        }
    }
}
