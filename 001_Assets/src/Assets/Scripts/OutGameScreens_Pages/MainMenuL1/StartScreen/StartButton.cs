/*
 * A click starts a level by sending PM_START_A_LEVEL and playing the Go particle effect at the
 * button. While the shop tutorial is on, a click works only after a PM_NEXT_STEP_IN_TUTORIAL
 * message with non-null UserData has armed the button. That click also sends PM_SHOP_TUTORIAL_DONE
 * and turns the tutorial flag off.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
    private bool myHasToCompleteTutorial;
    private Transform myTransform;

    // Use this for initialization
    void Awake()
    {
        myTransform = transform;
    }

    void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
    }

    void OnClick()
    {
        if (RootSingleton.GetInstance().IsTutorialShopOn == false || myHasToCompleteTutorial == true)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_START_A_LEVEL);
            // Disarms the button, so each tutorial step message allows one start.
            myHasToCompleteTutorial = false;

            RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(myTransform.position, EParticleSystemPayload.Go);
            if (RootSingleton.GetInstance().IsTutorialShopOn == true)  //...special for boosters
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOP_TUTORIAL_DONE);
                RootSingleton.GetInstance().IsTutorialShopOn = false;
            }   
        }
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_NEXT_STEP_IN_TUTORIAL)
        {
            // A step message without UserData leaves the button as it was.
            if (aMessage.UserData == null)
            {
                return;
            }
            myHasToCompleteTutorial = true;
        }
    }
}
