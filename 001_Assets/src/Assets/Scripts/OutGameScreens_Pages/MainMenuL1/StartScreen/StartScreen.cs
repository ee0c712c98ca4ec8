/*
 * Runs the start screen as a small state machine ticked in Update. From Null it waits 1 s, plays
 * the "start" clip with "idle" queued, then passes through Start to Idle. A
 * PM_START_SCREEN_START_END message carrying an int ID is accepted only in Idle and moves the
 * screen to End. 0.3 s later it sends PM_MAIN_MENU_BUTTON_PRESSED with that ID, starts the
 * background camera's spline movement and returns to Null.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour
{
    public float myBlendTime = 0.4f;
    private float myMaxTime = 0.3f;
    private float myStartDelayTimer = 1.0f;
    private float myDelayTimer;
    private Animation myAnimation;

    private int myID;

    private Camera myCamera;
    private SplineController mySplineController;

    private StartStates myCurrentState = StartStates.State_Null;

    void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_START_SCREEN_START_END);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_START_SCREEN_START_END);
    }

    void Start()
    {
        // Keeps the last camera named Camera_Background. One must exist when Start runs, or the
        // GetComponent call below is made on a null camera.
        for (int index = 0; index < Camera.allCameras.Length; ++index)
        {
            if (Camera.allCameras[index].name == "Camera_Background")
            {
                myCamera = Camera.allCameras[index];
            }
        }

        mySplineController = myCamera.GetComponent<SplineController>();
        myAnimation = animation;
    }

    void Update()
    {
        if (myCurrentState == StartStates.State_Null)
        {
            StartDelay();
        }
        if (myCurrentState == StartStates.State_Start)
        {
            FadeUp();
        }

        if (myCurrentState == StartStates.State_End)
        {
            FadeDown();
        }
    }

    private void StartDelay()
    {
        // The delay runs only once: after it fires the timer stays at 0, so a later return to Null
        // does not replay the intro.
        if (myStartDelayTimer == 0)
        {
            return;
        }

        myStartDelayTimer -= Time.deltaTime;
        if (myStartDelayTimer <= 0)
        {
            myStartDelayTimer = 0;
            myAnimation.Play("start");
            myAnimation.CrossFadeQueued("idle", 0.3f);
            myCurrentState = StartStates.State_Start;
        }
    }

    private void FadeUp()
    {
        myCurrentState = StartStates.State_Idle;
    }

    private void FadeDown()
    {
        myDelayTimer -= Time.deltaTime;
        if (myDelayTimer <= 0)
        {
            myCurrentState = StartStates.State_Null;

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_MAIN_MENU_BUTTON_PRESSED, myID);
			mySplineController.PlayMovement(2,3,1.0f);
        }
    }

    private void StartEnd(int aID)
    {
        // Messages that arrive in any other state, including during the intro or the 0.3 s wait,
        // are ignored.
        if (myCurrentState == StartStates.State_Idle)
        {
            myCurrentState = StartStates.State_End;
            myID = aID;
            myDelayTimer = 0.3f;
        }
    }

    private void StartEveryThing()
    {
        myCurrentState = StartStates.State_Idle;
    }

    private void ReciveMessage(EventMessage aMessage)
    {

        if (aMessage.PMMessageType == PMMessageType.PM_START_SCREEN_START_END)
        {
            // UserData must be a boxed int.
            StartEnd((int)aMessage.UserData);
        }
    }

    private enum StartStates
    {
        State_Null,
        State_Start,
        State_Idle,
        State_End
    }
}
