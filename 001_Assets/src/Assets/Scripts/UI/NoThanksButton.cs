/*
 * Handles a button click, allowed only while ShowPopUp.HasClicked is clear. When RootSingleton
 * asks to go to the main menu, the click moves gui_main aside. Otherwise it turns off this
 * collider and myFBCollider, starts myFixer's scene loading, hides the children and shows a
 * loading object. Update then waits for myFixer to finish, sends
 * PM_WORLDCONTROLLER_START_INTRO_LEVEL once and starts myRoot's fade.
 */
using UnityEngine;
using Yodo1SDK;


public class NoThanksButton : MonoBehaviour {
	
	bool myHasClicked;
	
	public WelcomeController myRoot;
	
	public BoxCollider myFBCollider;
	
	public GameObject myLoading;
	
	public GameObject[] myChilds;
	
	public GameObject gui_main;
	
	public LevelFixer myFixer;
	
	bool hasSendPlayMessage;

	// Use this for initialization
	void OnEnable () 
	{
		myLoading.SetActiveRecursively(false);
	}
	
	void OnClick()
	{
        if (ShowPopUp.HasClicked == false)
		{			
			if (myHasClicked)
			{
				return;
			}
			ShowPopUp.HasClicked = true;
			if (RootSingleton.GetInstance().isGoToMainMenu)
			{
				gui_main.transform.localPosition=new Vector3(2000f,0,-542.6022f);
				// The flag is cleared at once here, so this branch can run again on later clicks.
				ShowPopUp.HasClicked = false;
			}
			else
			{
				myHasClicked = true;
				this.GetComponent<BoxCollider>().enabled = false;
				myFBCollider.enabled = false;
				
				myFixer.StartLoadScenes();
				
				for (int i = 0; i < myChilds.Length; i++)
				{
					myChilds[i].active = false;
				}
				myLoading.SetActiveRecursively(true);
			}   
		}
	}
	
	
	/// <summary>
	/// Each of the three listed results clears ShowPopUp.HasClicked, which lets clicks gated on
	/// that flag through again.
	/// </summary>
	public void PayCallbackunlock(string s){
		Valdedor4GameSmsPay.PayCallbackParams tmp=new Valdedor4GameSmsPay.PayCallbackParams(s);
		if(tmp.result== Valdedor4GameSmsPay.PayCallbackParams.Result.Sucess)
		{
			ShowPopUp.HasClicked = false;
		}
		else if (tmp.result == Valdedor4GameSmsPay.PayCallbackParams.Result.Cancel)
		{
			ShowPopUp.HasClicked = false;
		}
		else if (tmp.result == Valdedor4GameSmsPay.PayCallbackParams.Result.Fail)
		{
			ShowPopUp.HasClicked = false;
		}
	}
	
	void Update()
	{
		if(hasSendPlayMessage == false)
		{
			// hasSendPlayMessage limits this to one send, even though Update keeps running.
			if(myHasClicked == true && myFixer.isDone == true)
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_WORLDCONTROLLER_START_INTRO_LEVEL);
				hasSendPlayMessage = true;
				
				myRoot.StartFade();
			}
		}
		

	}
}
