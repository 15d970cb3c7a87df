/*
 * Drives a wheel's visible model from its WheelCollider and draws skid marks as a mesh that grows
 * while the wheel slides. FixedUpdate works out a spin rate from rpm, motor torque, handbrake, air
 * and water state, and rotates the model. It then blends a slip value from sideways slip and a
 * forward-skid amount; while slip stays high on the ground it plays a screech and appends vertex
 * pairs to a mark mesh parented to the surface under the wheel. Update sets camber and suspension
 * height, moves two helper colliders, emits rim sparks and plays landing sounds. PopTire and
 * FixTire swap radius, collider sizes and grip, and Start must run first to cache the components
 * the rest reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Start measures steering against transform.parent, so the model needs a parent; wheelCol and car
/// must be assigned, because Start reads components from both.
/// </summary>
public class CarWheelScript : MonoBehaviour{
	private float delta;
	private float fixedDelta;
	public WheelCollider wheelCol;
	/// <summary>
	/// Yaw offset between parent and model captured in Start; FixedUpdate adds it back (sign chosen
	/// by wheelScript.invert) to the collider's steer angle so the model keeps its starting offset.
	/// </summary>
	private float steerDelta;
	public Transform car;
	/// <summary>
	/// Reset to false every physics step; it ends true only when slip is above 0.01, the wheel is
	/// grounded and doesSkid is set, and a false value at the end of FixedUpdate closes the current
	/// mark.
	/// </summary>
	private bool skidding;
	public bool doesSkid;
	private Transform curMark;
	/// <summary>
	/// Buffers for the current mark's mesh; vertices always come in pairs (the two edges of the
	/// mark), so Count/2 is the number of cross-sections drawn.
	/// </summary>
	private List<Vector3> tireVerts = new List<Vector3>();
	private List<int> tireTris = new List<int>();
	private List<Vector2> tireuv = new List<Vector2>();
	private List<Color> tireCol = new List<Color>();
	private Mesh tireMesh;
	private TireMarkScript curMarkScript;
	private MeshFilter curMarkMesh;
	/// <summary>
	/// Counts down by fixedDelta; a new cross-section is added only when it is zero, after which it
	/// is reset to ControlScript.tireMarkQuality, so a larger value spaces segments further apart.
	/// </summary>
	private float skidTimer;
	private Transform curTireObj;
	/// <summary>
	/// Alternates each pair so the UVs flip between (0,0)/(1,1) and (0,1)/(1,0) along the strip.
	/// </summary>
	private bool curuv;
	/// <summary>
	/// Index in tireCol where the fade window starts; it moves forward by 2 each time the oldest
	/// quad's triangles are dropped.
	/// </summary>
	private int alphaLength;
	private bool fading;
	/// <summary>
	/// Smoothed skid strength; it sets the mark alpha, screech volume and pitch, and is clamped to
	/// 0..0.5 while a segment is added.
	/// </summary>
	private float slip;
	/// <summary>
	/// Rebuilt every physics step from wheelspin, handbrake, brake torque and carScript.slip; any
	/// value above zero counts as skidding.
	/// </summary>
	private float forwardSkid;
	public AudioSource screech;
	public AudioClip screechClip;
	private float targetPitch = 1;
	private float width;
	/// <summary>
	/// wheelRot eases toward wheelLerp at rate wheelLerpAmount*fixedDelta, and the model turns by
	/// wheelRot*fixedDelta around local z each step.
	/// </summary>
	private float wheelRot;
	private float wheelLerp;
	private float wheelLerpAmount;
	private CarWheelColScript wheelScript;
	private WheelEnhance wideEnhance;
	private WheelEnhance vertEnhance;
	public VehicleParent carScript;
	/// <summary>
	/// Absolute dot of the car's velocity direction and the wheel's forward, floored at 0.7 (0.3
	/// when popped); it scales the mark's half-width, so a sideways slide draws a narrower band.
	/// </summary>
	private float dirDot = 1;
	private int tireMarkQuality;
	/// <summary>
	/// 1 and 2 pick the camber formulas in Update; Start forces 0 on vehicles with fewer than three
	/// wheels unless singleAxle is set.
	/// </summary>
	public int suspensionType;
	public float camberFactor;
	public bool isSmooth;
	public bool popped;
	private float poppedRadius;
	public Transform tire;
	/// <summary>
	/// normDir is the car's velocity in world space; normQuat is that direction turned 90 degrees
	/// about the ground normal, in mark-local space, and offsets the two edge vertices.
	/// </summary>
	private Vector3 normDir;
	private Vector3 normQuat;
	public ParticleSystem spark;
	private SparkScript sparkScr;
	/// <summary>
	/// Written by Update while a popped rim skids, giving the contact point and a rotation built
	/// from the car's motion.
	/// </summary>
	[System.NonSerialized]
	public Vector3 sparkPos;
	[System.NonSerialized]
	public Quaternion sparkRot;
	public AudioSource popSound;
	public AudioSource hitSnd;
	public AudioClip[] tireSnd;
	public AudioClip rimSnd;
	public AudioClip rimScrape;
	/// <summary>
	/// airTime adds fixedDelta while airborne and resets on contact; Update plays a landing sound
	/// only on a grounded transition after airTime passes 50.
	/// </summary>
	private bool wasGrounded;
	private float airTime;

	void Start (){
		normDir = new Vector3(0, 0, 0);
		normQuat = new Vector3(0, 0, 0);
		// Taken once, so later steering is measured relative to this starting pose.
		steerDelta = transform.parent.localEulerAngles.y - transform.localEulerAngles.y;
		wheelScript = wheelCol.GetComponent<CarWheelColScript>();
		wideEnhance = wheelScript.wideCol.GetComponent<WheelEnhance>();
		vertEnhance = wheelScript.vertCol.GetComponent<WheelEnhance>();
		carScript = car.GetComponent<VehicleParent>();
		tireMarkQuality = ControlScript.tireMarkQuality;
		width = wheelScript.width;
		poppedRadius = wheelScript.poppedRadius;
		if(spark){
			// Detaches the spark's parent object from the wheel hierarchy and tells its
			// SparkScript to follow this wheel instead.
			spark.transform.parent.parent = null;
			sparkScr = spark.transform.parent.GetComponent<SparkScript>();
			sparkScr.target = transform;
		}
		if(screech){
			screechClip = screech.clip;
		}
		else{
			// Skidding is turned off when no screech source is assigned.
			doesSkid = false;
		}
		// Two-wheeled vehicles that are not singleAxle get no camber change from suspension
		// travel.
		if(carScript.wheels.Length < 3 && !carScript.singleAxle){
			suspensionType = 0;
		}
	}
	
	void FixedUpdate (){
		fixedDelta = ControlScript.fixedDelta;
		skidding = false;
		// Clamped at zero because the append step checks for exactly zero.
		skidTimer = Mathf.Max(0, skidTimer-fixedDelta);
		if(!wheelCol.isGrounded){
			airTime += fixedDelta;
		}
		else{
			airTime = 0;
		}
		WheelHit tireHit;
		// The return value is not checked; the hit's point, normal and collider are only used for
		// marks after the airborne check has cleared skidding.
		wheelCol.GetGroundHit(out tireHit);
		
		forwardSkid = 0;
		
		// Below 1 rpm either way the model eases toward zero spin.
		if(Mathf.Abs(wheelCol.rpm) > 1){
			//Handbrake
			if(!wheelScript.ebrake || (!carScript.ebrakeButton && wheelScript.ebrake)){
				//If the wheels are spinning faster than the power of the motor, apply extra torque
				if(Mathf.Abs(wheelCol.rpm) > Mathf.Abs(wheelCol.motorTorque)){
					// Spin follows the collider's rpm with the sign flipped; the factor
					// fixedDelta*(5-fixedDelta*4) is 1 at fixedDelta 1 and 1.5 at 0.5, so rpm 415
					// at fixedDelta 1 gives wheelLerp -20.
					wheelLerp = -wheelCol.rpm/20.75f*(fixedDelta*(5-fixedDelta*4));
					wheelLerpAmount = 0.5f;
					forwardSkid = 0;
				}
				//If the car is trying to accelerate from a near stop (sliding)
				else{
					// Forward motion must dominate (side speed under half of forward speed), and a
					// driven wheel must be pushed against its roll: rolling backward with drive >
					// 0, or rolling forward in manual reverse gear.
					if(((Mathf.Abs(carScript.sideSpeed) < Mathf.Abs(carScript.forwardSpeed)*0.5) && ((carScript.forwardSpeed < 0 &&
						 carScript.drive > 0 && wheelScript.driven) || (carScript.forwardSpeed > 0 && carScript.drive > 0 && 
						 carScript.gear == -1 && !carScript.autoShift && wheelScript.driven)))){
						// Torque is divided by 5 times the absolute gear (1 with autoShift) and
						// throttle is halved, e.g. motorTorque 100, gear 2, accelConstant 1,
						// fixedDelta 1 gives -100/10*0.5 = -5.
						wheelLerp = -wheelCol.motorTorque/(5*(carScript.autoShift ? 1 : Mathf.Abs(carScript.gear)))*Mathf.Abs(carScript.accelConstant*0.5f)*(fixedDelta*(5-fixedDelta*4));
						wheelLerpAmount = 0.1f;
						if(Mathf.Abs(carScript.accelConstant) > 0.5 && wheelScript.driven){
							// Above half throttle a driven wheel skids forward from 0 to 10, e.g.
							// accelConstant 0.8 gives 20*0.3 = 6.
							forwardSkid = 20*Mathf.Clamp(Mathf.Abs(carScript.accelConstant)-0.5f, 0, 0.5f);
						}
					}
					//Just apply regular torque
					else if(wheelCol.isGrounded){
						// Same as above but with a divisor of 3 and full throttle, and only while
						// grounded; when airborne, wheelLerp keeps its last value.
						wheelLerp = -wheelCol.motorTorque/(3*(carScript.autoShift ? 1 : Mathf.Abs(carScript.gear)))*Mathf.Abs(carScript.accelConstant)*(fixedDelta*(5-fixedDelta*4));
						wheelLerpAmount = 0.1f;
						if(Mathf.Abs(carScript.accelConstant) > 0.5 && wheelScript.driven){
							forwardSkid = 20*Mathf.Clamp(Mathf.Abs(carScript.accelConstant)-0.5f, 0, 0.5f);
						}
					}
				}
			}
			else{
				wheelLerp = 0;
				wheelLerpAmount = 0.5f;
			}
		}
		else{
			wheelLerp = 0;
			wheelLerpAmount = 0.5f;
		}
		
		//If the car is accelerating while not touching the ground (pulling wheelies)
		if(wheelScript.driven && !wheelCol.isGrounded){
			if(!wheelScript.ebrake || (!carScript.ebrakeButton && wheelScript.ebrake)){
				// An airborne driven wheel spins at the throttle value (sign taken from the gear
				// in manual) whenever that exceeds the computed spin.
				wheelLerp = Mathf.Abs(carScript.accelConstant) > Mathf.Abs(wheelLerp) ? carScript.accelConstant * (carScript.autoShift ? 1.0f : Mathf.Sign(carScript.gear)) : wheelLerp;
				wheelLerpAmount = 0.5f;
			}
		}
		
		//car is ebraking
		if(carScript.ebrakeButton && wheelScript.ebrake && Mathf.Abs(carScript.forwardSpeed) > 0.01){
			// Handbrake skid grows with forward speed and is capped at 10.
			forwardSkid = Mathf.Clamp(Mathf.Abs(carScript.forwardSpeed), 0, 10);
		}
		
		//Water friction
		if(carScript.inWater && !wheelCol.isGrounded){
			// Airborne in water, an undriven wheel or a driven one with no throttle or ignition
			// eases to zero spin at the slow rate 0.01.
			if((((carScript.accelInput == 0) || !carScript.ignition) && wheelScript.driven) || !wheelScript.driven){
				if(!wheelScript.ebrake || (!carScript.ebrakeButton && wheelScript.ebrake)){
					wheelLerp = 0;
					wheelLerpAmount = 0.01f;
				}
			}
		}
		
		// The blend weight is wheelLerpAmount*fixedDelta, e.g. 0.5 at fixedDelta 1 moves halfway
		// toward the target each step.
		wheelRot = Mathf.Lerp(wheelRot, wheelLerp, wheelLerpAmount * fixedDelta);
		transform.Rotate(0, 0, wheelRot*fixedDelta);

		// Steering is copied onto the model only after spawnTime exceeds 50.
		if(carScript.spawnTime > 50){
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, wheelCol.steerAngle - steerDelta * (wheelScript.invert ? 1 : -1), transform.localEulerAngles.z);
		}
		
		//Brake skid
		if(wheelCol.brakeTorque > 70*carScript.brake){
			if(carScript.wheels.Length > 2 || carScript.singleAxle){
				if(car.rigidbody.velocity.magnitude > 0.5){
					forwardSkid = Mathf.Min(wheelCol.brakeTorque*0.1f, 10);
				}
			}
		}
		
		//Override forwardSkid with carScript.slip, if it should be higher
		if(carScript.slip > 0 && wheelScript.driven){
			forwardSkid = carScript.slip;
		}
		
		//If skidding
		if(Mathf.Abs(tireHit.sidewaysSlip) > 1 || forwardSkid > 0){
			// Target is sideways slip (capped at 10) times 0.05, halved to 0.025 when forwardSkid
			// is nonzero, plus forwardSkid times 0.05, halved when rounded sideways slip is
			// nonzero; sideways 4 alone gives 0.2, sideways 4 with forwardSkid 6 gives 0.1+0.15 =
			// 0.25.
			slip = Mathf.Lerp(slip, (Mathf.Clamp(Mathf.Abs(tireHit.sidewaysSlip), 0, 10)*(0.05f-0.025f*Mathf.Abs(System.Math.Sign(forwardSkid)))) + (forwardSkid*(0.05f-0.025f*Mathf.Abs(System.Math.Sign(Mathf.RoundToInt(tireHit.sidewaysSlip))))), 0.1f * fixedDelta);
		}
		else{
			slip = Mathf.Lerp(slip, 0, 0.1f * fixedDelta);
		}
		
		if(slip > 0.01f){
			skidding = true;
		}
		
		if((!wheelCol.isGrounded || !doesSkid)){
			skidding = false;
			if(screech){
				screech.enabled = false;
			}
		}
		else{
			screech.enabled = true;
		}

		// A new cross-section is added only when the segment timer has run out.
		if(skidding && skidTimer == 0){
			//Dirt dot
			dirDot = Mathf.Max((popped ? 0.3f : 0.7f), Mathf.Abs(Vector3.Dot(car.rigidbody.velocity.normalized, wheelCol.transform.forward)));
			normDir = carScript.norm.transform.TransformDirection(new Vector3(carScript.sideSpeed, 0, carScript.forwardSpeed));
			//Screech
			if(!screech.isPlaying){
				screech.Play ();
				// Playback starts at a random point in the clip.
				screech.time = Random.Range(0f, screech.clip.length);
			}
			// Capping slip at 0.5 keeps the volume target slip*2 at most 1 and the pitch target in
			// 0.5..1.5.
			slip = Mathf.Clamp(slip, 0, 0.5f);
			screech.enabled = true;
			screech.volume = Mathf.Lerp(screech.volume, slip*2, Mathf.Max(0.1f, slip)*fixedDelta)*Mathf.Max(0.3f, carScript.volumeFactor*0.9f);
			targetPitch = Mathf.Lerp (targetPitch, 0.5f+slip*2.0f, 0.1f * fixedDelta);
			screech.pitch = targetPitch*Time.timeScale;
			
			// A new mark starts at the bottom of the wheel and is parented to the hit collider so
			// it moves with that surface; material, clip and width follow the popped state.
			if(!curMark){
				curTireObj = tireHit.collider.transform;
				curMark = Instantiate(ControlScript.tireMark, wheelCol.transform.position+wheelCol.transform.up*-wheelCol.radius, Quaternion.identity) as Transform;
				curMark.parent = curTireObj;
				curMarkScript = curMark.GetComponent<TireMarkScript>();
				curMarkMesh = curMark.GetComponent<MeshFilter>();
				if(popped){
					curMark.renderer.material = curMarkScript.rimMaterial;
					screech.clip = rimScrape;
					width = wheelScript.rimWidth;
				}
				else{
					curMarkScript.isSmooth = isSmooth;
					screech.clip = screechClip;
					width = wheelScript.width;
				}
				// Each mark gets its own Mesh, so ending one mark leaves its geometry with that
				// mark's object.
				curMarkMesh.mesh = new Mesh();
				tireMesh = curMarkMesh.mesh;
				tireVerts = new List<Vector3>();
				tireuv = new List<Vector2>();
				tireCol = new List<Color>();
				
				normQuat = curMark.InverseTransformDirection(Quaternion.AngleAxis(90, tireHit.normal)*normDir.normalized).normalized;
				
				// The first pair is the contact point lifted 0.02 along the normal and pushed out
				// by plus and minus width*dirDot; no triangles exist until the second pair.
				tireVerts.Add(carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + tireHit.normal*0.02f) + normQuat*width*dirDot);
				tireVerts.Add(carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + tireHit.normal*0.02f) + normQuat*-width*dirDot);
				tireuv.Add(new Vector2(0, 0));
				tireuv.Add(new Vector2(1, 1));
				tireCol.Add(new Color(255, 255, 255, slip));
				tireCol.Add(new Color(255, 255, 255, slip));
				curuv = true;
			}
			else{
				normQuat = curMark.InverseTransformDirection(Quaternion.AngleAxis(90, tireHit.normal)*normDir.normalized).normalized;
				// A clip that no longer matches the popped state ends this mark so the next one
				// starts with the right material and sound.
				if((popped && screech.clip != rimScrape) || (!popped && screech.clip == rimScrape)){
					skidding = false;
				}
				// The mark also ends when the wheel moves onto another collider or the pair count
				// passes max(tireMarkLength, 30)*10.
				if(curTireObj != tireHit.collider.transform || tireVerts.Count*0.5 > Mathf.Max(ControlScript.tireMarkLength, 30)*10){
					skidding = false;
				}
				// Buffers are reloaded from the mesh because the step below also writes moved
				// vertices to it.
				tireVerts = tireMesh.vertices.ToList();
				tireTris = tireMesh.triangles.ToList();
				tireuv = tireMesh.uv.ToList();
				tireCol = tireMesh.colors.ToList();
				tireVerts.Add(carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + tireHit.normal*0.02f) + normQuat*width*dirDot);
				tireVerts.Add(carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + tireHit.normal*0.02f) + normQuat*-width*dirDot);
				// Two triangles join the previous pair (Count-4, Count-3) to the new one (Count-2,
				// Count-1); with four vertices this adds (2,0,1) and (2,1,3).
				tireTris.Add(tireVerts.Count-2);
				tireTris.Add(tireVerts.Count-4);
				tireTris.Add(tireVerts.Count-3);
				tireTris.Add(tireVerts.Count-2);
				tireTris.Add(tireVerts.Count-3);
				tireTris.Add(tireVerts.Count-1);
				if(!curuv){
					tireuv.Add(new Vector2(0, 0));
					tireuv.Add(new Vector2(1, 1));
					curuv = true;
				}
				else{
					tireuv.Add(new Vector2(0, 1));
					tireuv.Add(new Vector2(1, 0));
					curuv = false;
				}
				tireCol.Add(new Color(255, 255, 255, slip));
				tireCol.Add(new Color(255, 255, 255, slip));
				// Fading starts once the pair count passes max(tireMarkLength, 30) minus 10; with
				// a length of 30 that is more than 20 pairs.
				if(tireVerts.Count*0.5f > Mathf.Max(ControlScript.tireMarkLength, 30)-10){
					fading = true;
				}
				// Caps the alpha of the 22 colors from alphaLength onward, two per pair, rising
				// from 0 to 0.45 so the oldest end of the strip fades in from invisible.
				if(fading){
					tireCol[alphaLength+0]	= new Color(255, 255, 255, Mathf.Min(0f,  tireCol[alphaLength+0].a));
					tireCol[alphaLength+1]	= new Color(255, 255, 255, Mathf.Min(0f,  tireCol[alphaLength+1].a)); 
					tireCol[alphaLength+2]	= new Color(255, 255, 255, Mathf.Min(0.01f,   tireCol[alphaLength+2].a)); 
					tireCol[alphaLength+3]	= new Color(255, 255, 255, Mathf.Min(0.01f,   tireCol[alphaLength+3].a)); 
					tireCol[alphaLength+4]	= new Color(255, 255, 255, Mathf.Min(0.05f,   tireCol[alphaLength+4].a)); 
					tireCol[alphaLength+5]	= new Color(255, 255, 255, Mathf.Min(0.05f,   tireCol[alphaLength+5].a)); 
					tireCol[alphaLength+6]	= new Color(255, 255, 255, Mathf.Min(0.1f,    tireCol[alphaLength+6].a)); 
					tireCol[alphaLength+7]	= new Color(255, 255, 255, Mathf.Min(0.1f,    tireCol[alphaLength+7].a)); 
					tireCol[alphaLength+8]	= new Color(255, 255, 255, Mathf.Min(0.15f,   tireCol[alphaLength+8].a)); 
					tireCol[alphaLength+9]	= new Color(255, 255, 255, Mathf.Min(0.15f,   tireCol[alphaLength+9].a)); 
					tireCol[alphaLength+10]	= new Color(255, 255, 255, Mathf.Min(0.2f,    tireCol[alphaLength+10].a));
					tireCol[alphaLength+11]	= new Color(255, 255, 255, Mathf.Min(0.2f,    tireCol[alphaLength+11].a));
					tireCol[alphaLength+12]	= new Color(255, 255, 255, Mathf.Min(0.25f,   tireCol[alphaLength+12].a));
					tireCol[alphaLength+13]	= new Color(255, 255, 255, Mathf.Min(0.25f,   tireCol[alphaLength+13].a));
					tireCol[alphaLength+14]	= new Color(255, 255, 255, Mathf.Min(0.3f,    tireCol[alphaLength+14].a));
					tireCol[alphaLength+15]	= new Color(255, 255, 255, Mathf.Min(0.3f,    tireCol[alphaLength+15].a));
					tireCol[alphaLength+16]	= new Color(255, 255, 255, Mathf.Min(0.35f,   tireCol[alphaLength+16].a));
					tireCol[alphaLength+17]	= new Color(255, 255, 255, Mathf.Min(0.35f,   tireCol[alphaLength+17].a));
					tireCol[alphaLength+18]	= new Color(255, 255, 255, Mathf.Min(0.4f,    tireCol[alphaLength+18].a));
					tireCol[alphaLength+19]	= new Color(255, 255, 255, Mathf.Min(0.4f,    tireCol[alphaLength+19].a));
					tireCol[alphaLength+20]	= new Color(255, 255, 255, Mathf.Min(0.45f,   tireCol[alphaLength+20].a));
					tireCol[alphaLength+21]	= new Color(255, 255, 255, Mathf.Min(0.45f,   tireCol[alphaLength+21].a));
				}
				// Past the length limit the oldest quad's six indices are removed and the fade
				// window moves one pair; its vertices stay in the mesh but are no longer drawn.
				if(tireVerts.Count*0.5f > Mathf.Max(ControlScript.tireMarkLength, 30)){
					tireTris.RemoveAt(0);
					tireTris.RemoveAt(0);
					tireTris.RemoveAt(0);
					tireTris.RemoveAt(0);
					tireTris.RemoveAt(0);
					tireTris.RemoveAt(0);
					alphaLength += 2;
				}
			}
			// Vertices are assigned before triangles so the new indices refer to existing
			// vertices; any exception is discarded and the timer is then not reset, so the next
			// step tries again.
			if(tireVerts.Count > 0){
				try{
					tireMesh.vertices = tireVerts.ToArray();
					tireMesh.triangles = tireTris.ToArray();
					tireMesh.uv = tireuv.ToArray();
					tireMesh.colors = tireCol.ToArray();
					tireMesh.RecalculateNormals();
					skidTimer = ControlScript.tireMarkQuality;
				}
				catch{
					
				}
			}
		}//end of skidding creation
		
		//Sidekick, moves the end of the tire mark to the current contact point between mark updates
		if(skidding && skidTimer > 0 && tireVerts.Count > 2 && wheelCol.isGrounded && curMark){
			tireMesh = curMarkMesh.mesh;
			tireVerts[tireVerts.Count-2] = carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + normDir*0.02f*fixedDelta + tireHit.normal*0.02f) + normQuat*width*dirDot;
			tireVerts[tireVerts.Count-1] = carScript.otherVelocity*0.01f*fixedDelta + curMark.InverseTransformPoint(tireHit.point + normDir*0.02f*fixedDelta + tireHit.normal*0.02f) + normQuat*-width*dirDot;
			tireMesh.vertices = tireVerts.ToArray();
			tireMesh.RecalculateNormals();
			tireMesh.RecalculateBounds();
		}
		
		//If not skidding anymore, clear the tire mark variables
		if(!skidding && curMark){
			// The mark is flagged done and the references are dropped, so the next skid creates a
			// new mark instead of extending this one.
			curMarkScript.done = true;
			curMark = null;
			curTireObj = null;
			tireMesh = null;
			tireVerts.Clear();
			tireTris.Clear();
			tireuv.Clear();
			tireCol.Clear();
			skidTimer = 0;
			curuv = false;
			alphaLength = 0;
			fading = false;
			screech.volume = 0;
			screech.enabled = false;
			screech.pitch = Time.timeScale;
			targetPitch = Time.timeScale;
			screech.Stop();
		}//Or clear them, even if a mark isn't assigned to this wheel
		else if(!skidding && !curMark && tireVerts.Count > 0){
			curTireObj = null;
			tireVerts.Clear();
			tireTris.Clear();
			tireuv.Clear();
			tireCol.Clear();
			skidTimer = 0;
			curuv = false;
			alphaLength = 0;
			fading = false;
			screech.volume = 0;
			screech.enabled = false;
			screech.pitch = Time.timeScale;
			targetPitch = Time.timeScale;
			screech.Stop();
		}
	}
	
	/// <summary>
	/// Runs each frame for visuals only, using ControlScript.delta rather than the physics step.
	/// </summary>
	void Update (){
		delta = ControlScript.delta;
		RaycastHit hit;
		WheelHit tireHit;
		Vector3 angleFix = transform.localEulerAngles;
		// Camber is applied as the local x angle each frame, keeping y from steering and z from
		// spin.
		angleFix.Set(wheelScript.camber, transform.localEulerAngles.y, transform.localEulerAngles.z);
		transform.localEulerAngles = angleFix;
		Ray ray = new Ray(wheelCol.transform.position, -wheelCol.transform.up);
		if(wheelCol.GetGroundHit(out tireHit)){
			// A surface tagged Spikes pops the tire once, only if a tire model is assigned.
			if(tireHit.collider.transform.tag == "Spikes" && !popped && tire){
				PopTire();
			}
			// Only the hit collider is raycast, up to suspension plus radius; local y becomes
			// -(distance - radius) capped at 0, so radius 0.4 and distance 0.6 give -0.2, and
			// distance 0.3 gives 0.
			if(tireHit.collider.Raycast(ray, out hit, wheelCol.suspensionDistance+wheelCol.radius)){
				Vector3 posFix = transform.localPosition;
				posFix.Set(transform.localPosition.x, Mathf.Min(0, -(hit.distance - wheelCol.radius)), transform.localPosition.z);			
				transform.localPosition = posFix;
			}
			if(spark){
				if(popped && skidding && (Mathf.Abs(carScript.forwardSpeed) > 0 || Mathf.Abs(carScript.sideSpeed) > 0)){
					sparkPos = tireHit.point;
					sparkRot = Quaternion.LookRotation((carScript.otherVelocity.normalized+carScript.norm.TransformDirection(new Vector3(carScript.sideSpeed, 0, carScript.forwardSpeed)).normalized), wheelCol.transform.up);
					// Lifetime and rate follow screech volume and forward speed: volume 0.5 at
					// speed 20 gives lifetime 1 and rate max(30, 100) = 100.
					spark.startLifetime = screech.volume*Mathf.Min(2, Mathf.Abs(carScript.forwardSpeed*0.1f));
					spark.emissionRate = Mathf.Max(30, 200f*screech.volume*Mathf.Min(1, Mathf.Abs(carScript.forwardSpeed*0.1f)));
					if(!spark.isPlaying){
						spark.Play();
					}
				}
				else if(!spark.isStopped){
					spark.Stop();
					spark.Clear();
				}
			}
		}
		else{
			Vector3 posFix = transform.localPosition;
			// Airborne, the model eases toward full droop at -suspensionDistance at rate
			// 0.05*delta.
			posFix.Set(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, -wheelCol.suspensionDistance, 0.05f*delta), transform.localPosition.z);
			transform.localPosition = posFix;
			if(spark && !spark.isStopped){
				spark.Stop();
			}
		}
		
		//camber
		switch(suspensionType){
		case 1:
			wheelScript.camber = (wheelCol.suspensionDistance-transform.localPosition.y)*(40+camberFactor)-(20+camberFactor);
		break;
		case 2:
			wheelScript.camber = (wheelCol.suspensionDistance-transform.localPosition.y)*-30+15;
		break;
		}
		
		// The wide collider tracks the model's height; the vertical collider is offset by sin and
		// cos of camber times half its height so it tilts with the wheel, and the second set reads
		// the x just written.
		if(wheelScript.wideCol && wheelScript.vertCol){
			Vector3 size1 = wheelScript.wideCol.transform.localPosition;
			size1.Set(wheelScript.wideCol.transform.localPosition.x, transform.localPosition.y, wheelScript.wideCol.transform.localPosition.z);
			wheelScript.wideCol.transform.localPosition = size1;
			
			Vector3 size2 = wheelScript.vertCol.transform.localPosition;
			size2.Set(transform.localPosition.x-Mathf.Sin(wheelScript.camber*Mathf.Deg2Rad)*(wheelScript.vertCol.height*0.5f), wheelScript.vertCol.transform.localPosition.y, wheelScript.vertCol.transform.localPosition.z);
			wheelScript.vertCol.transform.localPosition = size2;
			
			Vector3 size3 = wheelScript.vertCol.transform.localPosition;
			size3.Set(wheelScript.vertCol.transform.localPosition.x, transform.localPosition.y+Mathf.Cos(wheelScript.camber*Mathf.Deg2Rad)*(wheelScript.vertCol.height*0.5f), wheelScript.vertCol.transform.localPosition.z);
			wheelScript.vertCol.transform.localPosition = size3;
		}
		
		// The landing sound needs a grounded transition after a long airtime; volume is velMag*0.1
		// clamped to 0..1 times 0.7, and pitch is taken before volumeFactor, so velMag 5 gives
		// volume 0.35 and pitch 0.74.
		if(wheelCol.isGrounded && !wasGrounded && hitSnd && airTime > 50){
			if(popped){
				hitSnd.clip = rimSnd;
			}
			else{
				hitSnd.clip = tireSnd[Random.Range(0, tireSnd.Length)];			
			}
			hitSnd.Play();
			hitSnd.volume = Mathf.Clamp01(carScript.velMag*0.1f)*0.7f;
			hitSnd.pitch = (0.6f+hitSnd.volume*0.4f)*Time.timeScale;
			hitSnd.volume *= carScript.volumeFactor;
		}
		wasGrounded = wheelCol.isGrounded;
	}
	
	/// <summary>
	/// Requires a tire model and a pop sound; it shrinks the collider radius, resizes the helper
	/// colliders from their WheelEnhance popped values, calls Create after the new sizes are set,
	/// zeroes bounciness, drops grip to 0.4 and hides the tire.
	/// </summary>
	void PopTire (){
		if(!popped && tire && popSound){
			popped = true;
			wheelCol.radius = poppedRadius;
			if(wheelScript.wideCol && wheelScript.vertCol){
				wheelScript.wideCol.height = wideEnhance.poppedHeight;
				wheelScript.vertCol.height = vertEnhance.poppedHeight;
				wheelScript.wideCol.radius = wideEnhance.poppedRadius;
				wheelScript.vertCol.radius = vertEnhance.poppedRadius;
				
				Vector3 posFix = wheelScript.vertCol.transform.localPosition;
				posFix.Set(wheelScript.vertCol.transform.localPosition.x, poppedRadius*0.5f, wheelScript.vertCol.transform.localPosition.z);
				wheelScript.vertCol.transform.localPosition = posFix;
				wideEnhance.Create();
				vertEnhance.Create();
				wideEnhance.mat.bounciness = 0;
				vertEnhance.mat.bounciness = 0;
			}
			wheelScript.grip = 0.4f;
			wheelScript.sideGrip = 0.4f;
			tire.gameObject.SetActive(false);
			//This fixed a strange skidmark bug (Skidmarks that follow the car, dependant upon turning direction.)
			skidding = false;
			popSound.Play();
			popSound.pitch = Time.timeScale;
			popSound.volume = carScript.volumeFactor;
		}
	}
	
	/// <summary>
	/// Reverses PopTire from stored initial values: wide collider height becomes twice the radius,
	/// vertical height one radius centred at half radius, bounciness 0.5 and grip restored; it does
	/// nothing unless the tire is popped and a tire model exists.
	/// </summary>
	void FixTire (){
		if(popped && tire){
			popped = false;
			wheelCol.radius = wheelScript.initialRadius;
			if(wheelScript.wideCol && wheelScript.vertCol){
				wheelScript.wideCol.radius = wheelScript.width;
				wheelScript.vertCol.radius = wheelScript.width;
				wheelScript.wideCol.height = wheelCol.radius*2;
				wheelScript.vertCol.height = wheelCol.radius;
				
				Vector3 posFix = wheelScript.vertCol.transform.localPosition;
				posFix.Set(wheelScript.vertCol.transform.localPosition.x, wheelCol.radius*0.5f, wheelScript.vertCol.transform.localPosition.z);
				wheelScript.vertCol.transform.localPosition = posFix;
				wideEnhance.Create();
				vertEnhance.Create();
				wideEnhance.mat.bounciness = 0.5f;
				vertEnhance.mat.bounciness = 0.5f;
			}
			wheelScript.grip = wheelScript.initialGrip;
			wheelScript.sideGrip = wheelScript.initialSideGrip;
			tire.gameObject.SetActive(true);
			//This fixed a strange skidmark bug (Skidmarks that follow the car, dependant upon turning direction.)
			skidding = false;
		}
	}
}
