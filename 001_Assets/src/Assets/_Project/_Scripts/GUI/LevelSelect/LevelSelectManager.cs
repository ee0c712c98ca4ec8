/*
 * Activates its first child and all its descendants on PM_SHOW_LEVEL_SELECT, subscribing in Awake
 * and unsubscribing only in OnDestroy.
 */
using UnityEngine;

public class LevelSelectManager : MonoBehaviour 
{
	
	private GameObject myChild;
			
	void Awake()
	{
		
		// Requires at least one child.
		myChild = transform.GetChild(0).gameObject;
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
		
	}
	
	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);		
	}
	
	
	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_SHOW_LEVEL_SELECT)
		{
			myChild.SetActiveRecursively(true);		
		}
	}		
}
