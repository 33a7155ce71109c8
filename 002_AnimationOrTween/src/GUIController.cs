/*
 * Bridges on-screen buttons and device tilt to the motorcycle object given through
 * SetControlledObj, passing each input as a SendMessage such as SetLeft or SetAccelerate. Failed
 * and Finish end a run: they blur the main camera, stop the timer, make the bike uncontrollable
 * and open the result panel for the current level mode. SetControlledObj must be called before
 * Start, because Start reads the Motorcycle_Controller on that object.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
    
    public enum controllerType
    {
        Invalid,
        Touch, 
        Tilt
    };
    /// <summary>
    /// Static, so the chosen scheme is shared by every instance, and Motorcycle_Controller reads it
    /// to decide whether tilt strength scales its torque. Invalid skips the per-frame handling
    /// here.
    /// </summary>
    public static controllerType ctrlType = controllerType.Touch;

    /// <summary>
    /// Dead zone on Input.acceleration.x. With 0.2, a reading of 0.3 steers right, -0.3 steers left
    /// and 0.1 releases both.
    /// </summary>
    public float tiltSensitivity;


    public GameObject leftBtn;
    public GameObject rightBtn;

    public GameObject finishInterface;
    public GameObject failedInterface;
    public GameObject timeInterface;
    public GameObject challengeOverInterface;

    private GameObject controlledObj;


    // Use this for initialization
    void Start()
    {
        // Time scale is reset to 1 at scene start. The bike begins uncontrollable, with its
        // rotation frozen, until isControllable is set elsewhere.
        Time.timeScale = 1f;
        controlledObj.GetComponent<Motorcycle_Controller>().isControllable = false;
    }



    public GameObject SetControlledObj(GameObject obj)
    {
        controlledObj = obj;
        return controlledObj;
    }

    void Update()
    {
        if (ctrlType != controllerType.Invalid)
        {
            // In tilt mode the left and right buttons are hidden and direction is reset from the
            // accelerometer every frame, so at most one of SetLeft and SetRight is true.
            if (ctrlType == controllerType.Tilt)
            {
                leftBtn.SetActive(false);
                rightBtn.SetActive(false);

                if (Input.acceleration.x > tiltSensitivity)
                {
                    controlledObj.SendMessage("SetRight", true);
                    controlledObj.SendMessage("SetLeft", false);
                }
                else if (Input.acceleration.x < -tiltSensitivity)
                {
                    controlledObj.SendMessage("SetLeft", true);
                    controlledObj.SendMessage("SetRight", false);

                }
                else
                {
                    controlledObj.SendMessage("SetRight", false);
                    controlledObj.SendMessage("SetLeft", false);
                }
            }
            else
            {
                leftBtn.SetActive(true);
                rightBtn.SetActive(true);
            }

        }
    }




    public void Failed()
    {
        // Looked up by name on each call, and the blur is enabled even when no panel is opened
        // afterwards.
        GameObject mainCam = GameObject.Find("Main Camera");
        mainCam.GetComponent<Blur>().enabled = true;
        switch (SceneManager.levelMode)
        {
            case LevelMode.NormalMode:
                // Failure is shown only while the finish panel is hidden. In challenge mode the
                // challenge-over panel plays that role.
                if (finishInterface.activeSelf == false)
                {
                    timeInterface.SendMessage("SetCountingTime", false);
                    controlledObj.GetComponent<Motorcycle_Controller>().isControllable = false;
                    failedInterface.SetActive(true);

                    failedInterface.GetComponent<Failed>().OnFailed();
                }
                break;
            case LevelMode.ChallengeMode:
                if (challengeOverInterface.activeSelf == false)
                {
                    timeInterface.SendMessage("SetCountingTime", false);
                    controlledObj.GetComponent<Motorcycle_Controller>().isControllable = false;
                    failedInterface.SetActive(true);

                    failedInterface.GetComponent<Failed>().OnFailed();
                }
                break;
            default:
                break;
        }
    }

    public void Finish()
    {
        GameObject mainCam = GameObject.Find("Main Camera");
        mainCam.GetComponent<Blur>().enabled = true;

        switch (SceneManager.levelMode)
        {
            case LevelMode.NormalMode:
                // Both modes check the failed panel, so finishing after a failure adds only the
                // blur. FreezeMotor locks the wheels before control is removed.
                if (failedInterface.activeSelf == false)
                {
                    timeInterface.SendMessage("SetCountingTime", false);
                    controlledObj.GetComponent<Motorcycle_Controller>().FreezeMotor();
                    controlledObj.GetComponent<Motorcycle_Controller>().isControllable = false;

                    finishInterface.SetActive(true);

                    finishInterface.GetComponent<Finished>().OnFinished();

                }
                break;
            case LevelMode.ChallengeMode:
                if (failedInterface.activeSelf == false)
                {
                    timeInterface.SendMessage("SetCountingTime", false);
                    controlledObj.GetComponent<Motorcycle_Controller>().FreezeMotor();
                    controlledObj.GetComponent<Motorcycle_Controller>().isControllable = false;

                    challengeOverInterface.SetActive(true);

                    challengeOverInterface.GetComponent<ChallengeOver>().OnChallengeOver();

                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// Button callbacks come in press and release pairs that set and clear one flag on the bike.
    /// Pressing accelerate also plays a throttle sound.
    /// </summary>
    void AccBtnOnPress()
    {
        controlledObj.SendMessage("SetAccelerate", true);
        controlledObj.SendMessage("PlayThrottleSound");
    }
    void AccBtnOnRelease()
    {
        controlledObj.SendMessage("SetAccelerate", false);
    }

    void BreakBtnOnPress()
    {
        controlledObj.SendMessage("SetBreak", true);
    }
    void BreakBtnOnRelease()
    {
        controlledObj.SendMessage("SetBreak", false);
    }

    void JumpBtnOnPress()
    {
        controlledObj.SendMessage("SetJump", true);
    }
    void JumpBtnOnRelease()
    {
        controlledObj.SendMessage("SetJump", false);
    }

    void LeftBtnOnPress()
    {
        controlledObj.SendMessage("SetLeft", true);
    }
    void LeftBtnOnRelease()
    {
        controlledObj.SendMessage("SetLeft", false);
    }

    void RightBtnOnPress()
    {
        controlledObj.SendMessage("SetRight", true);
    }
    void RightBtnOnRelease()
    {
        controlledObj.SendMessage("SetRight", false);
    }
}
