/*
 * Waits for the popup's animation to finish, then after 1.1 seconds asks the Postmaster to hide
 * the popup, show the top bar menu and move in the level system.
 */
using UnityEngine;

public class LevelUpCharger : MonoBehaviour {

	public UILabel myLabel;
	public Transform myLevelBar;
	public Transform myParticleTransform;
	public Animation myAnimation;
	private bool myIsDone;
	private Vector3 myStartScale = new Vector3(0,60.86244f,1);
	private Vector3 myMaxScale = new Vector3(478.21f,60.862446f,1);
	private Vector3 myStartPos = new Vector3(-239.3898f, -33.27063f,0);
	private Vector3 myEndPos = new Vector3(238.8202f,-33.27063f,0);

	void OnEnable() {
		myIsDone = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		// myIsDone makes this fire once per enable, and OnEnable clears it so a reused popup runs
		// the sequence again.
		if(!myAnimation.isPlaying && !myIsDone)
		{
			myIsDone = true;
			Invoke("HidePopUp", 1.1f);
		}
	}
	
	private void HidePopUp()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
	}


}
