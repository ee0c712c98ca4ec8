using UnityEngine;

public class GUI_Button_AbortStageTransition : MonoBehaviour {

	/// <summary>
	/// Reset on every enable, so each showing of the button accepts one click only.
	/// </summary>
	private bool myHasClicked = false;

	//is called when the object is enabled.
	private void OnEnable() {
		myHasClicked = false;
	}
	
	//is called when the button is clicked.
	private void OnClick() 
	{
		if(myHasClicked)
		{
			return;
		}		
		myHasClicked = true;
		
		if (MainSingleton.GetInstance().ShapeContainer.IsInTransitionToNextStage())
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);
		}
	}
}
