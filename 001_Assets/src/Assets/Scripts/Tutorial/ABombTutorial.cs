using System.Collections.Generic;
using UnityEngine;

public class ABombTutorial : MonoBehaviour
{
	public string myAnimationstate;
	public string myEndstate;

	public Animation myEndAnimation;

	public GameObject myRoot;

	public List<ParticleSystem> mySystems;

	private bool myAnimationPlaying;
	private int myCurrentIndex = 0;

	private void OnEnable()
	{
		// Subscriptions are paired with OnDisable so a disabled tutorial gets no messages.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_SHOP_TUTORIAL_DONE); //This message is sent when a powerup is bought in the shop or closed.
	}

	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_SHOP_TUTORIAL_DONE); //This message is sent when a powerup is bought in the shop or closed.
	}

	private void Update()
	{
		if(myAnimationPlaying && !myEndAnimation.isPlaying) //so the tutorial does not hang.
		{
			myAnimationPlaying = false;
			myRoot.SetActiveRecursively(false);
		}
	}

	public void PauseAnimation()
	{
		// Speed 0 holds the current frame until the next step message sets it back to 1.
		animation[myAnimationstate].speed = 0;
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_NEXT_STEP_IN_TUTORIAL)
		{
			animation[myAnimationstate].speed = 1; //start it again.

			// Each step moves to the next entry, so mySystems needs one more entry than the number
			// of step messages received.
			mySystems[myCurrentIndex].Stop();
			mySystems[myCurrentIndex].gameObject.active = false;

			myCurrentIndex++;
			mySystems[myCurrentIndex].Play();
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_SHOP_TUTORIAL_DONE)
		{
			myEndAnimation.Play(myEndstate);
			myAnimationPlaying = true;
			mySystems[myCurrentIndex].Stop();
			mySystems[myCurrentIndex].gameObject.active = false;

			// Completion is stored in PlayerPrefs and the runtime flag is cleared too.
			PlayerPrefs.SetInt("Completed_A_BOMB_Tutorial",1);
			RootSingleton.GetInstance().ShowABombTutorial = false;
		}
	}
}
