/*
 * Stands in for Unity's scene and prefab files by building GameObjects in code, with blank 1×1
 * textures and sprites as art. Obj is the base that every other helper calls, and the UI helpers
 * add uGUI components on top of it. Prefab keeps each built object in a static cache keyed by
 * name, and Pack keeps the parsed language data; Reset empties both. Car, HaveObject and Languages
 * go through these caches, so scenes that ask for the same car share one prefab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Builds what Unity would load from the scene and prefab files; all art is a blank placeholder.
    public static class Build
    {
        /// <summary>
        /// Key to built prefab. Reset clears it, so a new run rebuilds every prefab.
        /// </summary>
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static LanguagePack pack;

        /// <summary>
        /// Indexed by car ID, in step with CarPrices. Car(id) reads both arrays, so an ID must be 0
        /// to 4.
        /// </summary>
        public static readonly string[] CarNames = { "Mini Cooper", "Reno 09", "Falcon", "Tornado", "Storm" };
        public static readonly int[] CarPrices = { 0, 1500, 3000, 6000, 12000 };

        internal static void Reset()
        {
            prefabs.Clear();
            pack = null;
        }

        /// <summary>
        /// The position is set after parenting and is a world position, not an offset from the
        /// parent.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            var g = new GameObject(name);
            if (parent != null)
            {
                g.transform.parent = parent.transform;
            }
            g.transform.position = new Vector3(x, y, z);
            // A null tag leaves Unity's default; an empty string is still assigned.
            if (tag != null)
            {
                g.tag = tag;
            }
            return g;
        }

        /// <summary>
        /// An extension method, so builders can chain calls such as Obj(...).Add&lt;Text&gt;().
        /// </summary>
        public static T Add<T>(this GameObject g) where T : Component
        {
            return g.AddComponent<T>();
        }

        public static Texture2D Art(string name)
        {
            return new Texture2D(1, 1) { name = name };
        }

        public static Sprite SpriteArt(string name)
        {
            // The rect covers the whole 1×1 texture, and the pivot is its centre.
            return Sprite.Create(Art(name), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            Text t = Obj(name, parent).Add<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, GameObject parent)
        {
            return Obj(name, parent).Add<Image>();
        }

        // A uGUI button: an Image and a Button with its label as the first child.
        public static GameObject Button(string name, GameObject parent, string label = null)
        {
            GameObject b = Obj(name, parent);
            b.Add<Image>();
            b.Add<Button>();
            // Made last, so the label is the button's first child; GaragePanels reaches it with
            // GetChild(0). With no label, the button shows its own name.
            Text(name + "Text", b, label ?? name);
            return b;
        }

        public static Slider Slider(string name, GameObject parent, float value = 0)
        {
            Slider s = Obj(name, parent).Add<Slider>();
            s.value = value;
            return s;
        }

        // A uGUI panel (an Image) with its buttons, each named after the panel and its method.
        public static GameObject Panel(string name, GameObject parent, params string[] buttons)
        {
            GameObject panel = Image(name, parent).gameObject;
            foreach (string b in buttons)
            {
                // For example, Panel("Menu", canvas, "Resume") yields a button named "Menu_Resume"
                // labelled "Resume".
                Button(name + "_" + b, panel, b);
            }
            return panel;
        }

        public static BoxCollider Box(string name, float x, float y, float z, Vector3 size)
        {
            BoxCollider box = Obj(name, null, x, y, z).Add<BoxCollider>();
            box.size = size;
            return box;
        }

        public static Animator Animated(GameObject g)
        {
            return g.Add<Animator>();
        }

        // A prefab is built once a run and kept, as an asset outside every scene.
        public static GameObject Prefab(string key, Func<GameObject> make)
        {
            // make runs only on a cache miss. A later call with the same key returns the first
            // object, even if a different make is passed.
            if (!prefabs.TryGetValue(key, out GameObject g))
            {
                prefabs[key] = g = Runtime.MakePrefab(make());
            }
            return g;
        }

        // The language asset, read from the data file in src/.
        public static LanguagePack Pack
        {
            get
            {
                // Read and parsed once, then cached until Reset. If the file is missing,
                // File.ReadAllText throws.
                return pack ?? (pack = LanguageManager.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Languages.txt"))));
            }
        }

        public static LanguageManager Languages()
        {
            // Each call adds a new LanguageManager object, but all of them share the one cached
            // pack.
            LanguageManager manager = Obj("LanguageManager").Add<LanguageManager>();
            manager.CurrentPack = Pack;
            return manager;
        }

        // The profile's cars as one list per ID (HaveObject), every scene that shows cars has one.
        public static HavedObjectMono HaveObject()
        {
            HavedObjectMono haved = Obj("HaveObject").Add<HavedObjectMono>();
            for (int i = 0; i < CarNames.Length; i++)
            {
                // Each ID equals the index into CarNames, and Car(i) reuses the cached prefab for
                // that ID.
                haved.AwaibleHaved.Add(new HavedObject { ID = i, CarObj = Car(i) });
            }
            return haved;
        }

        // Garage car prefab "Car{id}": body, then _Exhausts, _Mirrors, _Spoilers and _Wheels, each
        // with numbered variants carrying Modification; the wheels hold the variants on every wheel.
        public static Car Car(int id)
        {
            return Prefab("Car" + id, () =>
            {
                string n = "Car" + id;
                GameObject g = Obj(n);
                g.Add<MeshRenderer>();
                Car car = g.Add<Car>();
                car.ID = id;
                car.Name = CarNames[id];
                car.Money = CarPrices[id];
                // Stats rise with ID. ID 0 gives Power 40, Speed 50 and Drift 30; ID 4 gives 80,
                // 90 and 78.
                car.Power = 40 + id * 10;
                car.Speed = 50 + id * 10;
                car.Drift = 30 + id * 12;
                car.icon = SpriteArt(n + "Icon");
                car.I = g;
                for (int c = 0; c < 4; c++)
                {
                    car.ColorTextures.Add(Art(n + "Color" + c));
                }
                foreach (string part in new[] { "Exhaust", "Mirror", "Spoiler" })
                {
                    GameObject group = Obj(n + "_" + part + "s", g);
                    for (int v = 1; v <= 3; v++)
                    {
                        // Variants 1 to 3 cost 0, 500 and 1000.
                        Variant(n + "_" + part + v, group, part + " " + v, (v - 1) * 500);
                    }
                }
                GameObject wheels = Obj(n + "_Wheels", g);
                // Each of the four wheels gets its own three variants. The names Car{id}_Wheel1 to
                // 3 repeat under every wheel.
                foreach (string side in new[] { "FL", "FR", "RL", "RR" })
                {
                    GameObject wheel = Obj(n + "_Wheel" + side, wheels);
                    for (int v = 1; v <= 3; v++)
                    {
                        // Wheel variants cost 0, 400 and 800.
                        Variant(n + "_Wheel" + v, wheel, "Wheel " + v, (v - 1) * 400);
                    }
                }
                return g;
            }).GetComponent<Car>();
        }

        /// <summary>
        /// One purchasable variant: a renderer plus a Modification carrying its shop label, price
        /// and icon.
        /// </summary>
        static void Variant(string name, GameObject parent, string label, int price)
        {
            GameObject v = Obj(name, parent);
            v.Add<MeshRenderer>();
            Modification m = v.Add<Modification>();
            m.Name = label;
            m.Price = price;
            m.icon = Art(name + "Icon");
        }
    }
}
