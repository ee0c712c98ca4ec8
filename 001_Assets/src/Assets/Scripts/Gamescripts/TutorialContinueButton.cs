/*
 * One-shot button: the first click plays the tutorial panel tween backwards and sends
 * mySendTutorialState, which is 5 unless set in the inspector. myHasClicked is never reset, so
 * later clicks are ignored.
 */
using UnityEngine;

public class TutorialContinueButton : MonoBehaviour
{
	public TutorialTween myTutorialTween;

	public InfoSpawner myInfoSpawner;

	public int mySendTutorialState = 5;

	private bool myHasClicked;

	private void OnClick()
	{
		if (this.myHasClicked)
		{
			return;
		}
		this.myHasClicked = true;
		this.myTutorialTween.Deactivate();
		this.myInfoSpawner.SetTutorialState(this.mySendTutorialState);
	}
}
