/*
 * Tutorial popup that slides its panel in. After 2.4 s it stretches the background, shows the
 * button and fades in all listed widgets. The panel keeps its own x and z, takes the y of
 * myTargetPos, and adds offsets on iPhone 5 and iPad. The button collider stays off until the fade
 * tween with id 1 finishes, about 3.0 s after enable (2.4 + 0.3 delay + 0.3). Deactivate plays the
 * panel tween backwards, and the end of that reversed run deactivates the object.
 */
using UnityEngine;

public class TutorialTween : MonoBehaviour
{
	public Transform myTargetPos;

	public Transform myPanel;

	public GameObject myButton;

	public Transform myBG;

	public float myYScale = 543.0074f;

	public UIWidget[] myWidgets;

	public float myAlpha
	{
		get;
		set;
	}

	/// <summary>
	/// Never cleared once set, so Update keeps copying myAlpha to the widgets every frame after the
	/// fade.
	/// </summary>
	private bool myIsFadeing;

	private Tween myTween;

	public float myIphone5Y = -0.1f;

	public float myIpadX = -0.1f;

	public float myIpadY = -0.1f;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		this.myButton.GetComponent<BoxCollider>().enabled = false;
		for (int i = 0; i < this.myWidgets.Length; i++)
		{
			this.myWidgets[i].alpha = 0f;
		}
		Vector3 lTargetPosition = new Vector3(this.myPanel.position.x, this.myTargetPos.position.y, this.myPanel.position.z);
		if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			lTargetPosition.y += this.myIphone5Y;
		}
		else if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPAD)
		{
			lTargetPosition.x += this.myIpadX;
			lTargetPosition.y += this.myIpadY;
		}
		this.myTween = Go.to(this.myPanel, 0.4f, new TweenConfig().position(lTargetPosition, false).onComplete(this.OnTweenComplete));
		// Kept after completion so Deactivate can reverse it.
		this.myTween.autoRemoveOnComplete = false;
		base.Invoke("ScaleAndShowButton", 2.4f);
	}

	private void OnDisable()
	{
		this.myTween.destroy();
	}

	private void ScaleAndShowButton()
	{
		Go.to(this.myBG, 0.3f, new TweenConfig().scale(new Vector3(701.5347f, this.myYScale, 1f), false));
		this.myButton.SetActiveRecursively(true);
		this.myIsFadeing = true;
		this.myAlpha = 0f;
		Go.to(this, 0.3f, new TweenConfig().floatProp("myAlpha", 1f, false).setDelay(0.3f).onComplete(this.OnTweenComplete).setId(1));
	}

	private void Update()
	{
		if (this.myIsFadeing)
		{
			for (int i = 0; i < this.myWidgets.Length; i++)
			{
				this.myWidgets[i].alpha = this.myAlpha;
			}
		}
	}

	public void Deactivate()
	{
		this.myTween.playBackwards();
	}

	private void OnTweenComplete(AbstractTween aTween)
	{
		if (aTween.isReversed)
		{
			this.myTween.destroy();
			base.gameObject.SetActiveRecursively(false);
		}
		else if (aTween.id == 1)
		{
			this.myButton.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
