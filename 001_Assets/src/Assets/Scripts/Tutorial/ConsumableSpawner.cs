/*
 * Ends the consumable tutorial once myWave is nearly empty: with no children left, or one or two
 * left that are then removed, it stops slow motion, plays Tutorial_End and moves to state 1. In
 * state 1 it clears shapes still in the scene, and once the animation stops it deactivates the
 * wave's parent, records the tutorial as shown and reloads the world with InGameGui and the
 * current level added. A PM_MOVE_AWAY_SLOTS message swaps two panels with a shrink-then-grow
 * tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConsumableSpawner : MonoBehaviour
{
    public Transform myWave;

    float TutorialTimer = 0;
    public GameObject myTutorialScreen;
    public GameObject myStartup;

    int myTutorialState = 0;

    ChainManager myChainManager;

    public bool mySendTakenAllShapes = false;

    public List<Transform> myPanels;

    void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
    }

    void RecieveMessage(global::EventMessage aMessage)
    {
        // The panel swap needs exactly two panels, since OnTweenComplete reads index 0 and 1.
        if (aMessage.PMMessageType == PMMessageType.PM_MOVE_AWAY_SLOTS && myPanels.Count == 2)
        {
            ScaleDown();
        }
    }

    
    void Start()
    {
        myChainManager = myStartup.GetComponent<ChainManager>();
    }


    void Update()
    {
        if (myTutorialState == 0)
        {
            if (myWave.childCount == 0)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
                myTutorialScreen.animation.Play("Tutorial_End");
                myTutorialState = 1;
                // TakenAllShapes is broadcast to this object and its children only when configured
                // here; the branch below always sends it.
                if (mySendTakenAllShapes)
                {
                    BroadcastMessage("TakenAllShapes");
                }
            }
            else if (myWave.childCount == 1 || myWave.childCount == 2)
            {
                // The remaining one or two shapes are removed for the player.
                for (int i = 0; i < myWave.childCount; i++)
                {
					myWave.GetChild(i).GetComponent<GameShape>().RemoveFromQueue();
                }

                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
                myTutorialScreen.animation.Play("Tutorial_End");
                myTutorialState = 1;

                BroadcastMessage("TakenAllShapes");
            }
        }
        else if (myTutorialState == 1 && MainSingleton.GetInstance().ShapeContainer.GetCount() > 0)
        {
            MainSingleton.GetInstance().ShapeContainer.ClearShapesInScene();
        }
        else if (myTutorialState == 1 && !myTutorialScreen.animation.isPlaying)
        {
            myWave.parent.gameObject.SetActiveRecursively(false);
            // -1 marks the consumable tutorial as shown.
            PlayerPrefs.SetInt("ConsumableTutorial_To_Show", -1);
            PlayerPrefs.Save();
            Application.LoadLevel(RootSingleton.GetInstance().WorldName);
            Application.LoadLevelAdditive("InGameGui");
            Application.LoadLevelAdditive(RootSingleton.GetInstance().CurrentLevelToLoad);
        }
        else 
        {
            // Reached in state 1 while the animation still plays and the container is empty; a
            // lone remaining child is removed.
            if (myWave.childCount == 1)
            {
                myWave.GetChild(0).GetComponent<GameShape>().RemoveFromQueue();
            }
        }
    }



    private void ScaleDown()
    {
        // Shrinks panel 0 over 0.1 seconds to an absolute scale; the time-scale-independent update
        // keeps it running whatever Time.timeScale is.
        Go.to(myPanels[0], 0.1f, new TweenConfig().scale(new Vector3(0.0002592666f, 0.0002592666f, 0.003906f), false).setIterations(1, LoopType.None).onComplete(OnTweenComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate));                   
    }

    private void OnTweenComplete(AbstractTween aTween)
    {
        myPanels[0].gameObject.SetActiveRecursively(false);
        myPanels[1].gameObject.SetActiveRecursively(true);
        // Panel 1 starts at the shrunken size and grows to a uniform scale.
        myPanels[1].localScale =  new Vector3(0.0002592666f, 0.0002592666f, 0.003906f);
        Go.to(myPanels[1], 0.1f, new TweenConfig().scale(new Vector3(0.003906f, 0.003906f, 0.003906f), false).setIterations(1, LoopType.None).setUpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
