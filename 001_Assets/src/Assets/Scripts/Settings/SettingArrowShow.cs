using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mirror of the hide arrow: one paused 0.3 s tween fades myColor from opaque to transparent. Show
/// plays it backwards to fade in, and Hide plays it forwards to fade out, after which the object
/// turns itself off. Colors are pushed to the listed widgets only after the tween has started once,
/// so until then the widgets keep their own colors. Facebook request messages trigger UpdateBadges.
/// These subscriptions are made in Awake and removed in OnDestroy, so they stay active while the
/// object is disabled.
/// </summary>
public class SettingArrowShow : MonoBehaviour
{
    public List<UIWidget> myWidgets;
    public Vector4 myColor { get; set; }
    private Tween myTween;
    private AbstractColorTweenProperty myColorTween;
    private bool myUseColor;
    private int myBadgeCount;

    void Awake()
    {
        myColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

        TweenConfig aConfig = new TweenConfig();
        aConfig.vector4Prop("myColor", new Vector4(1.0f, 1.0f, 1.0f, 0.0f));
        aConfig.startPaused();
        aConfig.setIterations(1, LoopType.RestartFromBeginning);
        aConfig.propertyUpdateType = UpdateType.Update;
        aConfig.onComplete(OnComplete);
        aConfig.onStart(OnStart);
        myTween = Go.to(this, 0.3f, aConfig);
        myTween.autoRemoveOnComplete = false;

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_REMOVED_REQUEST);
    }

    void OnEnable() 
    {
        UpdateBadges();
    }

	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_REMOVED_REQUEST);
	}

    public void UpdateBadges()
    {
    }

    void Reset()
    {
        if (myTween != null)
        {
            myTween.rewind();
        }
    }

    public void Show()
    {
        myTween.playBackwards();
    }

    public void Hide()
    {
        myTween.playForward();
    }

    void LateUpdate()
    {
        // myUseColor stays false until the first OnStart.
        if (myUseColor)
        {
            // Update the alpha value
            for (int i = 0; i < myWidgets.Count; i++)
            {
                myWidgets[i].color = myColor;
            }
        }
    }

    void OnStart(AbstractTween aTween)
    {
        myUseColor = true;
    }

    void OnComplete(AbstractTween aTween)
    {
        // Forward means faded out, so only a completed Hide deactivates the object.
        if (!myTween.isReversed)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// A count of 0 hides widgets 0, 1, 3 and 4. Otherwise they are shown and the count is written
    /// to the labels on widgets 0 and 3. Widget 2 is never touched, and the list must hold at least
    /// five entries with UILabels at 0 and 3.
    /// </summary>
    private void SetBadgeCount(int aCount)
    {
        myBadgeCount = aCount;
        if (aCount == 0)
        {
            myWidgets[0].gameObject.active = false;
            myWidgets[1].gameObject.active = false;
			myWidgets[3].gameObject.active = false;
			myWidgets[4].gameObject.active = false;
        }
        else
        {
            myWidgets[0].gameObject.active = true;
            myWidgets[1].gameObject.active = true;
			myWidgets[3].gameObject.active = true;
			myWidgets[4].gameObject.active = true;
			myWidgets[0].GetComponent<UILabel>().text = myBadgeCount.ToString();
			myWidgets[3].GetComponent<UILabel>().text = myBadgeCount.ToString();
        }
    }

	void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS)
		{
			UpdateBadges();
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_REMOVED_REQUEST)
		{
			UpdateBadges();
		}
	}
}
