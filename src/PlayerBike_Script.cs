/*
 * Drives the player's motorbike along an endless road. Each frame, Update turns rear-wheel rpm
 * into engine RPM, gear and engine sound, and applies motor and brake torque below the speed limit
 * held by GameControl. It then lets SteerBike steer, lean and animate from keyboard or tilt input.
 * Update also runs setTrack, which moves road segments ahead and has placeVehicles reposition
 * pooled traffic on them, and it spawns coin patterns by distance. Awake must build the pools
 * before Start finds the segments and Update uses them. Hitting specially named colliders calls
 * crashBike, which swaps in a ragdoll and destroys this script.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the per-frame driving state, fixed-size pools of traffic and coin objects, and the
/// track-cycle counters. Nearly every method reads the pooled fields, so they must be filled by
/// InitializeObjects before anything else uses them.
/// </summary>
[Serializable]
public class PlayerBike_Script : MonoBehaviour
{
    /// <summary>
    /// RearWheel alone receives motor torque and supplies the rpm used for engine and gear maths.
    /// FrontWheel carries steering and braking, and SteerBike derives the lean angle from its
    /// steerAngle.
    /// </summary>
    public WheelCollider FrontWheel;
	public WheelCollider RearWheel;
	
	/// <summary>
	/// Indexed by CurrentGear. Update divides EngineTorque by the selected entry and multiplies rpm
	/// by it, so the array needs at least one entry and nonzero values. ShiftGears moves
	/// CurrentGear to whichever index it picks.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear = 0;
	
	/// <summary>
	/// EngineTorque divided by the ratio and multiplied by 0.9 is the motor torque before the
	/// steering cuts and the final ×0.3. MaxEngineRPM and MinEngineRPM serve both as the gear-shift
	/// triggers and as the divisors for engine pitch and volume.
	/// </summary>
	public float EngineTorque = 1000.0f;
	public float MaxEngineRPM = 6000.0f;
	public float MinEngineRPM = 3000.0f;
	/// <summary>
	/// Half the rear wheel rpm times the current ratio, recomputed at the top of each Update before
	/// ShiftGears reads it.
	/// </summary>
	float EngineRPM;
    /// <summary>
    /// Velocity magnitude truncated to an int and written each Update. Because it is static, every
    /// instance and other classes see the one value, and crashBike reads it after this script's own
    /// Update has stopped.
    /// </summary>
    [NonSerialized]
	public static int CurrentSpeed;
	
	public AudioClip au_bikeSound;
	/// <summary>
	/// Played once by crashBike, which also makes it the AudioSource clip.
	/// </summary>
	public AudioClip au_crashSound;
	
	/// <summary>
	/// Track-cycle state for setTrack. currentTrack is the phase: 1 uses the Track2 segments, 2 the
	/// Track3 segments, 3 the Track4 segments. count is how many segment placements that phase has
	/// made; each phase switch resets it to 0, and the switching placement immediately raises it to
	/// 1.
	/// </summary>
	public int count=1;
	public int currentTrack = 1;
	/// <summary>
	/// Two segments per phase, looked up by name in Start. setTrack keeps one under the player,
	/// moves the other ahead, and hides segments of the other phases.
	/// </summary>
	GameObject Track2_1;
	GameObject Track2_2;
	GameObject Track3_1;
	GameObject Track3_2;
	GameObject Track4_1;
	GameObject Track4_2;
	
	/// <summary>
	/// Coin pool built in InitializeObjects; placeCoins positions and shows four to eight of them
	/// per pattern.
	/// </summary>
	Transform Coin1;
	Transform Coin2;
	Transform Coin3;
	Transform Coin4;
	Transform Coin5;
	Transform Coin6;
	Transform Coin7;
	Transform Coin8;
	
	/// <summary>
	/// Fourteen pooled cars, cabs and buses each, created inactive in InitializeObjects and moved
	/// by placeVehicles. Each transform has a matching AI script field below with the same number.
	/// </summary>
	Transform Car1;
	Transform Car2;
	Transform Car3;
	Transform Car4;
	Transform Car5;
	Transform Car6;
	Transform Car7;
	Transform Car8;
	Transform Car9;
	Transform Car10;
	Transform Car11;
	Transform Car12;
	Transform Car13;
	Transform Car14;
	
	Transform Cab1;
	Transform Cab2;
	Transform Cab3;
	Transform Cab4;
	Transform Cab5;
	Transform Cab6;
	Transform Cab7;
	Transform Cab8;
	Transform Cab9;
	Transform Cab10;
	Transform Cab11;
	Transform Cab12;
	Transform Cab13;
	Transform Cab14;
	
	Transform Bus1;
	Transform Bus2;
	Transform Bus3;
	Transform Bus4;
	Transform Bus5;
	Transform Bus6;
	Transform Bus7;
	Transform Bus8;
	Transform Bus9;
	Transform Bus10;
	Transform Bus11;
	Transform Bus12;
	Transform Bus13;
	Transform Bus14;
	
	/// <summary>
	/// AI components cached from the pooled vehicles so placeVehicles can call setPosition without
	/// a lookup. Cars use Car1AI_Script, cabs Car2AI_Script and buses BusAI_Script.
	/// </summary>
	Car1AI_Script Car1Script;
	Car1AI_Script Car2Script;
	Car1AI_Script Car3Script;
	Car1AI_Script Car4Script;
	Car1AI_Script Car5Script;
	Car1AI_Script Car6Script;
	Car1AI_Script Car7Script;
	Car1AI_Script Car8Script;
	Car1AI_Script Car9Script;
	Car1AI_Script Car10Script;
	Car1AI_Script Car11Script;
	Car1AI_Script Car12Script;
	Car1AI_Script Car13Script;
	Car1AI_Script Car14Script;
	Car2AI_Script Cab1Script;
	Car2AI_Script Cab2Script;
	Car2AI_Script Cab3Script;
	Car2AI_Script Cab4Script;
	Car2AI_Script Cab5Script;
	Car2AI_Script Cab6Script;
	Car2AI_Script Cab7Script;
	Car2AI_Script Cab8Script;
	Car2AI_Script Cab9Script;
	Car2AI_Script Cab10Script;
	Car2AI_Script Cab11Script;
	Car2AI_Script Cab12Script;
	Car2AI_Script Cab13Script;
	Car2AI_Script Cab14Script;
	BusAI_Script Bus1Script;
	BusAI_Script Bus2Script;
	BusAI_Script Bus3Script;
	BusAI_Script Bus4Script;
	BusAI_Script Bus5Script;
	BusAI_Script Bus6Script;
	BusAI_Script Bus7Script;
	BusAI_Script Bus8Script;
	BusAI_Script Bus9Script;
	BusAI_Script Bus10Script;
	BusAI_Script Bus11Script;
	BusAI_Script Bus12Script;
	BusAI_Script Bus13Script;
	BusAI_Script Bus14Script;
	
	/// <summary>
	/// Set in Start from the GameControl.PlayerBike name; it keeps its default if the name is none
	/// of the three handled there.
	/// </summary>
	public PlayerBikes PlayerBike;
	
	/// <summary>
	/// Last animation state set by animate, so clips start only when the steering direction
	/// changes.
	/// </summary>
	CharacterState state = CharacterState.Idle;
	
	/// <summary>
	/// Edge guards for setTrack. bridge2Created is set when the first segment of a pair triggers
	/// and bridge1Created when the second does, each clearing the other. This way, staying many
	/// frames inside a trigger window places a segment only once.
	/// </summary>
	bool bridge1Created = false;
	bool bridge2Created = false;
	
	/// <summary>
	/// World x of the three lane positions and the ground height for each vehicle kind, used by
	/// placeVehicles. A car, a cab and a bus in the same lane therefore sit at different heights.
	/// </summary>
	float PosRight = -14.89462f;
	float PosLeft = -34.79728f;
	float PosCenter = -24.27289f;
	float BusPosY = 2.752439f;
	float CarPosY = 0.8439095f;
	float CabPosY = 2.108275f;
	
	/// <summary>
	/// Prefabs cloned by InitializeObjects into the traffic and coin pools.
	/// </summary>
	public Transform CartoonCar;
	public Transform CartoonCab;
	public Transform CartoonBus;
    public Transform Coin;
    public bool created = false;
    /// <summary>
    /// Velocities captured every physics step by FixedUpdate, so crashBike can give the ragdoll the
    /// motion from just before the impact.
    /// </summary>
    Vector3 lastVel;
    Vector3 lastAngVel;
    /// <summary>
    /// Rider ragdoll chosen by bike and spawned inactive in Start; crashBike activates it.
    /// </summary>
    GameObject Ragdoll;
    public GameObject mainCamera;
    public CameraSmoothFollow cameraScript;
    /// <summary>
    /// PlayerScript is this same component, fetched in Start; wheelColliders is the component named
    /// WheelColliders. crashBike destroys both.
    /// </summary>
    public PlayerBike_Script PlayerScript;
    public Component wheelColliders;

    /// <summary>
    /// Distance bookkeeping for coins. startPosition is last frame's z truncated to int,
    /// DistanceCovered is the change since then, and disForCoins is the integer running total until
    /// a coin pattern is placed.
    /// </summary>
    int startPosition;
    float DistanceCovered;
    int disForCoins;
    /// <summary>
    /// X of Track2_1's RoadCollider, read once in Start; every coin pattern is offset from it.
    /// </summary>
    float bridgePos;

    /// <summary>
    /// Per-bike handling set in Start: the rigidbody centre-of-mass height, the base steering
    /// multiplier, and the lean factor SteerBike multiplies by the steer angle.
    /// </summary>
    float CenterOfMassValue;
    int steerSensitivity;
    int TiltRatio;
    /// <summary>
    /// Screen rectangle computed in Start from the screen size.
    /// </summary>
    Rect BrakeRect;

	/// <summary>
	/// Accelerometer smoothing. LowPassFilterFactor is the Lerp weight LowPassFilterAccelerometer
	/// uses on each call, and lowPassValue holds its running result.
	/// </summary>
	float AccelerometerUpdateInterval = 1.0f / 60.0f;
	float LowPassKernelWidthInSeconds = 15.0f;
	float LowPassFilterFactor;
	Vector3 lowPassValue = Vector3.zero; 

    /// <summary>
    /// Boost effect objects, shown while GameControl.isBoosted is true and hidden otherwise, set
    /// every Update.
    /// </summary>
    public GameObject boostL;
    public GameObject boostR;
    /// <summary>
    /// Renderers that FlameOn and FlameOff blink yellow, and that Update holds red while braking.
    /// </summary>
    public Transform[] Indicators;

    public float lowPassFactor;
    public bool init;

    /// <summary>
    /// Re-applies the field defaults in code. After construction, Unity overwrites serialized
    /// public fields such as EngineTorque, count and lowPassFactor with inspector values. Private
    /// fields like steerSensitivity, TiltRatio and the lane positions keep these values until Start
    /// changes some of them.
    /// </summary>
    public PlayerBike_Script()
    {
        float tiltValue = 9.7f;
        EngineTorque = 1000.0f;
        MaxEngineRPM = 6000.0f;
        MinEngineRPM = 3000.0f;
        count = 1;
        currentTrack = 1;
        state = CharacterState.Idle;
        PosRight = -14.89462f;
        PosLeft = -34.79728f;
        PosCenter = -24.27289f;
        BusPosY = 2.752439f;
        CarPosY = 0.8439095f;
        CabPosY = 2.108275f;
        steerSensitivity = 10;
        // (int)9.7f truncates to 9, the lean factor left in place for a bike name Start does not
        // recognise.
        TiltRatio = (int)tiltValue;
        AccelerometerUpdateInterval = 1.0f / 60.0f;
        LowPassKernelWidthInSeconds = 15.0f;
        // (1/60)/15 = 1/900 ≈ 0.0011, so each filter call moves lowPassValue about one
        // nine-hundredth of the way toward the current reading.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
        lowPassValue = Vector3.zero;
        lowPassFactor = 0.8f;
        init = true;
    }
    
    /// <summary>
    /// Builds the pools, then deactivates this object if its name is not the selected
    /// GameControl.PlayerBike, so only the chosen bike reaches Start and Update. InitializeObjects
    /// yields only at its end, so every pool object already exists when StartCoroutine returns. A
    /// bike that is deactivated here has therefore still created its own pools. The indicators
    /// start hidden.
    /// </summary>
    public virtual void Awake() 
    {
        StartCoroutine("InitializeObjects");
        if( gameObject.name != GameControl.PlayerBike )
        {
            gameObject.SetActive(false);
        }

        // AudioListener.pause is global, so the volume setting silences or restores all audio in
        // the scene, not just this bike.
        if (!GameControl.GetInstance().VolumeOn)
            AudioListener.pause = true;
        else
            AudioListener.pause = false;

        for (int i = 0; i < Indicators.Length; i++)
        {
            Indicators[i].GetComponent<Renderer>().enabled = false;
        }
	}
		
    /// <summary>
    /// Called by InvokeRepeating from Start at 0.5 s and every 1 s after. It tints the indicators
    /// yellow, shows them, and schedules FlameOff 0.5 s later, giving half a second on and half a
    /// second off. While GameGUI.isBreaked is true it does nothing, leaving the red brake display
    /// to Update.
    /// </summary>
    public virtual void FlameOn()
    {
        if (!GameGUI.isBreaked)
        {
            for (int i = 0; i < Indicators.Length; i++)
            {
                Indicators[i].GetComponent<Renderer>().material.SetColor("_TintColor", Color.yellow);
                Indicators[i].GetComponent<Renderer>().enabled = true;
            }
            StartCoroutine(FlameOff(0.5f)); 
        }
    }

    /// <summary>
    /// Waits the given seconds, then hides every indicator renderer whatever its colour.
    /// </summary>
    public virtual IEnumerator FlameOff(float waitForSec)
    {
        yield return new WaitForSeconds(waitForSec);
        for (int i = 0; i < Indicators.Length; i++)
        {
            Indicators[i].GetComponent<Renderer>().enabled = false;
        }
    } 
    
    /// <summary>
    /// Configures the chosen bike, finds the camera and the track segments, and records the
    /// starting z. GameObject.Find returns only active objects, so all six segments must be looked
    /// up before five of them are deactivated, which leaves Track2_1 as the only visible road.
    /// </summary>
    public virtual void Start() 
	{
        InvokeRepeating("FlameOn", 0.5f, 1);

        // Both the width and the height of the rectangle scale with Screen.width; its position
        // uses 10% of the width and 20% of the height.
        BrakeRect = new Rect(Screen.width * 0.1f, Screen.height * 0.2f, 0.7f * Screen.width, 0.4f * Screen.width);
        
		// Each known bike sets the speed limits in GameControl, its handling values and its own
		// ragdoll prefab. With any other name, Ragdoll stays unassigned and the constructor's
		// steerSensitivity 10 and TiltRatio 9 apply.
		if(GameControl.PlayerBike == "GangBike")
		{
			GameControl.GetInstance().SetSpeedLimits(70, 150);
			PlayerBike = PlayerBikes.GANGBIKE;
			CenterOfMassValue = 0;
			steerSensitivity = 1;
			TiltRatio = 5;
			// The ragdoll is spawned once per run at the origin from a Resources prefab and stays
			// inactive until crashBike.
			Ragdoll = (GameObject)Instantiate(Resources.Load("OutLawBikerRagdoll"), Vector3.zero, Quaternion.identity);
			Ragdoll.SetActive(false);
		}
		else if(GameControl.PlayerBike == "SuperBike")
		{
			GameControl.GetInstance().SetSpeedLimits(80, 150);
			PlayerBike = PlayerBikes.SUPERBIKE;
			CenterOfMassValue = 0;
			steerSensitivity = 2;
			TiltRatio = 10;
			Ragdoll = (GameObject)Instantiate(Resources.Load("SuperRiderRagdoll"), Vector3.zero, Quaternion.identity);
			Ragdoll.SetActive(false);
		}
		else if(GameControl.PlayerBike == "DirtBike")
		{
			GameControl.GetInstance().SetSpeedLimits(80, 160);
			PlayerBike = PlayerBikes.DIRTBIKE;
			CenterOfMassValue = 0;
			steerSensitivity = 1;
			TiltRatio = 6;
			Ragdoll = (GameObject)Instantiate(Resources.Load("CowboyRagdoll"), Vector3.zero, Quaternion.identity);
			Ragdoll.SetActive(false);
		}
		
		// The camera is found by the name Camera. crashBike later detaches it and points its
		// CameraSmoothFollow at the ragdoll.
		mainCamera = GameObject.Find("Camera");
        cameraScript = (CameraSmoothFollow)mainCamera.transform.GetComponent("CameraSmoothFollow");
		
		PlayerScript = (PlayerBike_Script)this.transform.GetComponent("PlayerBike_Script");
		wheelColliders = this.transform.GetComponent("WheelColliders");
        // Centre of mass at local (0, CenterOfMassValue, 0); all three bikes use 0.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0.0f, CenterOfMassValue, 0.0f);

        Track2_1 = GameObject.Find("Track2_1");
        Track2_2 = GameObject.Find("Track2_2");
        Track3_1 = GameObject.Find("Track3_1");
        Track3_2 = GameObject.Find("Track3_2");
        Track4_1 = GameObject.Find("Track4_1");
        Track4_2 = GameObject.Find("Track4_2");

        Track2_2.SetActive(false);
        Track3_1.SetActive(false);
        Track3_2.SetActive(false);
        Track4_1.SetActive(false);
        Track4_2.SetActive(false);

        // Truncated to int so that the distance sums in Update add up to whole units; see the
        // worked example there.
        startPosition = (int)transform.position.z;

        // Track2_1 has not been moved yet, so this is the road collider x at load time. setTrack
        // only changes the z of segments, so the same x serves coins on every later segment.
        GameObject bridge = GameObject.Find("Track2_1");
        bridgePos = bridge.transform.Find("Colliders").transform.Find("RoadCollider").transform.position.x;

        // Clears the crash flag that OnCollisionEnter sets.
        GameControl.GetInstance().isCrashed = false;

		// Seeds the filter with the current tilt, so the first steering readings measure change
		// from the device's starting orientation rather than from zero.
		lowPassValue = Input.acceleration;

	}

	/// <summary>
	/// Moves lowPassValue 1/900 of the way toward the current accelerometer reading and returns it.
	/// SteerBike calls it once per frame while tilt is non-zero and subtracts the result from the
	/// raw reading, leaving tilt relative to a slowly drifting baseline. Example: baseline x 0.20
	/// and reading 0.50 give a new baseline ≈ 0.2003 and a steer value ≈ 0.30.
	/// </summary>
	public virtual Vector3 LowPassFilterAccelerometer()
	{
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, this.LowPassFilterFactor);
        return lowPassValue;
	}

    /// <summary>
    /// Returns factor × target + (1 − factor) × buffer on each axis; with init true the buffer is
    /// first replaced by the target, so the output equals the target. Example with factor 0.8,
    /// target x 1.0, buffer x 0.5 and init false: 0.8 + 0.1 = 0.9. Vector3 is a struct passed by
    /// value, so a caller keeping a running filter must store the returned value and pass it back.
    /// </summary>
    public virtual Vector3 lowPassFilter(Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init)
    {
        Vector3 out_value = new Vector3();

        if (init)
            intermediateValueBuf = targetValue;

        out_value.x = (targetValue.x * factor) + (intermediateValueBuf.x * (1.0f - factor));
        out_value.y = (targetValue.y * factor) + (intermediateValueBuf.y * (1.0f - factor));
        out_value.z = (targetValue.z * factor) + (intermediateValueBuf.z * (1.0f - factor));

        intermediateValueBuf = out_value;
        return out_value;
    }
	
    /// <summary>
    /// Runs the per-frame loop in a fixed order: engine RPM and gear, engine sound, speed, brakes
    /// and motor torque, boost effects, steering, track cycling, coin spawning and score. SteerBike
    /// must follow the torque assignment because it multiplies RearWheel.motorTorque in place.
    /// </summary>
    public virtual void Update() 
	{
		// Example: a rear wheel at 1000 rpm with ratio 3 gives 1500. ShiftGears reads this value,
		// so it must be computed first.
		EngineRPM = (RearWheel.rpm / 2) * GearRatio[CurrentGear];

		ShiftGears();
		
		// Pitch grows from 1 at standstill. At EngineRPM 3000 and MaxEngineRPM 6000, pitch is 1.5
		// and volume is 3000/3000 + 0.4 = 1.4; pitch is then capped at 2.
		GetComponent<AudioSource>().pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
		GetComponent<AudioSource>().volume = Mathf.Abs(EngineRPM / MinEngineRPM) + 0.4f;
		
		if(GetComponent<AudioSource>().pitch > 2.0f)
			GetComponent<AudioSource>().pitch = 2.0f;
			
        // Truncation means any speed below 1 reads 0 and 1.9 reads 1; the score test at the end
        // needs more than 1.
        CurrentSpeed = (int)GetComponent<Rigidbody>().velocity.magnitude;

        // With 0.9, the first branch below runs whenever CurrentSpeed is under GameControl's
        // Speed. At or above that limit, the final else runs, clearing drag and leaving
        // motorTorque at its previous value.
        float acceleration = 0.9f;              //store the acceleration value

        // set the default brake torque to 0
        FrontWheel.brakeTorque = 0;

		// While the GUI brake flag is set, the engine sound is recomputed with a base volume of
		// 0.2 instead of 0.4, the front wheel gets 100 brake torque, and the indicators are tinted
		// red and shown every frame.
		if(GameGUI.isBreaked == true)
		{
			GetComponent<AudioSource>().pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
			GetComponent<AudioSource>().volume = Mathf.Abs(EngineRPM / MinEngineRPM) + 0.2f;
            FrontWheel.brakeTorque = 100;
            for (int i = 0; i < Indicators.Length; i++)
            {
                Indicators[i].GetComponent<Renderer>().material.SetColor("_TintColor", Color.red);
                Indicators[i].GetComponent<Renderer>().enabled = true;
            }
		}
		else
		    FrontWheel.brakeTorque = 0;
 
        // if speed limit has not reached, increase the speed incrementally
		if(acceleration > 0 && CurrentSpeed < GameControl.GetInstance().Speed)        
		{			
            if (GameControl.isBoosted)
            {
                FrontWheel.brakeTorque = 0;
                RearWheel.brakeTorque = 0;
            }
            else
            {
                FrontWheel.brakeTorque = 0;
                RearWheel.brakeTorque = 0;
            }

			// Example: EngineTorque 1000, ratio 2 and throttle 0.9 give 450 before the SteerBike
			// cuts. When this line is skipped at the speed limit, SteerBike keeps scaling the
			// retained torque by 0.3 each frame, so with no steering input it decays 450 → 135 →
			// 40.5.
			RearWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * acceleration;
		}
		else if(acceleration < 0) 										// decrease the speed 
        {
            RearWheel.motorTorque = 0;
            FrontWheel.brakeTorque = 200;
        }
        else if (acceleration == 0)
        {
            GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 1050;     //else if no speed, add to drag 
        }
        else                                            //else release the drag
            GetComponent<Rigidbody>().drag = 0;

		// SetActiveRecursively toggles each boost object and its children every frame to match
		// GameControl.isBoosted.
		if(GameControl.isBoosted)
		{
			boostL.SetActiveRecursively(true);
			boostR.SetActiveRecursively(true);
		}
		else
		{
			boostL.SetActiveRecursively(false);
			boostR.SetActiveRecursively(false);
		}
		
		// While the pause dialog is up, steering is skipped, and with it the ×0.3 torque scaling
		// and the rider animation.
		if(!GameGUI.PauseDialog)
		SteerBike();
		
		// setTrack does not yield before its work, so StartCoroutine runs all its checks within
		// this call; a new one is started every frame.
		StartCoroutine( setTrack() );
        
        // startPosition holds last frame's z truncated to int, and disForCoins is truncated after
        // each addition. For forward motion at positive z, the increments therefore add up to the
        // change in whole units of z. Example: z moving from 100.7 to 101.2 gives startPosition
        // 100 and DistanceCovered 1.2, and adds 1, which is 101 − 100.
        DistanceCovered = transform.position.z - startPosition;
        disForCoins = (int)(disForCoins + DistanceCovered);
        // A new threshold from 600 to 799 is drawn every frame (the int overload excludes 800). A
        // pattern spawns on the first frame the total exceeds that frame's draw, and the total
        // then restarts at 0.
        int coinThreshold = UnityEngine.Random.Range(600, 800);
        if (disForCoins > coinThreshold)
        {
            disForCoins = 0;
            // placeCoins receives the bike's current position; its patterns start 400 units ahead
            // of it.
            StartCoroutine("placeCoins", transform.position);
        }
        startPosition = (int)transform.position.z;
        
        // While moving faster than 1 with Time.timeScale exactly 1, the score rises each frame by
        // 1, or by 21 when boosted, so points scale with frame rate. Nothing is added when time is
        // scaled, for example paused at 0.
        if (CurrentSpeed > 1 && !GameControl.isBoosted && Time.timeScale == 1)
            GameControl.GetInstance().AddScore(1);
        else if (CurrentSpeed > 1 && GameControl.isBoosted && Time.timeScale == 1)
            GameControl.GetInstance().AddScore(21);

    }
	
    /// <summary>
    /// Stores the rigidbody's velocity and angular velocity each physics step, so crashBike can use
    /// values from before the collision response.
    /// </summary>
    public virtual void FixedUpdate()
    {
        lastVel = GetComponent<Rigidbody>().velocity;
        lastAngVel = GetComponent<Rigidbody>().angularVelocity;
    }

    /// <summary>
    /// Crashes when a contact's other collider is named SideCollider1, SideCollider2, Collider1 or
    /// Collider2; all other contacts are ignored. The check runs per contact point, and isCrashed
    /// is raised for GameControl after the bike has been wrecked.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) 
	{
        for (int i = 0; i < collision.contacts.Length; i++)
        {
            if (collision.contacts[i].otherCollider.name.Equals("SideCollider1")  ||
				collision.contacts[i].otherCollider.name.Equals("SideCollider2")  ||
				collision.contacts[i].otherCollider.name.Equals("Collider1")	  ||
				collision.contacts[i].otherCollider.name.Equals("Collider2"))
            {
                crashBike();
                GameControl.GetInstance().isCrashed = true;
            }
        }
    }

    /// <summary>
    /// Puts the ragdoll at the rider's pose with half the bike's last recorded velocities, plays
    /// the crash sound, and has the camera follow the ragdoll from 5 up and 10 back. It then flings
    /// the bike with a fixed velocity, a raised centre of mass, mass 10000 and an upward force.
    /// Destroying the wheel component and this script stops Update, steering and track cycling;
    /// Destroy takes effect after the current frame, so the remaining lines still run.
    /// </summary>
    public virtual void crashBike()
    {
        Ragdoll.SetActive(true);
        Transform child = this.transform.Find("character");
        Ragdoll.transform.position = child.transform.position;
        Ragdoll.transform.rotation = child.transform.rotation;

        // The search includes the ragdoll root. Continuous collision and interpolation on each
        // body keep fast-moving limbs from passing through geometry and smooth their rendering.
        Component[] ragdollComponents = Ragdoll.GetComponentsInChildren(typeof(Rigidbody));
        foreach (Rigidbody c in ragdollComponents)
        {
            c.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            c.velocity = lastVel * 0.5f;
            c.angularVelocity = lastAngVel * 0.5f;
            c.interpolation = RigidbodyInterpolation.Interpolate;
        }

        GetComponent<AudioSource>().clip = au_crashSound;
        GetComponent<AudioSource>().PlayOneShot(au_crashSound);
        // Unparenting lets the camera stay in the world instead of moving with the bike while the
        // bike is thrown.
        mainCamera.transform.parent = null;
        
        cameraScript.target = Ragdoll.transform;
        cameraScript.height = 5;
        cameraScript.distance = 10;

        // Example: CurrentSpeed 40 gives a forward z velocity of 12, with 10 sideways and 2
        // upward.
        GetComponent<Rigidbody>().velocity = new Vector3(10, 2, PlayerBike_Script.CurrentSpeed * 0.3f);
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 2, 0);
        GetComponent<Rigidbody>().mass = 10000;
        GetComponent<Rigidbody>().AddForce(new Vector3(90, 2000, 2));

        // PlayerScript is this component, so the script destroys itself.
        Destroy(wheelColliders);
        Destroy(PlayerScript);
        child.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leapfrogs road segments ahead of the player in three phases. A trigger fires when the
    /// player's truncated z is between 50 before and 150 past a segment's z. It moves the other
    /// segment of the pair a fixed distance ahead, hides segments of other phases, stores the new
    /// name in GameControl.ActiveTrack, starts placeVehicles with a code made of phase track digit
    /// and segment number, and raises count. At the phase limit, the next trigger switches phase
    /// instead, cycling Track2 → Track3 → Track4 → Track2.
    /// </summary>
    public virtual IEnumerator setTrack()
    {
        // Phase 1 trace from Start (count 1, flags false). Reaching Track2_1 puts Track2_2 2380.2
        // ahead (count 2). Reaching Track2_2 puts Track2_1 2380.2 ahead (count 3). Reaching
        // Track2_1 again moves Track2_2 (count 4). The next arrival at Track2_2 takes the phase
        // switch below.
        if (currentTrack == 1 && count < 4)
        {
            if ((int)this.transform.position.z >= (int)(Track2_1.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track2_1.transform.position.z + 150) && bridge2Created == false)
                {
                    bridge1Created = false;
                    bridge2Created = true;

                    if (Track3_1.activeSelf) Track3_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);

                    Track2_2.SetActive(true);
                    GameControl.ActiveTrack = "Track2_2";
                    // Copying the partner's whole position first keeps x and y equal to it; only z
                    // is advanced.
                    Track2_2.transform.position = Track2_1.transform.position;
                    Track2_2.transform.position = new Vector3(Track2_2.transform.position.x
                        , Track2_2.transform.position.y
                        , Track2_2.transform.position.z + 2380.2f);
                    StartCoroutine("placeVehicles", 22);
                    count += 1;
                }
            }
            if ((int)this.transform.position.z >= (int)(Track2_2.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track2_2.transform.position.z + 150) && bridge1Created == false)
                {
                    bridge1Created = true;
                    bridge2Created = false;

                    if (Track3_1.activeSelf) Track3_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);

                    Track2_1.SetActive(true);
                    GameControl.ActiveTrack = "Track2_1";
                    Track2_1.transform.position = Track2_2.transform.position;
                    Track2_1.transform.position = new Vector3(Track2_1.transform.position.x
                        , Track2_1.transform.position.y
                        , Track2_1.transform.position.z + 2380.2f);
                    StartCoroutine("placeVehicles", 21);
                    count += 1;
                }   
            }
        }
        else if (currentTrack == 1 && count == 4)
        {
            // Phase switch, with no bridge flag test because count already limits this branch to
            // one firing. Track2_2 stays visible because the player is on it; the first Track3
            // placement hides it. Both flags are cleared so the new phase's first trigger can
            // fire.
            if ((int)this.transform.position.z >= (int)(Track2_2.transform.position.z - 50))
                if ((int)this.transform.position.z <= (int)(Track2_2.transform.position.z + 150))
                {
                    currentTrack = 2;
                    count = 0;
                    bridge1Created = false;
                    bridge2Created = false;
                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);
                    Track3_1.SetActive(true);
                    GameControl.ActiveTrack = "Track3_1";
                    Track3_1.transform.position = Track2_2.transform.position;
                    Track3_1.transform.position = new Vector3(Track3_1.transform.position.x
                        , Track3_1.transform.position.y
                        , Track3_1.transform.position.z + 3501.3f);
                    StartCoroutine("placeVehicles", 31);
                    count += 1;
                }
        }
        // This is a separate if rather than an else if, so right after a switch it is evaluated in
        // the same call. Track3_1 was just put 3501.3 ahead, far outside the 150-unit window, so
        // nothing fires yet. Trace: count 1 → Track3_2 placed 3576.5 ahead (count 2) → Track3_1
        // moved 3576.5 ahead (count 3) → switch.
        if (currentTrack == 2 && count < 3)
        {
            if ((int)this.transform.position.z >= (int)(Track3_1.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track3_1.transform.position.z + 150) && bridge2Created == false)
                {
                    bridge1Created = false;
                    bridge2Created = true;

                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);

                    Track3_2.SetActive(true);
                    GameControl.ActiveTrack = "Track3_2";
                    Track3_2.transform.position = Track3_1.transform.position;
                    Track3_2.transform.position = new Vector3(Track3_2.transform.position.x
                        , Track3_2.transform.position.y
                        , Track3_2.transform.position.z + 3576.5f);
                    StartCoroutine("placeVehicles", 32);
                    count += 1;
                }
            }
            if ((int)this.transform.position.z >= (int)(Track3_2.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track3_2.transform.position.z + 150) && bridge1Created == false)
                {
                    bridge1Created = true;
                    bridge2Created = false;

                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);

                    Track3_1.SetActive(true);
                    GameControl.ActiveTrack = "Track3_1";
                    Track3_1.transform.position = Track3_2.transform.position;
                    Track3_1.transform.position = new Vector3(Track3_1.transform.position.x
                        , Track3_1.transform.position.y
                        , Track3_1.transform.position.z + 3576.5f);
                    StartCoroutine("placeVehicles", 31);
                    count += 1;
                }
            }
        }
        else if (currentTrack == 2 && count == 3)
        {
            // Phase 2 to 3: Track4_1 goes 4454.75 past Track3_1, which stays visible under the
            // player until the next placement hides it.
            if ((int)this.transform.position.z >= (int)(Track3_1.transform.position.z - 50))
                if ((int)this.transform.position.z <= (int)(Track3_1.transform.position.z + 150))
                {
                    currentTrack = 3;
                    count = 0;
                    bridge1Created = false;
                    bridge2Created = false;
                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);
                    if (Track4_2.activeSelf) Track4_2.SetActive(false);
                    Track4_1.SetActive(true);
                    GameControl.ActiveTrack = "Track4_1";
                    Track4_1.transform.position = Track3_1.transform.position;
                    Track4_1.transform.position = new Vector3(Track4_1.transform.position.x
                        , Track4_1.transform.position.y
                        , Track4_1.transform.position.z + 4454.75f);
                    StartCoroutine("placeVehicles", 41);
                    count += 1;
                }
        }
        // This phase makes one leapfrog: from count 1, Track4_2 is placed 4774.3 ahead and count
        // becomes 2. The next arrival at Track4_2 then takes the switch below.
        if (currentTrack == 3 && count < 2)
        {
            if ((int)this.transform.position.z >= (int)(Track4_1.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track4_1.transform.position.z + 150) && bridge2Created == false)
                {
                    bridge1Created = false;
                    bridge2Created = true;

                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track3_1.activeSelf) Track3_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);

                    Track4_2.SetActive(true);
                    GameControl.ActiveTrack = "Track4_2";
                    Track4_2.transform.position = Track4_1.transform.position;
                    Track4_2.transform.position = new Vector3(Track4_2.transform.position.x
                        , Track4_2.transform.position.y
                        , Track4_2.transform.position.z + 4774.3f);
                    StartCoroutine("placeVehicles", 42);
                    count += 1;
                }
            }
            if ((int)this.transform.position.z >= (int)(Track4_2.transform.position.z - 50))
            {
                if ((int)this.transform.position.z <= (int)(Track4_2.transform.position.z + 150) && bridge1Created == false)
                {
                    bridge1Created = true;
                    bridge2Created = false;

                    if (Track2_1.activeSelf) Track2_1.SetActive(false);
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track3_1.activeSelf) Track3_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);

                    Track4_1.SetActive(true);
                    GameControl.ActiveTrack = "Track4_1";
                    Track4_1.transform.position = Track4_2.transform.position;
                    Track4_1.transform.position = new Vector3(Track4_1.transform.position.x
                        , Track4_1.transform.position.y
                        , Track4_1.transform.position.z + 4950.0f);
                    StartCoroutine("placeVehicles", 41);
                    count += 1;
                }
            }
        }
        else if (currentTrack == 3 && count == 2)
        {
            // Phase 3 to 1: Track2_1 returns 2774.5 past Track4_2 with count 1 and both flags
            // cleared, so phase 1 restarts exactly as it did from Start.
            if ((int)this.transform.position.z >= (int)(Track4_2.transform.position.z - 50))
                if ((int)this.transform.position.z <= (int)(Track4_2.transform.position.z + 150))
                {
                    currentTrack = 1;
                    count = 0;
                    bridge1Created = false;
                    bridge2Created = false;
                    if (Track2_2.activeSelf) Track2_2.SetActive(false);
                    if (Track3_1.activeSelf) Track3_1.SetActive(false);
                    if (Track3_2.activeSelf) Track3_2.SetActive(false);
                    if (Track4_1.activeSelf) Track4_1.SetActive(false);
                    Track2_1.SetActive(true);
                    GameControl.ActiveTrack = "Track2_1";
                    Track2_1.transform.position = Track4_2.transform.position;
                    Track2_1.transform.position = new Vector3(Track2_1.transform.position.x
                        , Track2_1.transform.position.y
                        , Track2_1.transform.position.z + 2774.5f);
                    StartCoroutine("placeVehicles", 21);
                    count += 1;
                }
        }
        // All placement work has already run synchronously above; the coroutine only ends one
        // frame later.
        yield return null;
    }

    /// <summary>
    /// Repositions pooled vehicles along the segment given by the code (21, 22, 31, 32, 41 or 42)
    /// at offsets from its z. Lane x comes from PosLeft, PosCenter or PosRight and height from the
    /// vehicle kind. After each move it waits, then calls that vehicle's setPosition with a
    /// CarPosition. Delays grow by a fixed step, so a run lasts 4.5 s for 21 and 22, 6.8 s for 31
    /// and 32, and 10.5 s for 41 and 42. Any other code places nothing.
    /// </summary>
    public virtual IEnumerator placeVehicles(int track)
    {
        switch(track)
        {
            // Cases 21 and 22 use separate pool numbers (1–3 and 4–6), so filling one alternating
            // segment does not pull vehicles off the other. Traffic runs from 250 behind to 1250
            // past the segment's z.
            case 21:
                float Track21PosZ = Track2_1.transform.position.z;
                Car1.position = new Vector3(PosLeft, CarPosY, Track21PosZ - 250);
                yield return new WaitForSeconds(0.1f);
                Car1Script.setPosition(CarPosition.Normal);
                Cab1.position = new Vector3(PosRight, CabPosY, Track21PosZ - 100);
                yield return new WaitForSeconds(0.2f);
                Cab1Script.setPosition(CarPosition.Normal);
                Bus1.position = new Vector3(PosCenter, BusPosY, Track21PosZ + 50);
                yield return new WaitForSeconds(0.3f);
                Bus1Script.setPosition(CarPosition.CenterLeft);
                Car2.position = new Vector3(PosLeft, CarPosY, Track21PosZ + 250);
                yield return new WaitForSeconds(0.4f);
                Car2Script.setPosition(CarPosition.Left);
                Cab2.position = new Vector3(PosLeft, CabPosY, Track21PosZ + 450);
                yield return new WaitForSeconds(0.5f);
                Cab2Script.setPosition(CarPosition.Normal);
                Bus2.position = new Vector3(PosRight, BusPosY, Track21PosZ + 600);
                yield return new WaitForSeconds(0.6f);
                Bus2Script.setPosition(CarPosition.Right);
                Car3.position = new Vector3(PosCenter, CarPosY, Track21PosZ + 750);
                yield return new WaitForSeconds(0.7f);
                Car3Script.setPosition(CarPosition.CenterRight);
                Bus3.position = new Vector3(PosLeft, BusPosY, Track21PosZ + 1000);
                yield return new WaitForSeconds(0.8f);
                Bus3Script.setPosition(CarPosition.CenterLeft);
                Cab3.position = new Vector3(PosRight, CabPosY, Track21PosZ + 1250);
                yield return new WaitForSeconds(0.9f);
                Cab3Script.setPosition(CarPosition.Left);
                break;
            case 22:
                float Track22PosZ = Track2_2.transform.position.z;
                Car4.position = new Vector3(PosLeft, CarPosY, Track22PosZ - 250);
                yield return new WaitForSeconds(0.1f);
                Car4Script.setPosition(CarPosition.Normal);
                Cab4.position = new Vector3(PosRight, CabPosY, Track22PosZ - 100);
                yield return new WaitForSeconds(0.2f);
                Cab4Script.setPosition(CarPosition.Normal);
                Bus4.position = new Vector3(PosCenter, BusPosY, Track22PosZ + 50);
                yield return new WaitForSeconds(0.3f);
                Bus4Script.setPosition(CarPosition.CenterLeft);
                Car5.position = new Vector3(PosLeft, CarPosY, Track22PosZ + 250);
                yield return new WaitForSeconds(0.4f);
                Car5Script.setPosition(CarPosition.Left);
                Cab5.position = new Vector3(PosLeft, CabPosY, Track22PosZ + 450);
                yield return new WaitForSeconds(0.5f);
                Cab5Script.setPosition(CarPosition.Normal);
                Bus5.position = new Vector3(PosRight, BusPosY, Track22PosZ + 600);
                yield return new WaitForSeconds(0.6f);
                Bus5Script.setPosition(CarPosition.Right);
                Car6.position = new Vector3(PosCenter, CarPosY, Track22PosZ + 750);
                yield return new WaitForSeconds(0.7f);
                Car6Script.setPosition(CarPosition.CenterRight);
                Bus6.position = new Vector3(PosLeft, BusPosY, Track22PosZ + 1000);
                yield return new WaitForSeconds(0.8f);
                Bus6Script.setPosition(CarPosition.CenterLeft);
                Cab6.position = new Vector3(PosRight, CabPosY, Track22PosZ + 1250);
                yield return new WaitForSeconds(0.9f);
                Cab6Script.setPosition(CarPosition.Left);
                break;
            // Cases 31 and 32 also use separate numbers, sixteen vehicles each, from 1300 behind
            // to 1500 past the segment's z. Case 31 moves the same Car1–3, Cab1–3 and Bus1–3 that
            // cases 21 and 41 use.
            case 31:
                float Track31PosZ = Track3_1.transform.position.z;
                Cab1.position = new Vector3(PosCenter, CabPosY, Track31PosZ - 1300);
                yield return new WaitForSeconds(0.05f);
                Cab1Script.setPosition(CarPosition.Normal);
                Car1.position = new Vector3(PosLeft, CarPosY, Track31PosZ - 1100);
                yield return new WaitForSeconds(0.1f);
                Car1Script.setPosition(CarPosition.Normal);
                Bus1.position = new Vector3(PosCenter, BusPosY, Track31PosZ - 1100);
                yield return new WaitForSeconds(0.15f);
                Bus1Script.setPosition(CarPosition.CenterLeft);
                Car2.position = new Vector3(PosRight, CarPosY, Track31PosZ - 900);
                yield return new WaitForSeconds(0.2f);
                Car2Script.setPosition(CarPosition.Normal);
                Cab2.position = new Vector3(PosLeft, CabPosY, Track31PosZ - 750);
                yield return new WaitForSeconds(0.25f);
                Cab2Script.setPosition(CarPosition.Left);
                Bus2.position = new Vector3(PosLeft, BusPosY, Track31PosZ - 550);
                yield return new WaitForSeconds(0.3f);
                Bus2Script.setPosition(CarPosition.CenterLeft);
                Car3.position = new Vector3(PosCenter, CarPosY, Track31PosZ - 300);
                yield return new WaitForSeconds(0.35f);
                Car3Script.setPosition(CarPosition.CenterRight);
                Bus3.position = new Vector3(PosRight, BusPosY, Track31PosZ - 100);
                yield return new WaitForSeconds(0.4f);
                Bus3Script.setPosition(CarPosition.CenterLeft);
                Cab3.position = new Vector3(PosCenter, CabPosY, Track31PosZ + 100);
                yield return new WaitForSeconds(0.45f);
                Cab3Script.setPosition(CarPosition.CenterLeft);
                Bus7.position = new Vector3(PosCenter, BusPosY, Track31PosZ + 300);
                yield return new WaitForSeconds(0.5f);
                Bus7Script.setPosition(CarPosition.CenterLeft);
                Cab7.position = new Vector3(PosLeft, CabPosY, Track31PosZ + 500);
                yield return new WaitForSeconds(0.55f);
                Cab7Script.setPosition(CarPosition.Normal);
                Car7.position = new Vector3(PosRight, CarPosY, Track31PosZ + 700);
                yield return new WaitForSeconds(0.6f);
                Car7Script.setPosition(CarPosition.Normal);
                Car8.position = new Vector3(PosLeft, CarPosY, Track31PosZ + 900);
                yield return new WaitForSeconds(0.65f);
                Car8Script.setPosition(CarPosition.Left);
                Bus8.position = new Vector3(PosRight, BusPosY, Track31PosZ + 1100);
                yield return new WaitForSeconds(0.7f);
                Bus8Script.setPosition(CarPosition.Normal);
                Cab8.position = new Vector3(PosCenter, CabPosY, Track31PosZ + 1300);
                yield return new WaitForSeconds(0.75f);
                Cab8Script.setPosition(CarPosition.Normal);
                Car9.position = new Vector3(PosLeft, CarPosY, Track31PosZ + 1500);
                yield return new WaitForSeconds(0.8f);
                Car9Script.setPosition(CarPosition.Normal);
                break;
            case 32:
                float Track32PosZ = Track3_2.transform.position.z;
                Cab4.position = new Vector3(PosCenter, CabPosY, Track32PosZ - 1300);
                yield return new WaitForSeconds(0.05f);
                Cab4Script.setPosition(CarPosition.Normal);
                Car4.position = new Vector3(PosLeft, CarPosY, Track32PosZ - 1100);
                yield return new WaitForSeconds(0.1f);
                Car4Script.setPosition(CarPosition.Normal);
                Bus9.position = new Vector3(PosCenter, BusPosY, Track32PosZ - 1100);
                yield return new WaitForSeconds(0.15f);
                Bus9Script.setPosition(CarPosition.CenterLeft);
                Car10.position = new Vector3(PosRight, CarPosY, Track32PosZ - 900);
                yield return new WaitForSeconds(0.2f);
                Car10Script.setPosition(CarPosition.Normal);
                Cab5.position = new Vector3(PosLeft, CabPosY, Track32PosZ - 750);
                yield return new WaitForSeconds(0.25f);
                Cab5Script.setPosition(CarPosition.Left);
                Bus10.position = new Vector3(PosLeft, BusPosY, Track32PosZ - 550);
                yield return new WaitForSeconds(0.3f);
                Bus10Script.setPosition(CarPosition.CenterLeft);
                Car11.position = new Vector3(PosCenter, CarPosY, Track32PosZ - 300);
                yield return new WaitForSeconds(0.35f);
                Car11Script.setPosition(CarPosition.CenterRight);
                Bus11.position = new Vector3(PosRight, BusPosY, Track32PosZ - 100);
                yield return new WaitForSeconds(0.4f);
                Bus11Script.setPosition(CarPosition.CenterLeft);
                Cab6.position = new Vector3(PosCenter, CabPosY, Track32PosZ + 100);
                yield return new WaitForSeconds(0.45f);
                Cab6Script.setPosition(CarPosition.CenterLeft);
                Bus12.position = new Vector3(PosCenter, BusPosY, Track32PosZ + 300);
                yield return new WaitForSeconds(0.5f);
                Bus12Script.setPosition(CarPosition.CenterLeft);
                Cab9.position = new Vector3(PosLeft, CabPosY, Track32PosZ + 500);
                yield return new WaitForSeconds(0.55f);
                Cab9Script.setPosition(CarPosition.Normal);
                Car12.position = new Vector3(PosRight, CarPosY, Track32PosZ + 700);
                yield return new WaitForSeconds(0.6f);
                Car12Script.setPosition(CarPosition.Normal);
                Car13.position = new Vector3(PosLeft, CarPosY, Track32PosZ + 900);
                yield return new WaitForSeconds(0.65f);
                Car13Script.setPosition(CarPosition.Left);
                Bus13.position = new Vector3(PosRight, BusPosY, Track32PosZ + 1100);
                yield return new WaitForSeconds(0.7f);
                Bus13Script.setPosition(CarPosition.Normal);
                Cab10.position = new Vector3(PosCenter, CabPosY, Track32PosZ + 1300);
                yield return new WaitForSeconds(0.75f);
                Cab10Script.setPosition(CarPosition.Normal);
                Car14.position = new Vector3(PosLeft, CarPosY, Track32PosZ + 1500);
                yield return new WaitForSeconds(0.8f);
                Car14Script.setPosition(CarPosition.Normal);
                break;
            // Twenty vehicles each, from 2200 behind to 1600 past the segment's z. Cab7 appears in
            // both 41 and 42, so whichever call runs later moves it.
            case 41:
                float Track41PosZ = Track4_1.transform.position.z;
                Bus1.position = new Vector3(PosCenter, BusPosY, Track41PosZ - 2200);
                yield return new WaitForSeconds(0.05f);
                Bus1Script.setPosition(CarPosition.Normal);
                Car1.position = new Vector3(PosCenter, CarPosY, Track41PosZ - 2000);
                yield return new WaitForSeconds(0.1f);
                Car1Script.setPosition(CarPosition.CenterLeft);
                Cab1.position = new Vector3(PosLeft, CabPosY, Track41PosZ - 1800);
                yield return new WaitForSeconds(0.15f);
                Cab1Script.setPosition(CarPosition.Left);
                Car2.position = new Vector3(PosRight, CarPosY, Track41PosZ - 1600);
                yield return new WaitForSeconds(0.2f);
                Car2Script.setPosition(CarPosition.Normal);
                Cab2.position = new Vector3(PosCenter, CabPosY, Track41PosZ - 1500);
                yield return new WaitForSeconds(0.25f);
                Cab2Script.setPosition(CarPosition.CenterLeft);
                Bus2.position = new Vector3(PosLeft, BusPosY, Track41PosZ - 1300);
                yield return new WaitForSeconds(0.3f);
                Bus2Script.setPosition(CarPosition.Normal);
                Bus3.position = new Vector3(PosRight, BusPosY, Track41PosZ - 1000);
                yield return new WaitForSeconds(0.35f);
                Bus3Script.setPosition(CarPosition.Right);
                Car3.position = new Vector3(PosLeft, CarPosY, Track41PosZ - 800);
                yield return new WaitForSeconds(0.4f);
                Car3Script.setPosition(CarPosition.Normal);
                Car5.position = new Vector3(PosCenter, CarPosY, Track41PosZ - 600);
                yield return new WaitForSeconds(0.45f);
                Car5Script.setPosition(CarPosition.Normal);
                Bus4.position = new Vector3(PosRight, BusPosY, Track41PosZ - 400);
                yield return new WaitForSeconds(0.5f);
                Bus4Script.setPosition(CarPosition.Normal);
                Cab3.position = new Vector3(PosLeft, CabPosY, Track41PosZ - 200);
                yield return new WaitForSeconds(0.55f);
                Cab3Script.setPosition(CarPosition.Normal);
                Bus5.position = new Vector3(PosLeft, BusPosY, Track41PosZ + 50);
                yield return new WaitForSeconds(0.6f);
                Bus5Script.setPosition(CarPosition.Normal);
                Cab4.position = new Vector3(PosRight, CabPosY, Track41PosZ + 300);
                yield return new WaitForSeconds(0.65f);
                Cab4Script.setPosition(CarPosition.Right);
                Car6.position = new Vector3(PosCenter, CarPosY, Track41PosZ + 500);
                yield return new WaitForSeconds(0.7f);
                Car6Script.setPosition(CarPosition.Normal);
                Car7.position = new Vector3(PosLeft, CarPosY, Track41PosZ + 700);
                yield return new WaitForSeconds(0.75f);
                Car7Script.setPosition(CarPosition.Left);
                Bus6.position = new Vector3(PosCenter, BusPosY, Track41PosZ + 900);
                yield return new WaitForSeconds(0.8f);
                Bus6Script.setPosition(CarPosition.Normal);
                Car8.position = new Vector3(PosRight, CarPosY, Track41PosZ + 1200);
                yield return new WaitForSeconds(0.85f);
                Car8Script.setPosition(CarPosition.Normal);
                Cab5.position = new Vector3(PosLeft, CabPosY, Track41PosZ + 1150);
                yield return new WaitForSeconds(0.9f);
                Cab5Script.setPosition(CarPosition.Normal);
                Bus7.position = new Vector3(PosLeft, BusPosY, Track41PosZ + 1400);
                yield return new WaitForSeconds(0.95f);
                Bus7Script.setPosition(CarPosition.Left);
                Cab7.position = new Vector3(PosRight, CabPosY, Track41PosZ + 1600);
                yield return new WaitForSeconds(1.0f);
                Cab7Script.setPosition(CarPosition.Right);
                break;
            case 42:
                float Track42PosZ = Track4_2.transform.position.z;
                Bus8.position = new Vector3(PosCenter, BusPosY, Track42PosZ - 2200);
                yield return new WaitForSeconds(0.05f);
                Bus8Script.setPosition(CarPosition.Normal);
                Car4.position = new Vector3(PosCenter, CarPosY, Track42PosZ - 2000);
                yield return new WaitForSeconds(0.1f);
                Car4Script.setPosition(CarPosition.CenterLeft);
                Cab6.position = new Vector3(PosLeft, CabPosY, Track42PosZ - 1800);
                yield return new WaitForSeconds(0.15f);
                Cab6Script.setPosition(CarPosition.Left);
                Car9.position = new Vector3(PosRight, CarPosY, Track42PosZ - 1600);
                yield return new WaitForSeconds(0.2f);
                Car9Script.setPosition(CarPosition.Normal);
                Cab7.position = new Vector3(PosCenter, CabPosY, Track42PosZ - 1500);
                yield return new WaitForSeconds(0.25f);
                Cab7Script.setPosition(CarPosition.CenterLeft);
                Bus9.position = new Vector3(PosLeft, BusPosY, Track42PosZ - 1300);
                yield return new WaitForSeconds(0.3f);
                Bus9Script.setPosition(CarPosition.Normal);
                Bus10.position = new Vector3(PosRight, BusPosY, Track42PosZ - 1000);
                yield return new WaitForSeconds(0.35f);
                Bus10Script.setPosition(CarPosition.Right);
                Car10.position = new Vector3(PosLeft, CarPosY, Track42PosZ - 800);
                yield return new WaitForSeconds(0.4f);
                Car10Script.setPosition(CarPosition.Normal);
                Car11.position = new Vector3(PosCenter, CarPosY, Track42PosZ - 600);
                yield return new WaitForSeconds(0.45f);
                Car11Script.setPosition(CarPosition.Normal);
                Bus11.position = new Vector3(PosRight, BusPosY, Track42PosZ - 400);
                yield return new WaitForSeconds(0.5f);
                Bus11Script.setPosition(CarPosition.Normal);
                Cab8.position = new Vector3(PosLeft, CabPosY, Track42PosZ - 200);
                yield return new WaitForSeconds(0.55f);
                Cab8Script.setPosition(CarPosition.Normal);
                Bus12.position = new Vector3(PosLeft, BusPosY, Track42PosZ + 50);
                yield return new WaitForSeconds(0.6f);
                Bus12Script.setPosition(CarPosition.Normal);
                Cab9.position = new Vector3(PosRight, CabPosY, Track42PosZ + 300);
                yield return new WaitForSeconds(0.65f);
                Cab9Script.setPosition(CarPosition.Right);
                Car12.position = new Vector3(PosCenter, CarPosY, Track42PosZ + 500);
                yield return new WaitForSeconds(0.7f);
                Car12Script.setPosition(CarPosition.Normal);
                Car13.position = new Vector3(PosLeft, CarPosY, Track42PosZ + 700);
                yield return new WaitForSeconds(0.75f);
                Car13Script.setPosition(CarPosition.Left);
                Bus13.position = new Vector3(PosCenter, BusPosY, Track42PosZ + 900);
                yield return new WaitForSeconds(0.8f);
                Bus13Script.setPosition(CarPosition.Normal);
                Car14.position = new Vector3(PosRight, CarPosY, Track42PosZ + 1200);
                yield return new WaitForSeconds(0.85f);
                Car14Script.setPosition(CarPosition.Normal);
                Cab10.position = new Vector3(PosLeft, CabPosY, Track42PosZ + 1150);
                yield return new WaitForSeconds(0.9f);
                Cab10Script.setPosition(CarPosition.Normal);
                Bus14.position = new Vector3(PosLeft, BusPosY, Track42PosZ + 1400);
                yield return new WaitForSeconds(0.95f);
                Bus14Script.setPosition(CarPosition.Left);
                Cab11.position = new Vector3(PosRight, CabPosY, Track42PosZ + 1600);
                yield return new WaitForSeconds(1.0f);
                Cab11Script.setPosition(CarPosition.Right);
                break;
        }
        yield return null;
    }

    public virtual IEnumerator placeVehicles2(int track)
    {
        yield return null;

    }

    /// <summary>
    /// Picks one of six patterns (Random.Range(1, 7) yields 1 to 6) and moves coins to height
    /// 1.301643, at x offsets from bridgePos and 400 or more past the given z, then shows them.
    /// Pattern 1 is a diagonal from −12 to +8 over 100 units of z, and 2 is its mirror. Pattern 3
    /// is a seven-coin V from +8 to −8 and back, 4 an eight-coin sweep from −12 to +12, and 5 and 6
    /// four-coin lines at +12 and −12. Coins a pattern does not use keep their previous position
    /// and active state.
    /// </summary>
    public virtual void placeCoins(Vector3 Position)
    {
        int chooseCoinShape = UnityEngine.Random.Range(1, 7);
        switch (chooseCoinShape)
        {
            case 1:
                Coin1.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos - 8, 1.301643f, Position.z + 420);
                Coin3.position = new Vector3(bridgePos - 4, 1.301643f, Position.z + 440);
                Coin4.position = new Vector3(bridgePos + 0, 1.301643f, Position.z + 460);
                Coin5.position = new Vector3(bridgePos + 4, 1.301643f, Position.z + 480);
                Coin6.position = new Vector3(bridgePos + 8, 1.301643f, Position.z + 500);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                Coin5.gameObject.SetActive(true);
                Coin6.gameObject.SetActive(true); 
                break;
            case 2:
                Coin1.position = new Vector3(bridgePos + 8, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos + 4, 1.301643f, Position.z + 420);
                Coin3.position = new Vector3(bridgePos + 0, 1.301643f, Position.z + 440);
				Coin4.position = new Vector3(bridgePos - 4, 1.301643f, Position.z + 460);
                Coin5.position = new Vector3(bridgePos - 8, 1.301643f, Position.z + 480);
                Coin6.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 500);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                Coin5.gameObject.SetActive(true);
                Coin6.gameObject.SetActive(true);
                break;
            case 3:
				Coin1.position = new Vector3(bridgePos + 8, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos + 4, 1.301643f, Position.z + 430);
                Coin3.position = new Vector3(bridgePos - 4, 1.301643f, Position.z + 460);
                Coin4.position = new Vector3(bridgePos - 8, 1.301643f, Position.z + 490);
                Coin5.position = new Vector3(bridgePos - 4, 1.301643f, Position.z + 520);
                Coin6.position = new Vector3(bridgePos + 4, 1.301643f, Position.z + 550);
                Coin7.position = new Vector3(bridgePos + 8, 1.301643f, Position.z + 580);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                Coin5.gameObject.SetActive(true);
                Coin6.gameObject.SetActive(true);
                Coin7.gameObject.SetActive(true);
                break;
            case 4:
                Coin1.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 430);
                Coin3.position = new Vector3(bridgePos - 8, 1.301643f, Position.z + 460);
                Coin4.position = new Vector3(bridgePos - 4, 1.301643f, Position.z + 490);
                Coin5.position = new Vector3(bridgePos + 4, 1.301643f, Position.z + 520);
                Coin6.position = new Vector3(bridgePos + 8, 1.301643f, Position.z + 550);
                Coin7.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 580);
                Coin8.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 610);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                Coin5.gameObject.SetActive(true);
                Coin6.gameObject.SetActive(true);
                Coin7.gameObject.SetActive(true);
                Coin8.gameObject.SetActive(true);
                break;
            case 5:
                Coin1.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 420);
                Coin3.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 440);
                Coin4.position = new Vector3(bridgePos + 12, 1.301643f, Position.z + 460);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                break;
            case 6:
                Coin1.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 400);
                Coin2.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 420);
                Coin3.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 440);
                Coin4.position = new Vector3(bridgePos - 12, 1.301643f, Position.z + 460);
                Coin1.gameObject.SetActive(true);
                Coin2.gameObject.SetActive(true);
                Coin3.gameObject.SetActive(true);
                Coin4.gameObject.SetActive(true);
                break;
        }
    }
	
	/// <summary>
	/// Leans the bike using the steer angle left by the previous call, keeping x and y rotation and
	/// overwriting z. It then sets a new steer angle from input, trims motor torque by speed band,
	/// scales the remaining torque by 0.3 and updates animations. Example lean: steerAngle 2 with
	/// TiltRatio 10 sets the z euler angle to −20.
	/// </summary>
	public virtual void SteerBike() 
	{
		// euler angles straighten up and match angle with the steering direction
        float quatAngle = -FrontWheel.steerAngle * TiltRatio;
        Vector3 euler = this.transform.rotation.eulerAngles;
        euler.z = quatAngle;
        Quaternion quat = this.transform.rotation;
        quat.eulerAngles = euler;
        this.transform.rotation = quat;
		
		// speedOffset puts the band edges at 80, 100 and 180 in CurrentSpeed units.
		int speedOffset = 30;
		
		#region steering keys
        // Tilt takes priority: any non-zero accelerometer x is used, reduced by the low-pass
        // baseline. The Horizontal axis is read only when the accelerometer reports exactly 0, as
        // on devices without one.
        if (Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || Input.acceleration.x > 0)
		{
			//Read the Accelerometer
            float steerAngle;
			if (Input.acceleration.x != 0)
				steerAngle = Input.acceleration.x - LowPassFilterAccelerometer().x;
			else
				steerAngle = Input.GetAxis("Horizontal");
			
			// Bands: below 80, steer × (sensitivity + 2) and torque −20%; 80–99, +1.5 and −40%;
			// 100–179, +1 and −60%; 180 and up, +0.7 and −70%. Example: SuperBike sensitivity 2 at
			// speed 90 with input 0.5 steers 1.75 and keeps 60% of its torque.
			if(CurrentSpeed < speedOffset + 50)
			{
                FrontWheel.steerAngle = (steerSensitivity + 2) * steerAngle;
                RearWheel.motorTorque = RearWheel.motorTorque - RearWheel.motorTorque * 0.2f;
			}
            else if (CurrentSpeed >= speedOffset + 50 && CurrentSpeed < speedOffset + 70)
			{
                FrontWheel.steerAngle = (steerSensitivity + 1.5f) * steerAngle;
                RearWheel.motorTorque = RearWheel.motorTorque - RearWheel.motorTorque * 0.4f;
			}
            else if (CurrentSpeed >= speedOffset + 70 && CurrentSpeed < speedOffset + 150)
			{
                FrontWheel.steerAngle = (steerSensitivity + 1) * steerAngle;
                RearWheel.motorTorque = RearWheel.motorTorque - RearWheel.motorTorque * 0.6f;
			}
            else if (CurrentSpeed >= speedOffset + 150)
			{
                FrontWheel.steerAngle = (steerSensitivity + 0.7f) * steerAngle;
                RearWheel.motorTorque = RearWheel.motorTorque - RearWheel.motorTorque * 0.7f;
			}		
		}
        else
		{
			// No input centres the wheel, which also lets animate return to Idle.
			FrontWheel.steerAngle = 0;
		}
            #endregion	
		
		//Global Speed Control for whole track
		RearWheel.motorTorque = RearWheel.motorTorque * 0.3f;

        // Runs after this frame's steer angle is final, so the chosen clips match it.
        animate();
		
    }

    /// <summary>
    /// Maps steerAngle to three states with a dead zone. Above 0.25 it plays TurnRight on the rider
    /// and SteerRight on the bike, below −0.25 the left clips, and at exactly 0 the Idle clips.
    /// Each plays only on a state change, so clips are not restarted every frame. An angle between
    /// −0.25 and 0.25 other than 0 keeps the last state.
    /// </summary>
    public virtual void animate()
    {
        if (FrontWheel.steerAngle > 0.25f)
        {
            if (state != CharacterState.Right)
            {
				transform.Find("character").transform.GetComponent<Animation>().Play("TurnRight");
                state = CharacterState.Right;
				transform.GetComponent<Animation>().Play("SteerRight");
            }
        }
        else if (FrontWheel.steerAngle < -0.25f)
        {
            if (state != CharacterState.Left)
            {
				transform.Find("character").transform.GetComponent<Animation>().Play("TurnLeft");
                state = CharacterState.Left;
				transform.GetComponent<Animation>().Play("SteerLeft");
            }
        }
        else if (FrontWheel.steerAngle == 0 && state != CharacterState.Idle)
        {
			transform.Find("character").transform.GetComponent<Animation>().Play("Idle");
            state = CharacterState.Idle;
			transform.GetComponent<Animation>().Play("Idle");
        }
    }

    /// <summary>
    /// When EngineRPM reaches MaxEngineRPM, it picks the lowest gear index whose ratio times the
    /// rear rpm stays under the maximum. When EngineRPM falls to MinEngineRPM or below, it picks
    /// the highest index whose product exceeds the minimum. If no index qualifies, CurrentGear is
    /// kept. Example: ratios {4, 2, 1}, rear rpm 3000 in gear 0 gives EngineRPM 6000. The products
    /// 12000 and 6000 fail and 3000 passes, so gear 2 is chosen.
    /// </summary>
    public virtual void ShiftGears()
	{
        int AppropriateGear;
        
		if(EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
            for (int i = 0; i < GearRatio.Length; i++)
			{
                if ((RearWheel.rpm * GearRatio[i]) < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
        }
        
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
            for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
                if ((RearWheel.rpm * GearRatio[j]) > MinEngineRPM)
				{
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear =  AppropriateGear;
        }
	}
	
    /// <summary>
    /// Clones the prefabs at the origin and hides them: 8 coins, then 14 each of cars, cabs and
    /// buses. It also caches each vehicle's AI component by type name. The only yield is at the
    /// end, so every field is set when Awake's StartCoroutine returns; Start, setTrack,
    /// placeVehicles and placeCoins rely on this. Each vehicle prefab must carry the named
    /// component, since placeVehicles calls setPosition on the cached scripts.
    /// </summary>
    public virtual IEnumerator InitializeObjects()
    {
        Coin1 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin2 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin3 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin4 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin5 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin6 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin7 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin8 = (Transform)Instantiate(Coin, Vector3.zero, Quaternion.identity);
        Coin1.gameObject.SetActive(false);
        Coin2.gameObject.SetActive(false);
        Coin3.gameObject.SetActive(false);
        Coin4.gameObject.SetActive(false);
        Coin5.gameObject.SetActive(false);
        Coin6.gameObject.SetActive(false);
        Coin7.gameObject.SetActive(false);
        Coin8.gameObject.SetActive(false);

        Car1 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car2 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car3 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car4 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car5 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car6 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car7 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car8 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car9 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car10 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car11 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car12 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car13 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Car14 = (Transform)Instantiate(CartoonCar, Vector3.zero, Quaternion.identity);
        Cab1 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab2 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab3 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab4 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab5 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab6 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab7 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab8 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab9 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab10 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab11 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab12 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab13 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Cab14 = (Transform)Instantiate(CartoonCab, Vector3.zero, Quaternion.identity);
        Bus1 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus2 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus3 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus4 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus5 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus6 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus7 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus8 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus9 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus10 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus11 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus12 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus13 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Bus14 = (Transform)Instantiate(CartoonBus, Vector3.zero, Quaternion.identity);
        Car1.gameObject.SetActive(false);
        Car2.gameObject.SetActive(false);
        Car3.gameObject.SetActive(false);
        Car4.gameObject.SetActive(false);
        Car5.gameObject.SetActive(false);
        Car6.gameObject.SetActive(false);
        Car7.gameObject.SetActive(false);
        Car8.gameObject.SetActive(false);
        Car9.gameObject.SetActive(false);
        Car10.gameObject.SetActive(false);
        Car11.gameObject.SetActive(false);
        Car12.gameObject.SetActive(false);
        Car13.gameObject.SetActive(false);
        Car14.gameObject.SetActive(false);
        Cab1.gameObject.SetActive(false);
        Cab2.gameObject.SetActive(false);
        Cab3.gameObject.SetActive(false);
        Cab4.gameObject.SetActive(false);
        Cab5.gameObject.SetActive(false);
        Cab6.gameObject.SetActive(false);
        Cab7.gameObject.SetActive(false);
        Cab8.gameObject.SetActive(false);
        Cab9.gameObject.SetActive(false);
        Cab10.gameObject.SetActive(false);
        Cab11.gameObject.SetActive(false);
        Cab12.gameObject.SetActive(false);
        Cab13.gameObject.SetActive(false);
        Cab14.gameObject.SetActive(false);
        Bus1.gameObject.SetActive(false);
        Bus2.gameObject.SetActive(false);
        Bus3.gameObject.SetActive(false);
        Bus4.gameObject.SetActive(false);
        Bus5.gameObject.SetActive(false);
        Bus6.gameObject.SetActive(false);
        Bus7.gameObject.SetActive(false);
        Bus8.gameObject.SetActive(false);
        Bus9.gameObject.SetActive(false);
        Bus10.gameObject.SetActive(false);
        Bus11.gameObject.SetActive(false);
        Bus12.gameObject.SetActive(false);
        Bus13.gameObject.SetActive(false);
        Bus14.gameObject.SetActive(false);
        Car1Script = (Car1AI_Script)Car1.GetComponent("Car1AI_Script");
        Car2Script = (Car1AI_Script)Car2.GetComponent("Car1AI_Script");
        Car3Script = (Car1AI_Script)Car3.GetComponent("Car1AI_Script");
        Car4Script = (Car1AI_Script)Car4.GetComponent("Car1AI_Script");
        Car5Script = (Car1AI_Script)Car5.GetComponent("Car1AI_Script");
        Car6Script = (Car1AI_Script)Car6.GetComponent("Car1AI_Script");
        Car7Script = (Car1AI_Script)Car7.GetComponent("Car1AI_Script");
        Car8Script = (Car1AI_Script)Car8.GetComponent("Car1AI_Script");
        Car9Script = (Car1AI_Script)Car9.GetComponent("Car1AI_Script");
        Car10Script = (Car1AI_Script)Car10.GetComponent("Car1AI_Script");
        Car11Script = (Car1AI_Script)Car11.GetComponent("Car1AI_Script");
        Car12Script = (Car1AI_Script)Car12.GetComponent("Car1AI_Script");
        Car13Script = (Car1AI_Script)Car13.GetComponent("Car1AI_Script");
        Car14Script = (Car1AI_Script)Car14.GetComponent("Car1AI_Script");
        Cab1Script = (Car2AI_Script)Cab1.GetComponent("Car2AI_Script");
        Cab2Script = (Car2AI_Script)Cab2.GetComponent("Car2AI_Script");
        Cab3Script = (Car2AI_Script)Cab3.GetComponent("Car2AI_Script");
        Cab4Script = (Car2AI_Script)Cab4.GetComponent("Car2AI_Script");
        Cab5Script = (Car2AI_Script)Cab5.GetComponent("Car2AI_Script");
        Cab6Script = (Car2AI_Script)Cab6.GetComponent("Car2AI_Script");
        Cab7Script = (Car2AI_Script)Cab7.GetComponent("Car2AI_Script");
        Cab8Script = (Car2AI_Script)Cab8.GetComponent("Car2AI_Script");
        Cab9Script = (Car2AI_Script)Cab9.GetComponent("Car2AI_Script");
        Cab10Script = (Car2AI_Script)Cab10.GetComponent("Car2AI_Script");
        Cab11Script = (Car2AI_Script)Cab11.GetComponent("Car2AI_Script");
        Cab12Script = (Car2AI_Script)Cab12.GetComponent("Car2AI_Script");
        Cab13Script = (Car2AI_Script)Cab13.GetComponent("Car2AI_Script");
        Cab14Script = (Car2AI_Script)Cab14.GetComponent("Car2AI_Script");
        Bus1Script = (BusAI_Script)Bus1.GetComponent("BusAI_Script");
        Bus2Script = (BusAI_Script)Bus2.GetComponent("BusAI_Script");
        Bus3Script = (BusAI_Script)Bus3.GetComponent("BusAI_Script");
        Bus4Script = (BusAI_Script)Bus4.GetComponent("BusAI_Script");
        Bus5Script = (BusAI_Script)Bus5.GetComponent("BusAI_Script");
        Bus6Script = (BusAI_Script)Bus6.GetComponent("BusAI_Script");
        Bus7Script = (BusAI_Script)Bus7.GetComponent("BusAI_Script");
        Bus8Script = (BusAI_Script)Bus8.GetComponent("BusAI_Script");
        Bus9Script = (BusAI_Script)Bus9.GetComponent("BusAI_Script");
        Bus10Script = (BusAI_Script)Bus10.GetComponent("BusAI_Script");
        Bus11Script = (BusAI_Script)Bus11.GetComponent("BusAI_Script");
        Bus12Script = (BusAI_Script)Bus12.GetComponent("BusAI_Script");
        Bus13Script = (BusAI_Script)Bus13.GetComponent("BusAI_Script");
        Bus14Script = (BusAI_Script)Bus14.GetComponent("BusAI_Script");
        yield return null;
    }

    public virtual void Main(){}
}
