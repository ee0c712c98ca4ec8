using UnityEngine;

/// <summary>
/// Slides the settings menu between its starting place and the local origin with one reusable 0.3 s
/// QuadInOut tween that ignores time scale. Shown-settings and go-to-map messages play it forward.
/// A zoom-button message plays it back, as does a hide-top-bar message when not in a level. About
/// 0.1 s after start, the two arrows' anchors are disabled, and the menu slides in automatically if
/// Show_Intro is 0.
/// </summary>
public class SettingMenu : MonoBehaviour
{
    public GameObject mySettingArrowShow;
    public GameObject mySettingArrowHide;
    public GameObject myShowAwall;
    public Transform myMenu;

    private bool myHasRemoveAnchors;
    private float myElapsedTimeToRemoveAnchors;
    public GameObject myMainGui;
	private AbstractTween myTween;

	void Awake()
    {
        myShowAwall.SetActiveRecursively(false);
        mySettingArrowHide.SetActiveRecursively(false);


		// The tween's only target is localPosition (0, 0, 0). It starts paused and is never
		// auto-removed, so it is destroyed explicitly in OnDestroy.
		myTween = Go.to(myMenu, 0.3f, new TweenConfig().localPosition(new Vector3(0.0f, 0.0f, 0.0f)).setIterations(1, LoopType.RestartFromBeginning).startPaused().setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.QuadInOut));
		myTween.autoRemoveOnComplete = false;
    }

    void OnEnable()
    {
        myShowAwall.SetActiveRecursively(false);
        mySettingArrowHide.SetActiveRecursively(false);
		// These four subscriptions are paired with the removals in OnDisable.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_SETTINGS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_ZOOM_BUTTON);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
    }

    void OnDisable()
    {
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_SETTINGS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_ZOOM_BUTTON);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
	}

    void OnDestroy()
    {
		myTween.destroy();
	}
	
    public void ShowMenu()
    {
    }

    public void HideMenu()
    {
    }

    void Update()
    {
        if (!myHasRemoveAnchors)
        {
            UpdateRemoveAnchors();
        }
    }

    void UpdateRemoveAnchors()
    {
        // Accumulates frame time until it passes 0.1 s, e.g. six frames at 60 fps give 0.1 s, and
        // the seventh crosses the threshold.
        myElapsedTimeToRemoveAnchors += UnityEngine.Time.deltaTime;
        if (myElapsedTimeToRemoveAnchors > 0.1f)
        {
            myHasRemoveAnchors = true;
            // Switching the anchors off after this first placement stops them from repositioning
            // the arrows.
            UIAnchor anAnchor = mySettingArrowShow.GetComponent<UIAnchor>();
            anAnchor.enabled = false;
            anAnchor = mySettingArrowHide.GetComponent<UIAnchor>();
            anAnchor.enabled = false;

            // An unset Show_Intro reads as 0, so the menu slides in then as well.
            if (PlayerPrefs.GetInt("Show_Intro") == 0)
            {
				myTween.playForward();
            }
        }
    }

	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_SHOW_SETTINGS)
		{
			myTween.playForward();
			HideMenu();
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_TOPBAR_MENU)
		{
			// Inside a level, the hide-top-bar message leaves the menu where it is.
			if (!RootSingleton.GetInstance().IsInLevel)
			{
				myTween.playBackwards();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_ZOOM_BUTTON)
		{
			myTween.playBackwards();
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
		{
			myTween.playForward();
		}
	}
}
