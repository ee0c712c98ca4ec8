/*
 * Intro tutorial panel that slides to local y 3.160297 over 0.4 s when enabled and stays until the
 * goal score reaches 4200. Update then plays the same tween backwards once, guarded by
 * isDeactivating. When the reversed run completes, the tween, the tutorial camera and this object
 * are destroyed.
 */
using UnityEngine;

public class TutorialIntroLast : MonoBehaviour
{
	public Transform myPanel;

	public GameObject myTutorialCamera;

	private Tween myTween;

	private bool isDeactivating;

	private void OnEnable()
	{
		this.myTween = Go.to(this.myPanel, 0.4f, new TweenConfig().localPosition(new Vector3(0f, 3.160297f, 0f), false).onComplete(this.OnTweenComplete));
		// Kept after completion so Deactivate can play it backwards.
		this.myTween.autoRemoveOnComplete = false;
	}

	private void OnDisable()
	{
		this.myTween.destroy();
	}

	private void Update()
	{
		if (!this.isDeactivating && MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore >= 4200)
		{
			this.Deactivate();
		}
	}

	private void Deactivate()
	{
		this.myTween.playBackwards();
		this.isDeactivating = true;
	}

	private void OnTweenComplete(AbstractTween aTween)
	{
		if (aTween.isReversed)
		{
			this.myTween.destroy();
			base.gameObject.SetActiveRecursively(false);
			UnityEngine.Object.Destroy(this.myTutorialCamera);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
