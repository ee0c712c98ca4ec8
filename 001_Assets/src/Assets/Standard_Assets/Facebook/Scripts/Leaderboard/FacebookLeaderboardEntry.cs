using UnityEngine;

// One row ("LB_Nr_<i>") of the Facebook leaderboard; FacebookLeaderboard adds it and fills in the fields.
public class FacebookLeaderboardEntry : MonoBehaviour
{
	public string myFBFirstName;
	public string myScore;
	public long myFBId;
	public UITexture myTexture;
	public UISysFontLabel myUILabel;
	public GameObject mySendHeartButton;
	public GameObject myAskHeartButton;
	public GameObject myInviteFriendButton;
	public GameObject myPlayerSelection;

	// the row pops up to this scale and back
	public float myAnimateScale = 1.15f;
	public float myAnimateTime = 0.15f;

	private Vector3 myScale;
	private Tween myTween;

	private void Awake()
	{
		myScale = transform.localScale;
	}

	private void OnDestroy()
	{
		StopAnimate();
	}

	// Empties the row: no friend, no picture or name, only the invite button.
	public void Reset()
	{
		StopAnimate();

		myFBFirstName = string.Empty;
		myScore = string.Empty;
		myFBId = 0;

		if (myTexture != null)
		{
			myTexture.gameObject.active = false;
		}
		if (myUILabel != null)
		{
			myUILabel.gameObject.active = false;
		}
		if (mySendHeartButton != null)
		{
			mySendHeartButton.SetActiveRecursively(false);
		}
		if (myAskHeartButton != null)
		{
			myAskHeartButton.SetActiveRecursively(false);
		}
		if (myInviteFriendButton != null)
		{
			myInviteFriendButton.SetActiveRecursively(true);
		}
		if (myPlayerSelection != null)
		{
			myPlayerSelection.active = false;
		}
	}

	// A short pop of the row.
	public void StartAnimate()
	{
		StopAnimate();
		myTween = Go.to(transform, myAnimateTime, new TweenConfig()
			.scale(myScale * myAnimateScale, false)
			.setIterations(2, LoopType.PingPong)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.onComplete(OnAnimateComplete));
	}

	private void OnAnimateComplete(AbstractTween aTween)
	{
		myTween = null;
		transform.localScale = myScale;
	}

	private void StopAnimate()
	{
		if (myTween != null)
		{
			myTween.destroy();
			myTween = null;
			transform.localScale = myScale;
		}
	}
}
