/*
 * Builds the vehicle kit's objects in code. Vehicle and TireMark each hand a build delegate to
 * Prefab, and Hud builds its object directly. Vehicle gives each of its four wheels a
 * WheelCollider, a CarWheelColScript with two capsule colliders, and a model with sounds, a tire
 * and sparks; Sound, Part and Capsule are the helpers it calls for every wheel. Hud reads
 * HUDScript's public fields by reflection and fills each field whose type or name it knows with a
 * new mesh, an inactive part, a meter or a text object.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Example.Build;

namespace Example
{
    // The vehicle kit's prefabs: the demo's vehicles (also raced on the maps), the HUD and the tire mark.
    public static class Vehicles
    {
        // ControlScript's vehicle buttons, in index order.
        public static readonly string[] Names = { "RWD Car", "FWD Car", "Bike", "MonoWheel", "4WD Truck", "Limousine", "Small Car", "Monster Truck", "3 Wheeler #1", "3 Wheeler #2", "Dragster", "Tank", "Double Bus" };
        /// <summary>
        /// Names whose wheels are all driven, whichever end they sit at; Vehicle matches them
        /// exactly, so any other spelling falls back to the front or rear rule.
        /// </summary>
        static readonly string[] AllWheelDrive = { "4WD Truck", "Monster Truck", "Tank" };

        static AudioSource Sound(GameObject g, string clip)
        {
            AudioSource s = g.Add<AudioSource>();
            // A null name leaves the source without a clip, as hitSnd gets; any other name gets a
            // new clip of that name with length 1.
            s.clip = clip == null ? null : new AudioClip { name = clip, length = 1 };
            return s;
        }

        // A child at its parent's place, raised by y.
        static GameObject Part(string name, GameObject parent, float y = 0)
        {
            GameObject g = Obj(name, parent);
            g.transform.localPosition = new Vector3(0, y, 0);
            return g;
        }

        /// <summary>
        /// A child of the wheel raised by y, with a capsule of the given radius and height lying
        /// along direction (0 is x, 1 is y, 2 is z for Unity's CapsuleCollider), and a WheelEnhance
        /// on the same child.
        /// </summary>
        static CapsuleCollider Capsule(string name, GameObject wheel, float radius, float height, int direction, float y)
        {
            CapsuleCollider c = Part(name, wheel, y).Add<CapsuleCollider>();
            c.radius = radius;
            c.height = height;
            c.direction = direction;
            c.gameObject.Add<WheelEnhance>();
            return c;
        }

        // A prefab tagged Player: body, controller and four wheels; FWD drives the front, 4WD, Monster
        // Truck and Tank all four, the rest the rear; the rear wheels take the handbrake.
        public static GameObject Vehicle(string name)
        {
            return Prefab(name, () =>
            {
                GameObject car = Obj(name, tag: "Player");
                car.Add<Rigidbody>().mass = 1000;
                BoxCollider body = car.Add<BoxCollider>();
                body.center = new Vector3(0, 0.6f, 0);
                body.size = new Vector3(1.8f, 0.8f, 4);
                VehicleParent v = car.Add<VehicleParent>();
                v.norm = Obj("Norm", car).transform;
                v.engine = Sound(car, "Engine");
                v.minPitch = 0.6f;
                v.maxPitch = 2.2f;
                v.boostBurnRate = 1;
                v.boostPower = 1;
                v.wheels = new WheelCollider[4];
                for (int i = 0; i < 4; i++)
                {
                    bool front = i < 2;
                    // Indices 0 and 1 are the front pair and get the z argument 1.3; indices 2 and
                    // 3 get -1.3. Even indices get the x argument -0.8 and odd ones 0.8.
                    GameObject w = Obj("Wheel" + i, car, i % 2 == 0 ? -0.8f : 0.8f, 0, front ? 1.3f : -1.3f);
                    WheelCollider col = v.wheels[i] = w.Add<WheelCollider>();
                    col.radius = 0.4f;
                    CarWheelColScript s = w.Add<CarWheelColScript>();
                    // For "FWD Car" only wheels 0 and 1 are driven (front and prefix both true).
                    // For "RWD Car" only wheels 2 and 3 are driven (front false, prefix false). A
                    // name in AllWheelDrive drives all four.
                    s.driven = AllWheelDrive.Contains(name) || front == name.StartsWith("FWD");
                    s.steer = front;
                    s.ebrake = !front;
                    // Both capsules take their radius from s.width. The wide one lies along z with
                    // height the wheel's diameter, 0.8. The vertical one stands along y with
                    // height the radius, 0.4, and is raised by half the radius, 0.2.
                    s.wideCol = Capsule("WideCol", w, s.width, col.radius * 2, 2, 0);
                    s.vertCol = Capsule("VertCol", w, s.width, col.radius, 1, col.radius * 0.5f);
                    GameObject model = Part("Model", w);
                    CarWheelScript m = model.Add<CarWheelScript>();
                    m.wheelCol = col;
                    m.car = car.transform;
                    m.doesSkid = true;
                    m.screech = Sound(model, "Screech");
                    m.popSound = Sound(model, "Pop");
                    // A source with no clip, since Sound gets a null name.
                    m.hitSnd = Sound(model, null);
                    m.tireSnd = new[] { new AudioClip { name = "Tire0" }, new AudioClip { name = "Tire1" } };
                    m.rimSnd = new AudioClip { name = "Rim" };
                    m.rimScrape = new AudioClip { name = "RimScrape", length = 1 };
                    m.tire = Part("Tire", model).transform;
                    m.tire.gameObject.Add<MeshRenderer>();
                    GameObject sparks = Part("Sparks", model);
                    sparks.Add<SparkScript>();
                    // The particle system sits on a child of Sparks, while SparkScript sits on
                    // Sparks itself.
                    m.spark = Part("Spark", sparks).Add<ParticleSystem>();
                }
                return car;
            });
        }

        // The HUD object: a TextMesh for every label and shadow, renderers for the meters, the combined
        // boost meter's parts (hidden until a boost type 1 or 3 vehicle shows them) and a colour per boost type.
        public static GameObject Hud()
        {
            GameObject g = Obj("HUD");
            HUDScript hud = g.Add<HUDScript>();
            string[] meters = { "meters", "boostMeter", "tempBoostMeter", "rpmMeter", "meterBack" };
            // Type.GetFields returns the public fields, both instance and static. The branches are
            // tried in order and the first match wins, so a field named in meters becomes a meter
            // before the Transform branch can make it a text. A field whose type and name match no
            // branch is left as it is.
            foreach (FieldInfo f in typeof(HUDScript).GetFields())
            {
                if (f.FieldType == typeof(Mesh))
                {
                    f.SetValue(hud, new Mesh { name = f.Name });
                }
                else if (f.FieldType == typeof(GameObject))
                {
                    GameObject part = Obj(f.Name, g);
                    part.SetActive(false);
                    f.SetValue(hud, part);
                }
                else if (meters.Contains(f.Name))
                {
                    GameObject meter = Obj(f.Name, g);
                    meter.Add<MeshFilter>();
                    meter.Add<MeshRenderer>().sharedMaterial = new Material { name = f.Name };
                    f.SetValue(hud, meter.transform);
                }
                else if ((f.FieldType == typeof(Transform) && f.Name != "target" && f.Name != "meterShade") || f.FieldType == typeof(TextMesh))
                {
                    TextMesh text = Obj(f.Name, g).Add<TextMesh>();
                    f.SetValue(hud, f.FieldType == typeof(TextMesh) ? text : (object)text.transform);
                }
            }
            hud.boostColors = new[] { new Color(0.2f, 0.5f, 1f), new Color(0.2f, 0.9f, 0.3f), new Color(1f, 0.6f, 0.1f), new Color(0.7f, 0.3f, 1f), new Color(1f, 0.2f, 0.2f) };
            return g;
        }

        // ControlScript.tireMarkObject: the mesh a skidding wheel lays, with the bare rim's material.
        public static Transform TireMark()
        {
            return Prefab("TireMark", () =>
            {
                GameObject g = Obj("TireMark");
                g.Add<MeshFilter>();
                g.Add<MeshRenderer>().sharedMaterial = new Material { name = "TireMark" };
                // The renderer's material and rimMaterial are two separate materials held on the
                // same object.
                g.Add<TireMarkScript>().rimMaterial = new Material { name = "RimMark" };
                return g;
            }).transform;
        }
    }
}
