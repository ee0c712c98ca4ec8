// Stand-in for NGUI 2.x (UICheckbox): toggles on click and tells eventReceiver's functionName the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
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

	/// <summary>
	/// Unlike NGUI, this stub changes no check sprite, animation or radio group and only notifies
	/// the receiver.
	/// </summary>
	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
		}
		else if (mChecked != state)
		{
			mChecked = state;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mChecked);
			}
		}
	}
}
