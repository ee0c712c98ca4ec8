/*
 * Fades a welcome panel out and then swaps it for the login screen. StartFade tweens myAlpha from
 * 1 to 0 over half a second with Go. While fading, Update copies myAlpha onto every widget of the
 * panel each frame. When the tween completes, the callback moves the panel to x 2000, hides my_BG
 * and loading, shows login_paly and resets myAlpha to 1.
 */
using UnityEngine;

public class WelcomeController : MonoBehaviour 
{
	public GameObject myLoggedInPlayButton;
	public GameObject myLoggedOutPlayButton;
	
	public GameObject my_BG;
	public GameObject login_paly;
	public GameObject loading;
	
	private bool myIsFading = false;

	private UIPanel myPanel;
	private iOSRateOurGameManager myRateOurGameManager;

	
	public float myAlpha { 
		get; 
		set;
	}
	
	void Awake()
	{
		myPanel = GetComponent<UIPanel>();	
		myRateOurGameManager = GetComponent<iOSRateOurGameManager>();
	}
	
	
	void OnEnable()
	{
	}

	
	public void StartFade()
	{
		myAlpha = 1.0f;
		myIsFading = true;		
		// floatProp reaches myAlpha by its name string, so renaming the property breaks the tween.
		Go.to(this, 0.5f,new TweenConfig().floatProp("myAlpha", 0.0f, false).setUpdateType(UpdateType.Update).onComplete(OnTweenComplete));		
	}

	void OnTweenComplete(AbstractTween aTween)
	{
		gameObject.transform.localPosition = new Vector3(2000.0f, 0, -542.6022f);
		my_BG.SetActiveRecursively(false);
		loading.SetActiveRecursively(false);
		login_paly.SetActiveRecursively(true);
		ShowPopUp.HasClicked = false;
		myAlpha = 1.0f;
	}
	
	void Update()
	{
		if (myIsFading)
		{
			for (int i = 0; i < myPanel.widgets.Count; ++i)
			{
				myPanel.widgets[i].alpha = myAlpha;
			}
		}
	}
}
