/*
 * Acts on a click only when the stored navigation tutorial state exceeds 2: if the level is paused
 * or the shop flag is 1 it sends myEventMessage, otherwise PM_PLAY_HEART_ANIM with 1 when
 * myCheckNextLevel is set, else 0.
 */
using UnityEngine;


public class MainPlayButton : MonoBehaviour 
{

	public PMMessageType myEventMessage;
	public bool myCheckNextLevel;
	private bool hasClicked;
	
	void OnEnable()
	{
		hasClicked = false;
	}
	
	void OnClick()
	{
		// Let the user play if they're past the navigation tutorial
		if(PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
		{
			if (hasClicked)
			{
				return;
			}
			// Blocks repeat clicks until the next OnEnable.
			hasClicked = true;
			
			bool isPaused = RootSingleton.GetInstance().LevelIsPaused;
			
			if (!isPaused && PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
			{
				isPaused = true;	
			}
			
			if (isPaused)
			{
				Postmaster.GetInstance().SendMessage(myEventMessage);
			}
			else
			{
				int next = 0;
				if (myCheckNextLevel)
				{
					next = 1;
				}				
			 	
				// With zero stored hearts the guard is released so the button can be pressed
				// again.
				if (PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
				{
					hasClicked = false;
				}			 	
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_HEART_ANIM, next);	
				
								
			}
		}
	}
		
}
