/*
 * Shows achievement banners one at a time. Each banner message adds a localized achievement name
 * to a queue, and Update runs a three-stage cycle: slide the banner in, slide it back out, then
 * hide it and drop the name. The tween turning its own enabled flag off marks the end of each
 * slide, and the two playing flags record which slide is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementPopUp : MonoBehaviour
{
	public GameObject myChild;
	public GameObject myTweenObject;
	public GameObject myCamera;
	public UILabel myDescription;

	private TweenPosition myTweenPosition;
	private bool myTweenerDownPlaying;
	private bool myTweenerUpPlaying;
	private List<string> myClearedAchievements;
	private Localization myLocalization;
	
	private void Awake()
	{
		myClearedAchievements = new List<string>(5);
		myLocalization = Localization.instance;
		// Creates the tween once and disables it at once, so it does not run before a banner is
		// queued.
		myTweenPosition = TweenPosition.Begin(myTweenObject, 1.0f, Vector3.zero);
		myTweenPosition.enabled = false;
	}

	private void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOW_ACHIEVEMENTS_BANNER);
	}

	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOW_ACHIEVEMENTS_BANNER);
	}

	private void ReciveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_SHOW_ACHIEVEMENTS_BANNER)
		{
			// UserData carries the enum value as an int, and the enum's name is used as the
			// localization key.
			AchievementsTypes type = (AchievementsTypes)((int)aMessage.UserData);
			myClearedAchievements.Add(myLocalization.Get(type.ToString()));
		}
	}

	private void Update()
	{
		if(myClearedAchievements.Count == 0) return;

		if(myTweenerDownPlaying && !myTweenPosition.enabled)
		{
			myTweenPosition.Play(false, 3.0f);
			myTweenerDownPlaying = false;
			myTweenerUpPlaying = true;
		}
		else if(myTweenerUpPlaying && !myTweenPosition.enabled)
		{
			myChild.SetActiveRecursively(false);
			myCamera.active = false;
			myClearedAchievements.RemoveAt(0);
			myTweenerUpPlaying = false;
		}
		else if(!myTweenerUpPlaying && !myTweenerDownPlaying)
		{
			myDescription.text = myClearedAchievements[0];
			myChild.SetActiveRecursively(true);
			myCamera.active = true;
			myTweenPosition.Play(true);
			myTweenerDownPlaying = true;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_ACHIEVEMENT_BANNER);
		}
	}
}
