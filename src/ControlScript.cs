/*
 * Publishes inspector settings through static fields for other scripts, keeps per-frame time
 * deltas, and draws an immediate-mode menu for picking and spawning a vehicle. Awake publishes the
 * boost materials, and Start copies input names, spawn settings, camera and tire-mark settings
 * into statics and fetches the CameraScript and HUDScript components. Clicking a menu button in
 * OnGUI sets vehicleIndex, and the same OnGUI pass instantiates that prefab, configures its
 * VehicleParent, and points the camera and HUD at it. Update restarts the level on request and
 * returns the spawned vehicle to spawn when it falls below fallLimit.
 */
using UnityEngine;

public class ControlScript : MonoBehaviour {

	/// <summary>
	/// Milliseconds of the last frame scaled by time scale, refreshed every Update; a 20 ms frame
	/// at timeScale 0.25 gives 5.
	/// </summary>
	public static float delta; 
	public static float frameDelta;
	public static float fixedDelta;

	public bool noMenu;
	public bool noHud;

	/// <summary>
	/// Stays -1 until a menu button is clicked; the value is then used to index vehicles, so that
	/// array needs an entry for every button used (indices 0 to 12).
	/// </summary>
	private int vehicleIndex = -1;
	
	/// <summary>
	/// Holds the chosen prefab, not the spawned copy; once it is non-null the menu block in OnGUI
	/// stops running.
	/// </summary>
	private GameObject vehicle;
	private GameObject newVehicle;
	private VehicleParent newVehicleScript;
	public GameObject[] vehicles;
	
	/// <summary>
	/// Copied from spawnPointSet in Start; Update resets fallen vehicles to this static while OnGUI
	/// spawns at spawnPointSet directly, and both hold the same value after Start.
	/// </summary>
	public static Vector3 spawnPoint;
	public static Vector3 spawnRot;
	private Vector3 spawnPointSet = new Vector3 (0,7,0);
	public Vector3 spawnRotation = Vector3.forward;
	public Transform mainCam;
	public static Transform cam;
	public static CameraScript camScript;
	public GameObject title;

	/// <summary>
	/// Cycled through 0 to 4 by the menu button and copied onto each spawned vehicle.
	/// </summary>
	private int boostType;
	private bool automaticShift = true;
	/// <summary>
	/// Private and initialised true, so the boost minimums in OnGUI apply to every spawn.
	/// </summary>
	private bool setBoostPower = true;
	private bool useMetricUnits;
	/// <summary>
	/// Starts from useMetricUnits in Start; the menu toggles this static directly.
	/// </summary>
	public static bool metricUnits;
	
	
	public Transform hud;
	public Material[] hudBoostMaterials;
	private HUDScript hudScript;

	public static Material[] boostMaterials;
	
	public static Transform tireMark;
	public Transform tireMarkObject;
	public static int tireMarkLength;
	public int tireMarkLengthSet = 100;
	public static int tireMarkQuality;
	public int tireMarkQualitySet = 10;
	public static int tireMarkTime;
	public int tireMarkTimeSet = 10000;
	
	/// <summary>
	/// Height below which Update teleports the spawned vehicle back to the spawn point.
	/// </summary>
	private float fallLimit = -300;


	public string accelAxis = "Accel";
	public string gasAxis = "Gas";
	public string brakeAxis = "Brake";
	public string steerAxis = "Horizontal";
	public string flipAxis = "Vertical";
	public string rollAxis = "Roll";
	public string boostButton = "Boost";
	public string ebrakeButton = "EBrake";
	public string upShiftButton = "UpShift";
	public string downShiftButton = "DownShift";
	public string camAxisX = "CameraX";
	public string camAxisY = "CameraY";
	public string changeCamModeButton = "Camera Mode";
	public string changeCamPosButton = "Camera Pos";
	public string lookBackButton = "Fire2";
	public string resetButton = "Reset";
	public string respawnButton = "Respawn";
	public string restartButton = "Restart";

	/// <summary>
	/// Other scripts read the axis and button names from these statics; they stay null until Start
	/// copies the inspector values in.
	/// </summary>
	public static string accelAxisStatic;
	public static string gasAxisStatic;
	public static string brakeAxisStatic;
	public static string steerAxisStatic;
	public static string flipAxisStatic;
	public static string rollAxisStatic;
	public static string boostButtonStatic;
	public static string ebrakeButtonStatic;
	public static string upShiftButtonStatic;
	public static string downShiftButtonStatic;
	public static string camAxisXStatic;
	public static string camAxisYStatic;
	public static string changeCamModeButtonStatic;
	public static string changeCamPosButtonStatic;
	public static string lookBackButtonStatic;
	public static string resetButtonStatic;
	public static string respawnButtonStatic;
	public static string restartButtonStatic;

	void Awake ()
	{

		// Assigned in Awake rather than Start so the materials are already set when other objects'
		// Start methods run.
		boostMaterials = hudBoostMaterials;
	}

	// Use this for initialization
	void Start () {

		accelAxisStatic = accelAxis;
		gasAxisStatic = gasAxis;
		brakeAxisStatic = brakeAxis;
		steerAxisStatic = steerAxis;
		flipAxisStatic = flipAxis;
		rollAxisStatic = rollAxis;
		boostButtonStatic = boostButton;
		ebrakeButtonStatic = ebrakeButton;
		upShiftButtonStatic = upShiftButton;
		downShiftButtonStatic = downShiftButton;
		camAxisXStatic = camAxisX;
		camAxisYStatic = camAxisY;
		changeCamModeButtonStatic = changeCamModeButton;
		changeCamPosButtonStatic = changeCamPosButton;
		lookBackButtonStatic = lookBackButton;
		resetButtonStatic = resetButton;
		respawnButtonStatic = respawnButton;
		restartButtonStatic = restartButton;

		spawnPoint = spawnPointSet;
		spawnRot = spawnRotation;
		cam = mainCam;
		metricUnits = useMetricUnits;
				
		tireMark = tireMarkObject;
		tireMarkLength = tireMarkLengthSet;
		tireMarkQuality = tireMarkQualitySet;
		tireMarkTime = tireMarkTimeSet;

		if (noMenu && title){
			title.SetActive(false);
		}

		// camScript is later used in Update and OnGUI without a null check, so the main camera
		// needs a CameraScript component.
		if (cam != null){
			camScript = cam.GetComponent<CameraScript>();
		}
		
		if (hud != null){
			hudScript = hud.GetComponent<HUDScript>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		delta = Time.unscaledDeltaTime*1000*Time.timeScale;
		frameDelta = Time.unscaledDeltaTime*1000;

		// Time.timeScale carries over a scene reload, so it is put back to 1 first; otherwise the
		// slider's last value would persist.
		if (Input.GetButtonDown(restartButton))
		{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}

		if (newVehicle != null){
			// Velocities are zeroed as well as the pose, so the vehicle does not keep its falling
			// speed after being moved back.
			if (newVehicle.transform.position.y < fallLimit){
				newVehicle.rigidbody.MovePosition(spawnPoint);
				newVehicle.rigidbody.MoveRotation(Quaternion.LookRotation(spawnRot,Vector3.up));
				newVehicle.rigidbody.velocity = Vector3.zero;
				newVehicle.rigidbody.angularVelocity = Vector3.zero;
			}

		}

		// In no-menu mode nothing is spawned here, so the HUD is switched on once the camera has
		// any target; the activeSelf check makes this happen only once.
		if (hud != null && noMenu && !noHud && !hud.gameObject.activeSelf && camScript.target != null){
			hud.gameObject.SetActive(true);
			hudScript.target = camScript.target;
			hudScript.Create();

		}


	}
	
	void FixedUpdate () 
	{
		// Scaled so that with OnGUI's fixedDeltaTime of timeScale * 0.01 this is 1 at normal speed
		// and 0.5 at half speed.
		fixedDelta = Time.fixedDeltaTime * 100;
	}
	
	void OnGUI () 
	{

		if (!noHud){
			GUI.Label (new Rect (F.NormalViewPos(new Vector2(0.02f,0.05f)).x, F.NormalViewPos(new Vector2(0.02f,0.05f)).y, 100, 100), "Time Scale");
			// The slider limits timeScale to 0..1.
			Time.timeScale = GUI.HorizontalSlider (new Rect (F.NormalViewPos(new Vector2(0.02f,0.1f)).x, F.NormalViewPos(new Vector2(0.02f,0.1f)).y, F.NormalViewPos(new Vector2(0.1f,0.01f)).x, 20), Time.timeScale, 0, 1);
			// Ties the physics step to the time scale so the number of physics steps per real
			// second stays the same; at 0.5 the step is 0.005 game seconds, still 0.01 real
			// seconds, and a slider at 0 gives a step of 0.
			Time.fixedDeltaTime = Time.timeScale * 0.01f;
		}

		// The menu shows only until a prefab is chosen, unless noMenu hides it entirely.
		if (!vehicle && !noMenu){
			
			if (title){
				title.SetActive(true);
			}
			
			// Each button's position and size are screen fractions; on a 1920x1080 screen this one
			// sits at (672, 324) and measures 192x54 pixels.
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.3f)).x, F.NormalViewPos(new Vector2(0.35f,0.3f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "RWD Car") && !vehicle)
			{
				vehicleIndex = 0;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.4f)).x, F.NormalViewPos(new Vector2(0.35f,0.4f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "FWD Car") && !vehicle)
			{
				vehicleIndex = 1;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.5f)).x, F.NormalViewPos(new Vector2(0.35f,0.5f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Bike") && !vehicle)
			{
				vehicleIndex = 2;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.6f)).x, F.NormalViewPos(new Vector2(0.35f,0.6f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "MonoWheel") && !vehicle)
			{
				vehicleIndex = 3;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.7f)).x, F.NormalViewPos(new Vector2(0.35f,0.7f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "4WD Truck") && !vehicle)
			{
				vehicleIndex = 4;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.35f,0.8f)).x, F.NormalViewPos(new Vector2(0.35f,0.8f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Limousine") && !vehicle)
			{
				vehicleIndex = 5;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.3f)).x, F.NormalViewPos(new Vector2(0.55f,0.3f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Small Car") && !vehicle)
			{
				vehicleIndex = 6;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.4f)).x, F.NormalViewPos(new Vector2(0.55f,0.4f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Monster Truck") && !vehicle)
			{
				vehicleIndex = 7;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.5f)).x, F.NormalViewPos(new Vector2(0.55f,0.5f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "3 Wheeler #1") && !vehicle)
			{
				vehicleIndex = 8;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.6f)).x, F.NormalViewPos(new Vector2(0.55f,0.6f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "3 Wheeler #2") && !vehicle)
			{
				vehicleIndex = 9;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.7f)).x, F.NormalViewPos(new Vector2(0.55f,0.7f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Dragster") && !vehicle)
			{
				vehicleIndex = 10;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.55f,0.8f)).x, F.NormalViewPos(new Vector2(0.55f,0.8f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Tank") && !vehicle)
			{
				vehicleIndex = 11;
			}
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.75f,0.3f)).x, F.NormalViewPos(new Vector2(0.75f,0.3f)).y, F.NormalViewPos(new Vector2(0.1f,0.04f)).x, F.NormalViewPos(new Vector2(0.1f,0.05f)).y), "Double Bus") && !vehicle)
			{
				vehicleIndex =12;
			}
			
			
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.02f,0.5f)).x, F.NormalViewPos(new Vector2(0.02f,0.5f)).y, F.NormalViewPos(new Vector2(0.15f,0.04f)).x, F.NormalViewPos(new Vector2(0.15f,0.05f)).y), automaticShift ? "Auto Shift : On" : "Auto Shift : Off"))
			{
				// Read by the next spawn only; vehicles already spawned keep their setting.
				automaticShift = automaticShift ? false : true;
			}
			
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.02f,0.6f)).x, F.NormalViewPos(new Vector2(0.02f,0.6f)).y, F.NormalViewPos(new Vector2(0.15f,0.04f)).x, F.NormalViewPos(new Vector2(0.15f,0.05f)).y), "Boost Type: " + boostType))
			{
				
				// Wraps 4 back to 0, so the label reads 0, 1, 2, 3, 4, 0 and so on.
				boostType = boostType < 4  ? boostType += 1 : 0;
			}
			
			// Only level 0 counts as Low; any other level is shown as High and clicking it returns
			// to level 0.
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.02f,0.7f)).x, F.NormalViewPos(new Vector2(0.02f,0.7f)).y, F.NormalViewPos(new Vector2(0.15f,0.04f)).x, F.NormalViewPos(new Vector2(0.15f,0.05f)).y), QualitySettings.GetQualityLevel() == 0 ? "Quality: Low" : "Quality: High"))
			{
				QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel() == 0 ? 1 : 0 );
			}
			
			if (GUI.Button (new Rect (F.NormalViewPos(new Vector2(0.02f,0.8f)).x, F.NormalViewPos(new Vector2(0.02f,0.8f)).y, F.NormalViewPos(new Vector2(0.15f,0.04f)).x, F.NormalViewPos(new Vector2(0.15f,0.05f)).y), metricUnits ? "Units: Metric" : "Units: Imperial"))
			{
				metricUnits = metricUnits ? false : true;
			}

			// The spawn runs in the same OnGUI call as the click; since vehicle is then non-null,
			// the menu block is skipped from then on and only one vehicle is spawned.
			if (vehicleIndex != -1){
				
				vehicle = vehicles[vehicleIndex];
				
				// Spawns at spawnPointSet, facing spawnRotation with world up as up.
				newVehicle = Instantiate(vehicle, spawnPointSet, Quaternion.LookRotation(spawnRotation, Vector3.up)) as GameObject;
				newVehicleScript = newVehicle.GetComponent<VehicleParent>();
				
				newVehicleScript.autoShift = automaticShift;
				newVehicleScript.boostType = boostType;

				// Mathf.Max only raises values: with boost type 2, a burn rate of 2 becomes 5,
				// while a burn rate of 7 stays 7.
				if (setBoostPower){
					if (boostType == 2){
						newVehicleScript.boostBurnRate = Mathf.Max(5, newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(0.8f, newVehicleScript.boostPower);
					}
					
					if (boostType == 3){
						newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
					}
					
					if (boostType == 4){
						newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
						newVehicleScript.boostPower = Mathf.Max(2, newVehicleScript.boostPower);
					}
				}

				// The target is set before Create so the camera sets itself up around the new
				// vehicle.
				camScript.target = newVehicle.transform;
				camScript.Create();

				// Shows the HUD only if one is assigned and noHud is off, then aims it at the
				// spawned vehicle.
				if (hud && !noHud){
					hud.gameObject.SetActive(true);
					hudScript.target = newVehicle.transform;
					hudScript.Create();
				}
				
				if (title){
					title.SetActive(false);
				}
				
			}
			
		}
		
	}
}
