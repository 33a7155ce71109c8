/*
 * Drives a physics motorcycle from input flags. The flags are set either by SendMessage calls such
 * as SetLeft and SetAccelerate, or, when useKeyboard is on (always in the editor), by keyboard
 * axes read in FixedUpdate. FixedUpdate then calls MotoController to apply wheel torque, body
 * lean, jumps and engine audio. Wheel contacts arrive through OnWheelCollision and
 * OnWheelCollisionExit, which drive inAir and reset the jump count. Heavy body hits arrive through
 * OnBodyCollision, which can report failure once to the scene manager.
 */
using UnityEngine;


public class Motorcycle_Controller : MonoBehaviour {

    /// <summary>
    /// Gate for all driving: while it is false, MotoController stops the engine audio and freezes
    /// the body's rotation, and body hits never fail the run.
    /// </summary>
    public bool isControllable = false;

    public bool useKeyboard;

    public Rigidbody body;

    public Transform frontFork;
    public Transform frontWheel;

    public Transform rearFork;
    public Transform rearWheel;

    public GameObject rider;
    private float jumpOffset;

	public AudioClip accSound;

    /// <summary>
    /// Overwritten in Start from the config. It serves as the rear-wheel torque base, the wheels'
    /// maximum angular velocity and the divisor for engine volume.
    /// </summary>
    private float speed = 60;

    private float groundedWeightFactor = 20;

    private float inAirRotationSpeed = 10;

    private float wheelieStrength = 15;

    private float forceFactor = 1.0f;


    private int jumpRestriction = 1;
    private int price = 1000;

    private float tiltOffset = 0.4f;

    private RaycastHit hit;
    private bool onGround;
    private bool inAir;
    private bool jump;
    /// <summary>
    /// Counts jumps since the last wheel contact. Only the first jump in that span adds force, and
    /// once jumpRestriction is reached the jump flag is left unconsumed.
    /// </summary>
    private uint jumpCnt;
    private float pitch;

    private bool accelerate;
    private bool brake;
    private bool left;
    private bool right;
    private bool leftORrightPressed;

    /// <summary>
    /// Set while airborne once the body's rotation angle passes through 210–220 degrees. It is
    /// cleared, with a log, when the angle later exceeds 320 or drops under 30.
    /// </summary>
    private bool flip;

    private GameObject _camera = null;

    private GameObject _sceneManager = null;

    /// <summary>
    /// Cleared on the first fatal hit, so later hits in the same run report no further failure.
    /// </summary>
    private bool isPlaying=true;

    /// <summary>
    /// The first slot is a fixed floor of 0.5 and the second holds the latest tilt magnitude, so
    /// their maximum never falls below 0.5.
    /// </summary>
    private float[] tiltVals = new float[2] {0.5f,0f};


    public float GetSpeed()
    {
        return speed;
    }

    public void SetCamera(GameObject obj)
    {
        _camera = obj;
    }

    public void SetSceneManager(GameObject obj)
    {
        _sceneManager = obj;
    }

    void PlayThrottleSound()
    {
		audio.PlayOneShot(accSound, 0.15f);
    }

    void SetAccelerate(bool value)
    {

        accelerate = value;
    }

    void SetBreak(bool value)
    {
        brake = value;
    }
    void SetLeft(bool value)
    {
        left = value;
    }
    void SetRight(bool value)
    {
        right = value;
    }
    void SetJump(bool value)
    {
        jump = value;
    }

    /// <summary>
    /// Holds only until MotoController runs while controllable, because its brake logic rewrites
    /// freezeRotation every physics step.
    /// </summary>
    public void FreezeMotor()
    {
        rearWheel.rigidbody.freezeRotation = true;
        frontWheel.rigidbody.freezeRotation = true;
    }

    /// <summary>
    /// Keeps only the angle of the angle-axis form, in degrees, and discards the axis. Flip
    /// detection compares it against fixed bands.
    /// </summary>
    float GetAngleFromRotatiaon(Quaternion ro)
    {
        float res = 0f;
        Vector3 nothing;

        ro.ToAngleAxis(out res, out nothing);
        return res;
    }



    /// <summary>
    /// Any forwarded wheel contact clears inAir and the jump count. onGround is true only for
    /// objects tagged Ground.
    /// </summary>
    public void OnWheelCollision(Collision collision)
    {
        if (collision.transform.tag == "Ground")
        {
            onGround = true;
        }
        else
        {
            onGround = false;
        }
        jumpCnt = 0;

        inAir = false;

    }

    /// <summary>
    /// Either wheel leaving a contact marks the bike airborne, even if the other wheel still
    /// touches something.
    /// </summary>
    public void OnWheelCollisionExit(Collision collision)
    {
        onGround = false;
        inAir = true;
    }

    public void OnBodyCollision(Collision collision)
    {
        Debug.Log(collision.relativeVelocity.magnitude);
        if (_camera)
        {
            // Shake scales with impact: a relative velocity of (0, 20, 0) shakes the camera by (0,
            // 2, 0) for half a second.
            iTween.ShakePosition(_camera, 0.1f * collision.relativeVelocity, 0.5f);
        }

        // All four conditions must hold. Clearing isPlaying keeps later hits in this run from
        // counting another death.
        if (collision.relativeVelocity.magnitude > GameConfig.maxImpactTolerance
            && _sceneManager&&isPlaying&&isControllable)
        {
            GameDataManger.AddDeadTimes();
            isPlaying = false;
            _sceneManager.SendMessage("Failed");
        }

    }


    public void SetWheelsSpeed(float maxSpeed)
    {
        rearWheel.rigidbody.maxAngularVelocity = maxSpeed;
        frontWheel.rigidbody.maxAngularVelocity = maxSpeed;
    }

    /// <summary>
    /// Level 1 gives the base values. Each level above adds the LvInc amounts to speed, forceFactor
    /// and jumpOffset, so level 3 with jumpOffset 0.1 and increment 0.01 gives 0.12. The other
    /// values are copied unchanged.
    /// </summary>
    private void ApplyMotoConfig(MotoConfig config,int motoLv)
    {
        int delta = motoLv - 1;
        speed = config.speed+delta*config.speedLvInc;

        groundedWeightFactor = config.groundedWeightFactor;

        inAirRotationSpeed = config.inAirRotationSpeed;

        wheelieStrength = config.wheelieStrength;

        forceFactor = config.forceFactor+delta*config.forceFactorLvInc;

        jumpOffset = config.jumpOffset + delta * config.jumpOffsetLvInc;

        jumpRestriction = config.jumpRestriction;

        price = config.price;

        tiltOffset = config.tiltOffset;
    }

    private void SetRigidbodyPara()
    {
        body.solverIterationCount = 6;
        frontFork.rigidbody.solverIterationCount = 6;
        rearFork.rigidbody.solverIterationCount = 6;
    }

	void Start () {

        // The resource path comes from the selected bike index, so index 2 loads
        // Motorbikes/moto2Config. If that resource is missing, the next line throws.
        string configname = "Motorbikes/moto" + GameConfig.motorbikeIndex + "Config";

        GameObject motoConfigObject = (GameObject)Resources.Load(configname);

        ApplyMotoConfig(motoConfigObject.GetComponent<MotoConfig>(),GameDataManger.GetMotoLv(GameConfig.motorbikeIndex));

        Input.multiTouchEnabled = true;

        isPlaying = true;

        // Wheels and rider ignore the body, and wheels ignore the rider, so only outside contacts
        // produce wheel and body collision messages.
        Physics.IgnoreCollision(frontWheel.collider, body.collider);
        Physics.IgnoreCollision(rearWheel.collider, body.collider);
        Physics.IgnoreCollision(rider.collider, body.collider);

        Physics.IgnoreCollision(frontWheel.collider, rider.collider);
        Physics.IgnoreCollision(rearWheel.collider, rider.collider);


        // Makes the body six times harder to rotate about x than about y or z.
        body.rigidbody.inertiaTensor = new Vector3(6, 1, 1);

        // Caps wheel spin at the level-adjusted speed, so accelerate torque cannot spin the wheels
        // past it.
        SetWheelsSpeed(speed);

        SetRigidbodyPara();

        if(Application.isEditor)
            useKeyboard = true;


	}

    void FixedUpdate()
    {
        // The keyboard overwrites every flag each physics step, including flags set by buttons.
        if (useKeyboard)
        {
            if (Input.GetAxisRaw("Horizontal") != 0)
            { leftORrightPressed = true; }
            else
            { leftORrightPressed = false; }

            if (Input.GetAxisRaw("Horizontal") > 0)
            { right = true; }
            else
            { right = false; }

            if (Input.GetAxisRaw("Horizontal") < 0)
            { left = true; }
            else
            { left = false; }

            if (Input.GetAxisRaw("Vertical") > 0)
            { accelerate = true; }
            else
            { accelerate = false; }

            if (Input.GetAxisRaw("Vertical") < 0)
            { brake = true; }
            else
            { brake = false; }

            if (Input.GetButton("Jump"))
            { jump = true; }
            else
            { jump = false; }
        }

        if (inAir == true && GetAngleFromRotatiaon(body.transform.rotation) > 210 && GetAngleFromRotatiaon(body.transform.rotation) < 220) //body flip
        { flip = true; }

        if (inAir == true && GetAngleFromRotatiaon(body.transform.rotation) > 320 && flip == true)
        {
            flip = false;
            Debug.Log("BFlip");
        }

        if (inAir == true && GetAngleFromRotatiaon(body.transform.rotation) < 30 && flip == true)
        {
            flip = false;
            Debug.Log("FFlip");
        }

        MotoController();

    }

    void MotoController()
    {
        if (isControllable)
        {
            body.constraints = RigidbodyConstraints.None;

            if (accelerate)
            {

                // Impulse torque about -x equal to speed × body mass × 3 each physics step, so
                // speed 60 and mass 10 gives 1800. The wheel's maximum angular velocity still caps
                // the spin.
                rearWheel.rigidbody.AddTorque(new Vector3(-speed, 0, 0) * body.rigidbody.mass * 3, ForceMode.Impulse);

                // Exhaust particles emit only while accelerating. Their children are looked up by
                // name under the current bike body on every step.
                transform.FindChild(GameConfig.GetMotoBodyName()).FindChild("SmokeSystemL").particleSystem.enableEmission = true;
                transform.FindChild(GameConfig.GetMotoBodyName()).FindChild("SmokeSystemR").particleSystem.enableEmission = true;
            }

            else
            {
                transform.FindChild(GameConfig.GetMotoBodyName()).FindChild("SmokeSystemL").particleSystem.enableEmission = false;
                transform.FindChild(GameConfig.GetMotoBodyName()).FindChild("SmokeSystemR").particleSystem.enableEmission = false;
            }

            // Braking locks both wheels' rotation and releasing unlocks them, which also undoes
            // FreezeMotor while controllable.
            if (brake)
            {
                rearWheel.rigidbody.freezeRotation = true;
                frontWheel.rigidbody.freezeRotation = true;
            }
            else
            {
                rearWheel.rigidbody.freezeRotation = false;
                frontWheel.rigidbody.freezeRotation = false;
            }

            // Tilt mode multiplies each lean torque by tiltOffset plus tilt strength. With
            // tiltOffset 0.4, |acceleration.x| 0.8 gives 1.2, and any reading under 0.5 gives 0.9.
            if (GUIController.ctrlType == GUIController.controllerType.Tilt)
            {
                tiltVals[1] = Mathf.Abs(Input.acceleration.x);
                
                float tiltVal = Mathf.Max(tiltVals);

                if (left)
                {
                    rider.animation.CrossFade("BackLeap");
                    if (!inAir)
                    {
                        // Leaning back on the ground uses 1.3 times the grounded torque. It also
                        // pushes up just below the front wheel with a force that grows with
                        // squared speed: at 10 units/s it is wheelieStrength × forceFactor.
                        body.AddTorque(new Vector3(1.3f * groundedWeightFactor * 100 * Time.deltaTime * forceFactor*(tiltOffset+tiltVal), 0, 0));
                        body.AddForceAtPosition(body.transform.up * wheelieStrength * forceFactor * body.velocity.sqrMagnitude / 100, new Vector3(frontWheel.position.x - 0.1f, frontWheel.position.y - 0.8f, body.transform.position.z));
                    }
                    else
                    {
                        body.AddTorque(new Vector3(inAirRotationSpeed * 100 * Time.deltaTime * forceFactor * (tiltOffset+tiltVal), 0, 0));
                    }

                }
                else if (right)
                {
                    rider.animation.CrossFade("ForwardLeap");
                    if (!inAir)
                    {
                        body.AddTorque(new Vector3(-groundedWeightFactor * 100 * Time.deltaTime * forceFactor * (tiltOffset + tiltVal), 0, 0));
                    }
                    else
                    {
                        body.AddTorque(new Vector3(-inAirRotationSpeed * 100 * Time.deltaTime * forceFactor * (tiltOffset + tiltVal), 0, 0));
                    }
                }
            }
            else 
            if (left)
            {
                rider.animation.CrossFade("BackLeap");

                if (!inAir)
                {
                    body.AddTorque(new Vector3(1.3f * groundedWeightFactor * 100 * Time.deltaTime * forceFactor, 0, 0));
                    body.AddForceAtPosition(body.transform.up * wheelieStrength * forceFactor * body.velocity.sqrMagnitude / 100, new Vector3(frontWheel.position.x - 0.1f, frontWheel.position.y - 0.8f, body.transform.position.z));
                }
                else
                {
                    body.AddTorque(new Vector3(inAirRotationSpeed * 100 * Time.deltaTime * forceFactor, 0, 0));
                }

            }
            else if (right)
            {
                rider.animation.CrossFade("ForwardLeap");

                if (!inAir)
                {
                    body.AddTorque(new Vector3(-groundedWeightFactor * 100 * Time.deltaTime * forceFactor, 0, 0));
                }
                else
                {
                    body.AddTorque(new Vector3(-inAirRotationSpeed * 100 * Time.deltaTime * forceFactor, 0, 0));
                }
            }
            

            // Since only jumpCnt 0 adds force, a jumpRestriction above 1 lets extra presses be
            // counted without lifting the bike.
            if (jump && jumpCnt < jumpRestriction)
            {
                jump = false;
                if (jumpCnt++ == 0)
                {
                    rider.animation.CrossFade("JumpEnter");

                    // The vertical part is 12500 × (forceFactor + jumpOffset) /
                    // groundedWeightFactor, so (1 + 0) / 20 gives 625. The z part follows
                    // rear-wheel spin. The whole vector is then scaled by the body's x euler angle
                    // over 360.
                    Vector3 force = new Vector3(0, 12500 * (forceFactor + jumpOffset) / groundedWeightFactor, rearWheel.transform.rigidbody.angularVelocity.x * 12.12f) * body.rotation.eulerAngles.x / 360f;
                    body.AddForce(force);
                }

            }

            // Volume follows wheel spin relative to speed, with a floor of 0.5. Pitch rises by
            // spin / 200, capped at +0.25, so spin 20 gives 1.1 and spin 100 gives 1.25.
            audio.volume = Mathf.Max(rearWheel.rigidbody.angularVelocity.magnitude / speed, 0.5f);
            audio.pitch = 1f + Mathf.Min(rearWheel.rigidbody.angularVelocity.magnitude / 200f, 0.25f);
            if (!audio.isPlaying)
                audio.Play();
        }
        else
        {
            // While uncontrollable, the engine is silent and the body cannot rotate.
            if(audio.isPlaying)audio.Stop();
            body.constraints = RigidbodyConstraints.FreezeRotation;
        }
    }
    
}
