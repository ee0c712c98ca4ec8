/*
 * Shows one part of the consumable tutorial, chosen by the Completed_Consumable_Tutorial pref: the
 * part index picks the particle x position, the item sprite and the label text. PauseAnimation
 * freezes the tutorial animation, and each PM_NEXT_STEP_IN_TUTORIAL resumes it and moves to the
 * next particle system. PM_SHOP_TUTORIAL_DONE plays the end animation, and Update deactivates
 * myRoot once it finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConsumableTutorialAnimation : MonoBehaviour {
    bool myAnimationPlaying = false;
    public string myAnimationstate;
    public string myEndstate;

    public Animation myEndAnimation;
    int myCurrentIndex = 0;
    public List<ParticleSystem> mySystems;
    public List<float> myParticleXPos;
    public Transform myParticleTransform;

    public GameObject myRoot;

    public UILabel myLabel1;

    Localization myLocalization;

    public UISprite mySprite;

    void Awake()
    {
        myLocalization = Localization.instance;
    }

    void OnEnable()
    {
        mySystems[1].Clear(true);
        myCurrentIndex = 0;

        // A missing pref reads as 0, the first part; myParticleXPos needs an entry for every part
        // index.
        int tutorialPart = PlayerPrefs.GetInt("Completed_Consumable_Tutorial");

        myParticleTransform.localPosition = new Vector3(myParticleXPos[tutorialPart], 889.4f, 750.2931f);
        ChangeSprite(tutorialPart);

        if (tutorialPart > 0)
        {
            // Parts after the first use a suffixed key, so part 2 reads "TUTORIAL_8_1_2".
            myLabel1.text = myLocalization.Get("TUTORIAL_8_1_" + tutorialPart);
        }
        else
        {
            myLabel1.text = myLocalization.Get("TUTORIAL_8_1");
        }

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOP_TUTORIAL_DONE);
    }

    void OnDisable()
    {        
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOP_TUTORIAL_DONE);
    }

    void Update()
    {
        if (myAnimationPlaying && !myEndAnimation.isPlaying)
        {
            myAnimationPlaying = false;
            myRoot.SetActiveRecursively(false);
        }
    }

    public void PauseAnimation()
    {
        animation[myAnimationstate].speed = 0;
    }

    void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_NEXT_STEP_IN_TUTORIAL)
        {
            animation[myAnimationstate].speed = 1;
            mySystems[myCurrentIndex].Stop();
            mySystems[myCurrentIndex].Clear();
            mySystems[myCurrentIndex].gameObject.active = false;
            // The index grows by one per step, so mySystems needs one more entry than the number
            // of step messages.
            myCurrentIndex++;
            mySystems[myCurrentIndex].Play();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOP_TUTORIAL_DONE)
        {
            myEndAnimation.Play(myEndstate);
            myAnimationPlaying = true;
            mySystems[myCurrentIndex].Stop();
            mySystems[myCurrentIndex].Clear();
            mySystems[myCurrentIndex].gameObject.active = false;

            int tutorialPart = PlayerPrefs.GetInt("Completed_Consumable_Tutorial");
            // The part only advances when already above 0, so a stored 0 stays 0.
            if (tutorialPart > 0)
            {
                PlayerPrefs.SetInt("Completed_Consumable_Tutorial", tutorialPart + 1);
            }
        }


    }

    /// <summary>
    /// Indices 0 to 3 map to item sprites; any other value leaves the sprite unchanged.
    /// </summary>
    private void ChangeSprite(int index)
    {
        if (index == 0)
        {
            mySprite.spriteName = "Item_Grenade";
        }
        else if (index == 1)
        {
            mySprite.spriteName = "Item_SlowMo";
        }
        else if (index == 2)
        {
            mySprite.spriteName = "Item_X_Ray";
        }
        else if (index == 3)
        {
            mySprite.spriteName = "Item_ColorPick";
        }
    }
}
