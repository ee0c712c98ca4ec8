using UnityEngine;

public class Splash : MonoBehaviour
{
	public GameObject myCamera;
	public GameObject myBG;

	public UISprite myFadeBG;
	
	public float myAlpha
	{get;set;}
	
	public float mySplashAlpha
	{get;set;}

	private int myCurrentIndex = 0;
	public UIWidget[] mySplashes;
	private float myTimeStamp;

	private bool isFading;
	private Tween myFadeTween;

	private bool myCoroutineDone;

	private bool mySplashDone;

	private float myMaxTime = 1;

	private UIWidget myCurrentSprite;

	private bool isSplashFading;

	private Tween mySplashTween;

	private bool myTweening;

	private void Awake() 
	{
		myTimeStamp = Time.realtimeSinceStartup;

		// mySplashes needs at least two entries, since index 0 and 1 are both used.
		myCurrentSprite = mySplashes[myCurrentIndex];
	
		mySplashAlpha = 1;
		myFadeBG.alpha = myAlpha;
	}

	private void Start ()
	{
	}

	private void OnDestroy()
	{
		if(myFadeTween != null)
			myFadeTween.destroy();
	}

	void Update ()
	{
		//This is the first splash to fade out
		if(myCurrentIndex == 0 && Time.realtimeSinceStartup - myTimeStamp > myMaxTime && !isSplashFading)
		{
			// The timer restarts when the fade begins, so with myMaxTime 2 the second splash fades
			// about 1.7 s after the 0.3 s fade ends.
			myTimeStamp = Time.realtimeSinceStartup;
			isSplashFading = true;
			myMaxTime = 2;
			Go.to(this, 0.3f, new TweenConfig().setUpdateType(UpdateType.FixedUpdate).floatProp("mySplashAlpha", 0).onComplete(OnAlphaTweenComplete));
		}

		//This is the second splash, only fade in the "Fade"
		if(myCurrentIndex == 1 && Time.realtimeSinceStartup - myTimeStamp > myMaxTime && !mySplashDone)
		{
			ShowFade();
			mySplashDone = true;
		}

		// The tweens only write the properties, so the alpha is copied to the widgets each frame
		// while fading.
		if(isSplashFading)
			myCurrentSprite.alpha = mySplashAlpha;

		if(isFading)
			myFadeBG.alpha = myAlpha;
	}

	/// <summary>
	/// Raises the alpha tween complete event.
	/// </summary>
	/// <param name="aTween">A tween.</param>
	private void OnAlphaTweenComplete(AbstractTween aTween)
	{
		isSplashFading = false;
		myCurrentSprite.gameObject.active = false;

		//After the first splash, set the index and load the GUI_Main!

		myCurrentIndex = 1;
		myCurrentSprite = mySplashes[myCurrentIndex];
		// Runs once, because the index is now 1 and the first branch in Update no longer matches.
		Application.LoadLevelAdditive ("GUI_Main");
	}

	/// <summary>
	/// Raises the tween complete event.
	/// </summary>
	/// <param name="aTween">A tween.</param>
	private void OnTweenComplete(AbstractTween aTween)
	{
		//Fade complete, destroy the camera and the Splash object. In this way we don't get any other camera in the GUI_SPLASH.
		if(!aTween.isReversed)
		{
			// The forward pass ends fully faded: hide the content underneath, then reverse the
			// same tween; the reverse pass ends in the else branch.
			myCurrentSprite.gameObject.active = false;
			myBG.active = false;
			myFadeTween.playBackwards();
		}
		else
		{
			Destroy(myCamera);
			Destroy(gameObject);
		}		
	}

	//Just show the fade
	private void ShowFade()
	{
		myAlpha = 0;
		isFading = true;
		myFadeTween = Go.to(this, 0.5f, new TweenConfig().setUpdateType(UpdateType.Update).floatProp("myAlpha", 1).setDelay(1f).onComplete(OnTweenComplete));
		// The tween is kept after completion so it can be played backwards; OnDestroy destroys it.
		myFadeTween.autoRemoveOnComplete = false;
	}
}
