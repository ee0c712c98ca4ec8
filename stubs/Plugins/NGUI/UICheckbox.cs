// Stand-in for NGUI 2.x (UICheckbox): toggles on click and tells eventReceiver's functionName the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;            // shown (alpha 1) while checked
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public bool startsChecked = true;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { Set(value); }
	}

	void Awake()
	{
		if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
	}

	void Start()
	{
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else if (mChecked != state)
		{
			mChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mChecked);
			}
		}
	}
}
