/*
 * Drives the Demo scene through its menu and into play. Each test boots the scene, sends scripted
 * clicks, inputs and waits through Do, then checks the spawned vehicle, the HUD text meshes, tire
 * marks, wheels and water against expected numbers. The helpers at the top query the scene again
 * on every read, so after a respawn or a restart they find the current objects. Every test ends
 * with NoExceptions after its last assertion.
 */
using System.Linq;
using UnityEngine;
using Example;
using Xunit;

// The Demo scene: ground ahead to z = 100, spikes at z = 58..62, water behind the spawn point.
public class DemoTests : Play
{
    /// <summary>
    /// Found by its Player tag on each read, so it follows whichever vehicle the menu spawned last.
    /// </summary>
    static VehicleParent Car { get { return GameObject.FindWithTag("Player").GetComponent<VehicleParent>(); } }
    /// <summary>
    /// Text of the named TextMesh; the HUD assertions compare against these strings.
    /// </summary>
    static string Mesh(string name) { return Player.Find(name).GetComponent<TextMesh>().text; }
    /// <summary>
    /// A snapshot taken when read, so a mark created later needs a fresh read.
    /// </summary>
    static TireMarkScript[] Marks { get { return Runtime.AllComponents<TireMarkScript>().ToArray(); } }
    /// <summary>
    /// The tests index this array by position: Wheels[3] is taken as a rear wheel, and the friction
    /// test expects the first two entries to differ from the last two.
    /// </summary>
    static CarWheelScript[] Wheels { get { return Runtime.AllComponents<CarWheelScript>().ToArray(); } }
    /// <summary>
    /// Meters are drawn through the material's alpha cutoff, so a fuller meter gives a lower
    /// cutoff; the HUD test expects 1 minus the boost level.
    /// </summary>
    static float Cutoff(string meter) { return Player.Find(meter).GetComponent<Renderer>().material.GetFloat("_Cutoff"); }

    [Fact]
    public void MenuSpawnsThePickedVehicleWithItsOptions()
    {
        Boot("Demo");
        // Before any pick, every vehicle name is drawn as a button and no HUD exists.
        Assert.True(Vehicles.Names.All(GUI.Drawn.Contains));
        Assert.Null(GameObject.Find("HUD"));
        // Each click on an option label advances it: three clicks take boost from 0 to 3, and Auto
        // Shift, Quality and Units flip to their other value.
        Do("gui Auto Shift : On", "gui Boost Type: 0", "gui Boost Type: 1", "gui Boost Type: 2", "gui Quality: Low", "gui Units: Imperial", "gui Dragster");
        // Skipping the first 14 drawn entries leaves the four option labels, which now show the
        // new values.
        Assert.Equal(new[] { "Auto Shift : Off", "Boost Type: 3", "Quality: High", "Units: Metric" }, GUI.Drawn.Skip(14));
        Assert.Equal("Dragster(Clone)", Car.name);
        Assert.True(Car.transform.position == new Vector3(0, 7, 0));
        Assert.False(Car.autoShift);
        // Boost type 3 gives a burn rate of 3 and a power of 1.
        Assert.Equal(3, Car.boostType);
        Assert.Equal(3, Car.boostBurnRate);
        Assert.Equal(1, Car.boostPower);
        // The camera and the HUD both target the spawned vehicle's transform.
        Assert.Same(Car.transform, Player.Find("Main Camera").GetComponent<CameraScript>().target);
        Assert.Same(Car.transform, Player.Find("HUD").GetComponent<HUDScript>().target);
        Assert.Null(GameObject.Find("Title"));
        Do("wait 1");
        // One second after the spawn, only the time-scale slider is still drawn.
        Assert.Equal(new[] { "Time Scale" }, GUI.Drawn);
        Assert.True(Player.Find("Main Camera").transform.position.z < -5);
        NoExceptions();
    }

    [Fact]
    public void BoostTypeWrapsAndRaisesItsFloorsAndRestartRunsAtFullSpeed()
    {
        Boot("Demo");
        // Five clicks starting from 0 wrap the label back to 0, so the values run from 0 to 4.
        Do("gui Boost Type: 0", "gui Boost Type: 1", "gui Boost Type: 2", "gui Boost Type: 3", "gui Boost Type: 4", "wait 0.02");
        Assert.Contains("Boost Type: 0", GUI.Drawn);
        Do("gui Boost Type: 0", "gui Boost Type: 1", "gui Bike", "slider gui 0.5");
        // Type 2 gives burn rate 5 and power 1, and the slider at 0.5 halves the time scale.
        Assert.Equal(new[] { 2f, 5f, 1f }, new[] { Car.boostType, Car.boostBurnRate, Car.boostPower });
        // The fixed step follows the time scale: 0.5 × 0.01 = 0.005.
        Assert.Equal(new[] { 0.5f, 0.005f }, new[] { Time.timeScale, Time.fixedDeltaTime });
        Do("wait 0.05");
        // At half speed, delta is expected at half of frameDelta: 500 against 1000 times the frame
        // time, to two decimals.
        Assert.Equal(500 * Player.FrameTime, ControlScript.delta, 2);
        Assert.Equal(1000 * Player.FrameTime, ControlScript.frameDelta, 2);
        // Holding Restart for 0.05 s puts the time scale back to 1 and removes the vehicle, so the
        // menu can spawn a new one.
        Do("button Restart on", "wait 0.05", "button Restart off");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.FindWithTag("Player"));
        Do("gui Boost Type: 0", "gui Boost Type: 1", "gui Boost Type: 2", "gui Boost Type: 3", "gui Bike");
        // After the restart, four clicks reach type 4, which gives burn rate 3 and power 2.
        Assert.Equal(new[] { 4f, 3f, 2f }, new[] { Car.boostType, Car.boostBurnRate, Car.boostPower });
        NoExceptions();
    }

    [Fact]
    public void VehicleFallingOffTheGroundComesBackToTheSpawnPoint()
    {
        Boot("Demo");
        // 1.5 s of settling, then 6 s of full throttle, carries the Limousine past the end of the
        // ground at z = 100 and below y = -1.
        Do("gui Limousine", "wait 1.5", "axis Accel 1", "wait 6", "axis Accel 0");
        Assert.True(Car.transform.position.z > 100 && Car.transform.position.y < -1);
        // With the throttle off, it is expected back near the spawn point and above y = 0 within 9
        // s.
        Do("wait 9");
        Assert.True(Car.transform.position.z < 1 && Car.transform.position.y > 0);
        NoExceptions();
    }

    [Fact]
    public void HudFollowsTheDrivenVehicle()
    {
        Boot("Demo");
        // Clicking the Units label switches it away from Imperial, so the speedometer below uses
        // the metric factor of 3.599 per m/s.
        Do("gui Units: Imperial", "gui Tank", "wait 1.5");
        // At rest the HUD shows speed 0, gear N and 1,000$ of money.
        Assert.Equal(new[] { "0", "N", "1,000$" }, new[] { Mesh("speedometer"), Mesh("gear"), Mesh("totalMoney") });
        Do("axis Accel 1", "button Boost on", "wait 1");
        Assert.Equal(Mathf.Round(Car.forwardSpeed * 3.599f).ToString(), Mesh("speedometer"));
        Assert.Equal(Car.gear.ToString(), Mesh("gear"));
        // The rpm meter maps engine pitch from minPitch to maxPitch onto a cutoff of 1 down to 0;
        // a pitch halfway between them gives 0.5.
        Assert.Equal(1 - Car.boost, Cutoff("boostMeter"), 1);
        Assert.Equal(1 - (Car.engine.pitch - Car.minPitch) / (Car.maxPitch - Car.minPitch), Cutoff("rpmMeter"), 4);
        Do("button Boost off", "axis Horizontal 1", "wait 1");
        // Steering at speed makes a drift, shown in metres rounded to a whole number.
        Assert.Equal("Drift: " + Mathf.Round(Car.driftDist) + " m", Mesh("stuntScore"));
        Assert.Equal("Stunt : " + Car.tempScore.ToString("n0"), Mesh("tempScore"));
        Do("axis Horizontal 0", "axis Accel 0", "wait 1");
        Assert.Equal("Money : " + Car.score.ToString("n0"), Mesh("totalScore"));
        Assert.Equal("x" + Car.boostChain, Mesh("chainNumber"));
        // Dropped from 40 m up, the tank shows a jump while in the air and Crashed! two seconds
        // later.
        Do("move Tank(Clone) 0 40 0", "wait 1");
        Assert.StartsWith("Jump: ", Mesh("stuntScore"));
        Do("wait 2");
        Assert.Equal("Crashed!", Mesh("stuntScore"));
        NoExceptions();
    }

    [Fact]
    public void GearShowsNumberNeutralAndReverseAndImperialUnitsShowMphAndYards()
    {
        Boot("Demo");
        // The Auto Shift click turns it off, so the UpShift button moves the gear from N to 1 by
        // hand.
        Do("gui Auto Shift : On", "gui MonoWheel", "wait 1.5", "button UpShift on", "wait 0.1", "button UpShift off");
        Assert.Equal("1", Mesh("gear"));
        // Two downshifts go from 1 to N and then to R.
        Do("button DownShift on", "wait 0.1", "button DownShift off", "button DownShift on", "wait 0.1", "button DownShift off");
        Assert.Equal("R", Mesh("gear"));
        Do("axis Accel 1", "wait 1");
        // In reverse, the throttle drives backwards, so forwardSpeed is negative and the
        // speedometer shows its size.
        Assert.True(Car.forwardSpeed < -1);
        // Units stay Imperial at 2.237 mph per m/s: a forwardSpeed of -4.5 shows 10.
        Assert.Equal(Mathf.Round(-Car.forwardSpeed * 2.237f).ToString(), Mesh("speedometer"));
        Do("move MonoWheel(Clone) 0 20 0", "wait 0.5");
        // The jump length is the larger of air distance and air height, at 1.094 yards per metre.
        Assert.Equal("Jump: " + Mathf.Round(Mathf.Max(Car.airDistance, Car.airHeight) * 1.094f) + " yds", Mesh("stuntScore"));
        NoExceptions();
    }

    [Fact]
    public void HandbrakeSkidLaysAMarkThatGrowsThenFadesAndGoes()
    {
        Boot("Demo");
        // A first run and stop leaves every earlier mark finished before the handbrake mark is
        // measured.
        Do("gui RWD Car", "wait 1.5", "axis Accel 1", "wait 1", "axis Accel 0", "wait 0.5");
        Assert.True(Marks.All(m => m.done));
        // A pair each fixed step, so the mark passes its 30 pairs and drops its oldest triangles.
        ControlScript.tireMarkQuality = 1;
        ControlScript.tireMarkLength = 0;
        Do("button EBrake on", "wait 0.3");
        // The single unfinished mark on the left side (x < 0) is the one followed.
        TireMarkScript mark = Marks.Single(m => !m.done && m.transform.position.x < 0);
        int laid = mark.GetComponent<MeshFilter>().mesh.vertices.Length;
        Do("wait 0.3");
        Assert.True(mark.GetComponent<MeshFilter>().mesh.vertices.Length > laid);
        // Triangles stay whole after the oldest ones are dropped.
        Assert.Equal(0, mark.GetComponent<MeshFilter>().mesh.triangles.Length % 3);
        Do("button EBrake off", "wait 0.5");
        // Once released, the mark is done; it fades below 0.45 alpha within 10 s and is destroyed
        // about a second later, which Unity's bool conversion reports as false.
        Assert.True(mark.done);
        Do("wait 10");
        Assert.True(mark && mark.GetComponent<MeshFilter>().mesh.colors.Max(c => c.a) < 0.45f);
        Do("wait 1");
        Assert.False(mark);
        NoExceptions();
    }

    [Fact]
    public void SpikesPopTheTiresAndTheRimsSpark()
    {
        Boot("Demo");
        // Four seconds of throttle reach the spikes at z = 58..62, and then the handbrake is
        // applied.
        Do("gui RWD Car", "wait 1.5", "axis Accel 1", "wait 4", "axis Accel 0", "button EBrake on", "wait 0.2");
        foreach (CarWheelScript wheel in Wheels)
        {
            CarWheelColScript settings = wheel.wheelCol.GetComponent<CarWheelColScript>();
            // A popped wheel has a collider radius of 0.25, grip and side grip of 0.4 and a wide
            // capsule radius of 0.1, with its tire hidden.
            Assert.Equal(new[] { 0.25f, 0.4f, 0.4f, 0.1f }, new[] { wheel.wheelCol.radius, settings.grip, settings.sideGrip, settings.wideCol.radius });
            Assert.False(wheel.tire.gameObject.activeSelf);
            Assert.True(wheel.popSound.isPlaying);
        }
        // The spark plays at sparkPos, which is level with the wheel in z to the nearest unit.
        CarWheelScript rear = Wheels[3];
        Assert.True(rear.spark.isPlaying);
        Assert.True(rear.spark.transform.parent.position == rear.sparkPos);
        Assert.Equal(rear.transform.position.z, rear.sparkPos.z, 0);
        NoExceptions();
    }

    [Fact]
    public void WheelModelsAndCapsulesFollowTheSuspensionAndTheCamber()
    {
        Boot("Demo");
        Do("gui Tank", "wait 1.5");
        CarWheelColScript settings = Wheels[0].wheelCol.GetComponent<CarWheelColScript>();
        // Camber is set on the first wheel's settings and read back after 0.1 s.
        settings.camber = 10;
        Do("wait 0.1");
        Transform model = Wheels[0].transform, vert = settings.vertCol.transform;
        // Rounded to hundredths, the model sits 0.15 down, tilted 10° about x, and the wide
        // capsule is at the same height.
        Assert.Equal(new[] { -0.15f, 10, -0.15f }, new[] { model.localPosition.y, model.localEulerAngles.x, settings.wideCol.transform.localPosition.y }.Select(v => Mathf.Round(v * 100) / 100));
        // The vertical capsule sits 0.2 along the cambered up direction: (-sin 10°, cos 10°, 0) ×
        // 0.2 ≈ (-0.035, 0.197, 0) from the model.
        Assert.True(vert.localPosition == model.localPosition + new Vector3(-Mathf.Sin(10 * Mathf.Deg2Rad), Mathf.Cos(10 * Mathf.Deg2Rad), 0) * 0.2f);
        // Lifted clear of the ground, the wheel hangs down to -0.3.
        Do("move Tank(Clone) 0 20 0", "wait 1");
        Assert.Equal(-0.3f, model.localPosition.y, 1);
        NoExceptions();
    }

    [Fact]
    public void CapsuleFrictionFollowsHandbrakeAndManualBraking()
    {
        Boot("Demo");
        Do("gui Auto Shift : On", "gui Bike", "wait 1.5", "axis Brake 0.5", "wait 0.1");
        // Half brake, with Auto Shift clicked off, sets every wide capsule's dynamic friction to
        // 0.15.
        Assert.True(Wheels.All(w => w.wheelCol.GetComponent<CarWheelColScript>().wideCol.material.dynamicFriction == 0.15f));
        Do("axis Brake 0", "button EBrake on", "wait 0.1");
        // With the handbrake on, the first two wheels in array order lose their static friction
        // and the last two keep 0.5.
        Assert.Equal(new[] { 0f, 0f, 0.5f, 0.5f }, Wheels.Select(w => w.wheelCol.GetComponent<CarWheelColScript>().vertCol.material.staticFriction));
        NoExceptions();
    }

    [Fact]
    public void WaterPushesAlongTheFlowAndLiftsAndCanIgnoreTheWheels()
    {
        Boot("Demo");
        // At z = -40 the tank is in the water behind the spawn, where the flow pushes it toward -z
        // and lifts it.
        Do("gui Tank", "wait 1.5", "move Tank(Clone) 0 2 -40", "wait 0.2");
        Assert.True(Car.inWater && Car.rigidbody.velocity.y > 0 && Car.rigidbody.velocity.z < -0.3f);
        Player.Find("Water").GetComponent<WaterScript>().ignoreWheelColliders = true;
        // Zeroing the velocity keeps the first push out of the second measurement.
        Car.rigidbody.velocity = Vector3.zero;
        Do("move Tank(Clone) 0 2 -40", "wait 0.2");
        // With wheel colliders ignored, the tank sinks, and the push along z stays between -0.1
        // and -0.15.
        Assert.True(Car.rigidbody.velocity.y < 0);
        Assert.InRange(Car.rigidbody.velocity.z, -0.15f, -0.1f);
        NoExceptions();
    }
}
