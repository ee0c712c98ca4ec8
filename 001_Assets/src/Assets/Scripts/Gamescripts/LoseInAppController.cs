/*
 * Sets up the lose popup each time it is enabled. It shows the restart-without-stars or the
 * extra-time option, or the giant mushroom offer on every third loss of a level below three stars.
 * A per-level lose counter is kept in PlayerPrefs under "<level>_LoseCounter". The colliders of
 * the shown option stay off until a 0.4 s time-scale-independent tween completes; its id, 1 or 2,
 * tells OnTweenComplete which colliders to turn back on. While MainSingleton.IsShowingTryAgain is
 * set, an enable skips counting, the tween and the sounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoseInAppController : MonoBehaviour
{
	public GameObject myRestartNoStars;

	public GameObject myExtraTime;

	public GameObject myGiantMushroom;

	public List<BoxCollider> myRestartColliders;

	public List<BoxCollider> myGiantMushroomColliders;

	public List<BoxCollider> myExtraTimeColliders;

	private PopUpStruct myPopData;

	private int myCounter = 1;

	private string myLevelName = string.Empty;

	/// <summary>
	/// Tweened only to time the 0.4 s delay before colliders are turned back on.
	/// </summary>
	public float myTimer
	{
		get;
		set;
	}

	private void Awake()
	{
		this.myPopData = default(PopUpStruct);
		this.myPopData.myIsSmal = true;
		this.myPopData.myTarget = Vector3.zero;
		this.myPopData.myScreen = PopUpScreens.PUS_LOOSE_INAPP;
		// Subscribed for the whole lifetime rather than only while enabled, so the try-again flag
		// is cleared even while the popup is hidden.
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GO_TO_MAP);
	}

	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GO_TO_MAP);
	}

	private void OnEnable()
	{
		string levelName = RootSingleton.GetInstance().CurrentLevelInfo.LevelName;
		string loseCounterKey = levelName + "_LoseCounter";
		// Defaults to 1 when the level has no stored counter.
		this.myCounter = PlayerPrefs.GetInt(loseCounterKey, 1);
		if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
		{
			MainSingleton.GetInstance().IsShowingTryAgain = false;
		}
		MainSingleton.GetInstance().ChainManager.myIsDragStopped = true;
		if (!MainSingleton.GetInstance().IsShowingTryAgain)
		{
			// Counter trace: the first loss reads 1 and stores 2, and the second stores 3. The
			// third reads 3, takes this branch and resets the counter to 1. Levels already at
			// three stars never take this branch, so their counter keeps rising.
			if (PlayerPrefs.GetInt(levelName + "_NrOfStars", 0) < 3 && this.myCounter >= 3)
			{
				this.myRestartNoStars.SetActiveRecursively(false);
				this.myExtraTime.SetActiveRecursively(false);
				this.myCounter = 1;
				PlayerPrefs.SetInt(loseCounterKey, this.myCounter);
				// The giant mushroom is left as the only visible option, and its colliders wait
				// for tween id 2. The early return skips the sound and the flag reset below.
				Go.to(this, 0.4f, new TweenConfig().floatProp("myTimer", 0.4f, false).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setId(2).onComplete(this.OnTweenComplete));
				for (int i = 0; i < this.myGiantMushroomColliders.Count; i++)
				{
					this.myGiantMushroomColliders[i].enabled = false;
				}
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);
				return;
			}
			if (!MainSingleton.GetInstance().IsShowingTryAgain)
			{
				this.myCounter++;
			}
		}
		PlayerPrefs.SetInt(loseCounterKey, this.myCounter);
		if (!MainSingleton.GetInstance().IsShowingTryAgain)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
			Go.to(this, 0.4f, new TweenConfig().floatProp("myTimer", 0.4f, false).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setId(1).onComplete(this.OnTweenComplete));
			// HasNotCompletedLevelWithStars selects the restart colliders, otherwise the
			// extra-time ones. OnTweenComplete reads it again to turn the same set back on.
			if (MainSingleton.GetInstance().WinCondition.HasNotCompletedLevelWithStars)
			{
				for (int j = 0; j < this.myRestartColliders.Count; j++)
				{
					this.myRestartColliders[j].enabled = false;
				}
			}
			else
			{
				for (int k = 0; k < this.myExtraTimeColliders.Count; k++)
				{
					this.myExtraTimeColliders[k].enabled = false;
				}
			}
		}
		if (MainSingleton.GetInstance().WinCondition.HasNotCompletedLevelWithStars)
		{
			this.myExtraTime.SetActiveRecursively(false);
		}
		else
		{
			this.myRestartNoStars.SetActiveRecursively(false);
		}
		this.myGiantMushroom.SetActiveRecursively(false);
		if (!MainSingleton.GetInstance().IsShowingTryAgain)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_LOSE_INAPP);
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SWITCH_MUSIC);
		}
		// Cleared so the next enable counts as a new loss.
		MainSingleton.GetInstance().IsShowingTryAgain = false;
	}

	private void OnTweenComplete(AbstractTween aTween)
	{
		if (aTween.id == 1)
		{
			if (MainSingleton.GetInstance().WinCondition.HasNotCompletedLevelWithStars)
			{
				for (int i = 0; i < this.myRestartColliders.Count; i++)
				{
					this.myRestartColliders[i].enabled = true;
				}
			}
			else
			{
				for (int j = 0; j < this.myExtraTimeColliders.Count; j++)
				{
					this.myExtraTimeColliders[j].enabled = true;
				}
			}
		}
		else if (aTween.id == 2)
		{
			for (int k = 0; k < this.myGiantMushroomColliders.Count; k++)
			{
				this.myGiantMushroomColliders[k].enabled = true;
			}
		}
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
		{
			MainSingleton.GetInstance().IsShowingTryAgain = false;
		}
	}
}
