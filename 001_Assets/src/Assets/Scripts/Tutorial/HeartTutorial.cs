/*
 * Shows a fade overlay behind a popup: OnEnable fades myAlpha to 0.5 after a short delay, Update
 * copies it to the fade sprite each frame, and Clicked fades it back to 0, then hides the overlay
 * and sends hide messages.
 */
using UnityEngine;

public class HeartTutorial : MonoBehaviour 
{
    public Transform myPopUpFadeRoot;
	public GameObject myFadeRoot;
	public UISprite myFadeSprite;
	
	private Vector3 myPopPos = Vector3.zero;
	
	public UILabel myDesc;
	
	public float myAlpha{get;set;}
	
	void OnEnable()
	{
		if(myDesc != null)
		{
			// Builds the text from two localized strings around the stored refill timer; myDesc is
			// optional.
			myDesc.text = Localization.instance.Get("YouGet") +  PlayerPrefs.GetInt("Refill_Heart_Timer").ToString() + Localization.instance.Get("Minutes");
		}
		
		myPopPos.z = 0.1f;
		myPopUpFadeRoot.localPosition = myPopPos;
		myFadeRoot.SetActiveRecursively(true);
		myAlpha = 0;
		
		// Time-scale independent, so the fade still runs when the game's time scale is 0.
		Go.to(this, 0.1f, new TweenConfig().
			floatProp("myAlpha",0.5f,false).
			setDelay(0.2f).
			setIterations(1,LoopType.None).
			setUpdateType(UpdateType.TimeScaleIndependentUpdate));
		
		myFadeSprite.alpha = myAlpha;
	}
	
	void Update()
	{
		myFadeSprite.alpha = myAlpha;
	}
	
	public void Clicked()
	{
		Go.to(this, 0.1f, new TweenConfig().
			floatProp("myAlpha",0f,false).
			onComplete(OnTweenComplete).
			setIterations(1,LoopType.None).
			setUpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
	
	void OnTweenComplete(AbstractTween aTween)
	{
		myFadeRoot.SetActiveRecursively(false);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
		
		// Which menu is hidden depends on the Completed_Level_Show_Shop flag; otherwise
		// PM_HIDE_MAIN_MENU is sent with 1.
		if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_PUP_MENU);
		}
		else
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_MAIN_MENU, 1);
		}
	}
}
