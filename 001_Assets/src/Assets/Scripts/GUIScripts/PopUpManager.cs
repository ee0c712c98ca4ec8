/*
 * A central popup switcher driven by Postmaster messages. myPupUps is indexed by the PopUpScreens
 * value in each PopUpStruct, and one ScaleScreen at a time is tracked as current. Showing a popup
 * enables and activates the chosen screen and passes it the previous one to hide. It also turns on
 * the collider and the shared PopUpFade. Hiding either reopens the saved popup, after a
 * PM_SHOW_POP_UP_SAVE_LAST replaced it, or runs two chained timer tweens that deactivate the
 * screen and then clear the state.
 */
using UnityEngine;
using System.Collections.Generic;
public class PopUpManager : MonoBehaviour 
{
    public GameObject myPopUpFade;
    public UISlicedSprite myPopUpBG;
	public List<ScaleScreen> myPupUps;
	private BoxCollider myCollider;
	
    private ScaleScreen myCurrentScaleScreen;
    private PopUpScreens myCurrentPopScreen;
    public float myTimer { get; set; }
    public float myTimer2 { get; set; }
	/// <summary>
	/// Set when a save-last popup replaced another. myLastPopStruct is written only by
	/// PM_SHOW_POP_UP, so the next hide brings back the last normally shown popup.
	/// </summary>
	private bool myBackToLastPopUp;
    private PopUpStruct myLastPopStruct;
	/// <summary>
	/// Stays true from the start of a hide until its second timer finishes. It blocks a second
	/// hide, and a show clears it, which makes DeactivateCurrentScreen return early.
	/// </summary>
	private bool myHideScreen;
	
	private void Awake()
	{
        myCollider = GetComponent<BoxCollider>();
		myCollider.enabled = false;
	}

    private void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOW_POP_UP);
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_HIDE_POP_UP);
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_WORLD_MAP_LOADED);
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOW_POP_UP_SAVE_LAST);		
    }
	
	private void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOW_POP_UP);
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_HIDE_POP_UP);
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_WORLD_MAP_LOADED);
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOW_POP_UP_SAVE_LAST);
    }
	
    private void ReciveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_POP_UP)
        {
            PopUpStruct lStruct = (PopUpStruct)aMessage.UserData;

            // Asking for the screen that is already current does nothing.
            if (myCurrentScaleScreen == myPupUps[(int)lStruct.myScreen])
                return;

            GameObject lDeactiveObj = null;
            if (myCurrentScaleScreen != null)
            {
                lDeactiveObj = myCurrentScaleScreen.gameObject;

                // While the daily reward popup is current, no other popup can replace it; it has
                // to be hidden first.
                if (myCurrentPopScreen == PopUpScreens.PUS_DAILY_REWARD_SCREEN)
                    return;
            }
            myCurrentScaleScreen = myPupUps[(int)lStruct.myScreen];
            myCurrentScaleScreen.gameObject.SetActiveRecursively(true);
            myCurrentScaleScreen.Activate(lStruct.myTarget, lDeactiveObj);
            myCollider.enabled = true;
            myCurrentPopScreen = lStruct.myScreen;
            myPopUpFade.SetActiveRecursively(true);
            myLastPopStruct = lStruct;
            myHideScreen = false;
            
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_POP_UP)
        {
            if (myCurrentScaleScreen == null || myHideScreen)
                return;
				// Restores the last PM_SHOW_POP_UP popup and hands the save-last screen to it to
				// be hidden.
				if(myBackToLastPopUp)
				{
                    GameObject lDeactiveObj = myCurrentScaleScreen.gameObject;
					myCurrentScaleScreen = myPupUps[(int)myLastPopStruct.myScreen];
                	myCurrentScaleScreen.gameObject.SetActiveRecursively(true);
                	myCurrentScaleScreen.Activate(myLastPopStruct.myTarget, lDeactiveObj);
                	myCollider.enabled = true;
                	myCurrentPopScreen = myLastPopStruct.myScreen;
                	myPopUpFade.SetActiveRecursively(true);
                    myBackToLastPopUp = false;
				}
				else
				{
					myHideScreen = true;
		 			myTimer = 0;
	     			// A 0.05 second timer tween on myTimer delays the real deactivation. It has no
	     			// id set, so its completion takes the id 0 branch of DeactivateCurrentScreen.
	     			Go.to(this, 0.05f, new TweenConfig().floatProp("myTimer", 0.05f, false).setIterations(1, LoopType.None).onComplete(DeactivateCurrentScreen).setUpdateType(UpdateType.LateFrameRateIndependantNoDelay));

				}
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_POP_UP_SAVE_LAST)
        {
            PopUpStruct lStruct = (PopUpStruct)aMessage.UserData;

             GameObject lDeactiveObj = null;
            if (myCurrentScaleScreen != null)
            {
                lDeactiveObj = myCurrentScaleScreen.gameObject;
                myBackToLastPopUp = true;
            }
            myCurrentScaleScreen = myPupUps[(int)lStruct.myScreen];
            myCurrentScaleScreen.gameObject.SetActiveRecursively(true);
            myCurrentScaleScreen.Activate(lStruct.myTarget, lDeactiveObj);
            myCollider.enabled = true;
            myCurrentPopScreen = lStruct.myScreen;
            myPopUpFade.SetActiveRecursively(true);
            // Makes PopUpFade ignore the next PM_HIDE_POP_UP, so the dimmed background stays while
            // the manager swaps back to the saved popup.
            myPopUpFade.GetComponent<PopUpFade>().myStopHide = true;
            myHideScreen = false;
        }
    }

    private void DeactivateCurrentScreen(AbstractTween aTween)
    {
        if (!myHideScreen)
            return;
	    // Stage 0 starts the screen's own Deactivate and a 0.2 second wait tagged id 1. Stage 1
	    // clears the current screen and the collider. Until then, showing the same screen again
	    // returns early, because it still counts as current.
	    if (aTween.id == 0)
		{
        myCurrentScaleScreen.Deactivate();
        myTimer2 = 0;
        	Go.to(this, 0.2f, new TweenConfig().floatProp("myTimer2", 0.05f, false).setIterations(1, LoopType.None).onComplete(DeactivateCurrentScreen).setId(1).setUpdateType(UpdateType.LateFrameRateIndependantNoDelay));
		}
		else if(aTween.id == 1)
		{
            myHideScreen = false;
            myCurrentScaleScreen = null;
            myCollider.enabled = false;
		}
    }
}
