/*
 * Listens for PM_CHEST_OPEN only while enabled, then runs chest_start at normal speed and queues
 * chest_idle to play once the current animations complete.
 */
using UnityEngine;

public class LevelUpChest : MonoBehaviour {
	
	private Animation myAnimation;
	private AnimationState myCurrentAnimationState; 
		
	void Awake()
	{
		myAnimation = animation;
	}
	
	void OnEnable ()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
	}
	
	void OnDisable ()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
	}
	
	void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_CHEST_OPEN)
		{
			myAnimation["chest_start"].speed = 1;
			myAnimation.PlayQueued("chest_idle", QueueMode.CompleteOthers);
		}
	}
}
