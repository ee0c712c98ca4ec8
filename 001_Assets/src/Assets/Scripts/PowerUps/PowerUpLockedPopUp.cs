using UnityEngine;

/// <summary>
/// The locked power-up popup registers itself in RootSingleton and starts hidden. SetupPopUp fills
/// in the icon and the unlock-level text.
/// </summary>
public class PowerUpLockedPopUp : MonoBehaviour
{
	public UISprite myIcon;
	public UILabel myDescLabel;

	void Awake()
	{
		RootSingleton.GetInstance().PowerUpLockedPopUp = this;
		gameObject.SetActiveRecursively(false);
	}

	public void SetupPopUp(string aSpriteName, int aUnlockLevel)
	{
		myIcon.spriteName = aSpriteName;
		// MakePixelPerfect sets the native size first, and the 1.2x enlargement is applied on top
		// of it.
		myIcon.MakePixelPerfect();
		myIcon.cachedTransform.localScale = myIcon.cachedTransform.localScale * 1.2f;

		// The text is a localized prefix, then the level number, then a localized suffix.
		myDescLabel.text = Localization.instance.Get("This_booster") + aUnlockLevel.ToString()+Localization.instance.Get("JieSuo");
	}
}
