// Stand-in for the vehicle kit's VehicleParent: reads the driver's input and drives the car's rigidbody and wheels,
// keeping gear, boost, speeds in the norm frame, ground and air state and the stunt score.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public WheelCollider[] wheels;
    public bool singleAxle;
    public bool autoShift = true;
    public int gear;
    public bool hasEngine = true;
    public bool ignition;
    public AudioSource engine;
    public float minPitch = 0.5f;
    public float maxPitch = 2;
    public float volumeFactor = 1;
    public float brake = 10;
    public float density = 1;
    public Transform norm;
    // 0 refills slowly; 1 and 3 fill from tempBoost, which stunts charge by the chain; 2 and 4 refill from
    // banked stunts. Types 1, 2 and 4 start only with a full meter.
    public int boostType;
    public float boost = 1;
    public float tempBoost;
    public float boostBurnRate = 1;
    public float boostPower = 1;
    public int boostChain;
    public bool boosting;

    public float accelInput, accelConstant, drive, slip;
    public float forwardSpeed, sideSpeed, velMag;
    public bool ebrakeButton, oneGrounded, crashing, drifting, inWater;
    public float driftDist, airDistance, airHeight, score, tempScore, spawnTime;
    public Vector3 otherVelocity;

    const int gears = 5;
    const float topSpeed = 50;       // m/s at the top of the last gear
    const float enginePower = 12;    // m/s² at full throttle from a stop
    const float wheelTraction = 5;   // m/s² a driven wheel of grip 1 puts down
    const float sideGripRate = 15;   // share of the sideways speed a grip 1 wheel takes away per second
    const float maxSteer = 30;
    const float wheelBase = 2.5f;
    const float boostAccel = 10;     // m/s² at boostPower 1
    const float driftSpeed = 2;      // sideways m/s above which a grounded car drifts
    const float crashSpeed = 15;     // landing m/s that crashes
    const float stuntRate = 10;      // points per metre drifted or flown
    const float chainTime = 3;       // seconds after a banked stunt before the chain drops

    private Rigidbody body;
    private float brakeInput, steerInput, takeoffHeight, chainTimer, crashTimer;
    private bool boostButton, touchingWater;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        takeoffHeight = transform.position.y;
        if (norm == null)
        {
            norm = transform;
        }
    }

    // Input under ControlScript's names: Unity's Input (the demo) or MobileController (the maps), whichever is set.
    static string Name(string name, string fallback)
    {
        return name ?? fallback;
    }

    static float Axis(string name, string fallback)
    {
        float value = Input.GetAxis(Name(name, fallback));
        return value != 0 ? value : MobileController.GetAxis(Name(name, fallback));
    }

    static bool Button(string name, string fallback)
    {
        return Input.GetButton(Name(name, fallback)) || MobileController.GetButton(Name(name, fallback));
    }

    static bool ButtonDown(string name, string fallback)
    {
        return Input.GetButtonDown(Name(name, fallback)) || MobileController.GetButtonDown(Name(name, fallback));
    }

    void Update()
    {
        accelInput = Axis(ControlScript.accelAxisStatic, "Accel");
        brakeInput = Axis(ControlScript.brakeAxisStatic, "Brake");
        steerInput = Axis(ControlScript.steerAxisStatic, "Horizontal");
        ebrakeButton = Button(ControlScript.ebrakeButtonStatic, "EBrake");
        boostButton = Button(ControlScript.boostButtonStatic, "Boost");
        // The nitro button (and N) set it again every frame they are held.
        MobileController.Boost = false;
        if (!autoShift && ButtonDown(ControlScript.upShiftButtonStatic, "UpShift"))
        {
            gear = Mathf.Min(gear + 1, gears);
        }
        if (!autoShift && ButtonDown(ControlScript.downShiftButtonStatic, "DownShift"))
        {
            gear = Mathf.Max(gear - 1, -1);
        }
        if (ButtonDown(ControlScript.resetButtonStatic, "Reset"))
        {
            ResetCar();
        }
    }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        spawnTime += dt * 100;
        ignition = hasEngine;
        inWater = touchingWater;
        touchingWater = false;

        // Ground: the wheels whose rays find it, their grip, and how far the body sits off its ride height.
        bool wasGrounded = oneGrounded;
        int grounded = 0;
        float sideGrip = 0, drivenGrip = 0, gap = 0;
        otherVelocity = Vector3.zero;
        foreach (WheelCollider wheel in wheels)
        {
            WheelHit hit;
            if (!wheel.GetGroundHit(out hit))
            {
                continue;
            }
            CarWheelColScript settings = wheel.GetComponent<CarWheelColScript>();
            grounded++;
            sideGrip += settings.sideGrip * (ebrakeButton && settings.ebrake ? 0.1f : 1);
            drivenGrip += settings.driven ? settings.grip : 0;
            gap += Vector3.Dot(wheel.transform.TransformPoint(wheel.center) - hit.point, norm.up) - wheel.radius - wheel.suspensionDistance * 0.5f;
            if (hit.collider.attachedRigidbody != null)
            {
                otherVelocity = hit.collider.attachedRigidbody.velocity;
            }
        }
        oneGrounded = grounded > 0;

        Vector3 velocity = body.velocity - otherVelocity;
        forwardSpeed = Vector3.Dot(velocity, norm.forward);
        sideSpeed = Vector3.Dot(velocity, norm.right);
        velMag = velocity.magnitude;

        // Auto: one axis drives, brakes against the motion and picks the direction at a stop; gears follow the speed.
        float band = topSpeed / gears;
        float braking;
        if (autoShift)
        {
            float direction = gear == -1 ? -1 : 1;
            bool against = accelInput * direction < 0 && forwardSpeed * direction > 1;
            braking = against ? Mathf.Abs(accelInput) : 0;
            drive = against ? 0 : Mathf.Abs(accelInput);
            direction = accelInput != 0 && !against ? Mathf.Sign(accelInput) : direction;
            gear = drive == 0 && Mathf.Abs(forwardSpeed) < 0.5f ? 0 : direction < 0 ? -1 : Mathf.Clamp(1 + (int)(Mathf.Abs(forwardSpeed) / band), 1, gears);
        }
        else
        {
            braking = brakeInput;
            drive = Mathf.Max(0, accelInput);
        }
        float sign = gear == -1 ? -1 : 1;
        float rpm = gear == 0 ? drive : Mathf.Clamp01(Mathf.Abs(forwardSpeed) / (Mathf.Abs(gear) * band));
        float gearTop = autoShift && gear > 0 ? topSpeed : Mathf.Max(1, Mathf.Abs(gear)) * band;
        float power = ignition && gear != 0 ? drive * (1 - Mathf.Clamp01(Mathf.Abs(forwardSpeed) / gearTop)) : 0;
        accelConstant = autoShift ? power * sign : power;
        // The driven wheels put down what their grip holds; the rest spins them.
        slip = oneGrounded ? Mathf.Clamp(power * enginePower - drivenGrip * wheelTraction, 0, 10) : 0;
        float steer = steerInput * maxSteer / (1 + Mathf.Abs(forwardSpeed) * 0.1f);

        foreach (WheelCollider wheel in wheels)
        {
            CarWheelColScript settings = wheel.GetComponent<CarWheelColScript>();
            wheel.motorTorque = settings.driven ? power * sign * 500 : 0;
            wheel.brakeTorque = braking * brake * 100 + (ebrakeButton && settings.ebrake ? brake * 100 : 0);
            wheel.steerAngle = settings.steer ? steer : 0;
        }

        if (oneGrounded)
        {
            body.AddForce(norm.forward * sign * Mathf.Min(power * enginePower, drivenGrip * wheelTraction), ForceMode.Acceleration);
            float stopping = braking * brake + (ebrakeButton ? brake * 0.5f : 0) + 0.3f;
            body.AddForce(-norm.forward * Mathf.Sign(forwardSpeed) * Mathf.Min(Mathf.Abs(forwardSpeed), stopping * dt), ForceMode.VelocityChange);
            body.AddForce(-norm.right * sideSpeed * Mathf.Clamp01(sideGrip / wheels.Length * sideGripRate * dt), ForceMode.VelocityChange);
            body.angularVelocity = norm.up * forwardSpeed / wheelBase * Mathf.Tan(steer * Mathf.Deg2Rad);
            // Suspension: the body eases back to its ride height; landing stops the fall.
            float vertical = Vector3.Dot(body.velocity, norm.up);
            body.AddForce(norm.up * (-gap / grounded * 10 - vertical), ForceMode.VelocityChange);
            if (!wasGrounded && -vertical > crashSpeed)
            {
                Crash();
            }
        }
        else
        {
            // The engine stand-in has no gravity of its own.
            body.AddForce(Physics.gravity, ForceMode.Acceleration);
        }

        crashTimer = Mathf.Max(0, crashTimer - dt);
        crashing = crashTimer > 0 || Vector3.Dot(transform.up, Vector3.up) < 0;
        Boost(dt);
        Stunts(velocity, wasGrounded, dt);

        if (hasEngine && engine != null)
        {
            engine.pitch = Mathf.Lerp(minPitch, maxPitch, rpm) * Time.timeScale;
            engine.volume = (0.4f + 0.6f * drive) * volumeFactor;
        }
    }

    void Boost(float dt)
    {
        bool canStart = boostType == 0 || boostType == 3 || boost >= 1;
        boosting = boostButton && boost > 0 && (boosting || canStart);
        if (boosting)
        {
            boost = Mathf.Max(0, boost - boostBurnRate * 0.1f * dt);
            body.AddForce(norm.forward * boostPower * boostAccel, ForceMode.Acceleration);
        }
        else if (boostType == 0)
        {
            boost = Mathf.Min(1, boost + 0.02f * dt);
        }
    }

    // Drifts and jumps earn tempScore, banked into score when the car is back on its wheels and going straight.
    void Stunts(Vector3 velocity, bool wasGrounded, float dt)
    {
        bool wasDrifting = drifting;
        drifting = oneGrounded && Mathf.Abs(sideSpeed) > driftSpeed;
        float gained = 0;
        if (drifting)
        {
            driftDist = wasDrifting ? driftDist + velMag * dt : 0;
            gained = velMag * dt;
        }
        else if (!oneGrounded)
        {
            if (wasGrounded)
            {
                airDistance = airHeight = 0;
                takeoffHeight = transform.position.y;
            }
            airDistance += new Vector3(velocity.x, 0, velocity.z).magnitude * dt;
            airHeight = Mathf.Max(airHeight, transform.position.y - takeoffHeight);
            gained = velMag * dt;
        }
        if (spawnTime > 100 && !crashing)
        {
            tempScore += gained * stuntRate;
            if (boostType == 1 || boostType == 3)
            {
                tempBoost = Mathf.Min(1, tempBoost + gained * 0.002f * (boostChain + 1));
            }
        }
        if (oneGrounded && !drifting && tempScore > 0)
        {
            boostChain++;
            score += tempScore * (boostType == 1 || boostType == 3 ? boostChain : 1);
            boost = Mathf.Min(1, boost + (boostType == 2 || boostType == 4 ? tempScore * 0.0005f : tempBoost));
            tempScore = tempBoost = 0;
            chainTimer = chainTime;
        }
        chainTimer = Mathf.Max(0, chainTimer - dt);
        if (chainTimer == 0 && gained == 0)
        {
            boostChain = 0;
        }
    }

    // A hard landing loses the stunt in progress and the chain.
    void Crash()
    {
        crashTimer = 1;
        tempScore = tempBoost = 0;
        boostChain = 0;
    }

    void ResetCar()
    {
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        transform.position += Vector3.up;
        body.velocity = body.angularVelocity = Vector3.zero;
        crashTimer = 0;
        MobileController.Reset = false;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<WaterScript>() != null)
        {
            touchingWater = true;
        }
    }
}
