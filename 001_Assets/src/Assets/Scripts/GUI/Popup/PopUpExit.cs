using System;
using UnityEngine;

public class PopUpExit : MonoBehaviour
{
    public float myDelayTimer { get; set; }

    public string myType;

    private PMMessageType myMessageType;
    private bool myHasClicked;
    private bool myShowTopBar;

    private void Awake()
    {
        this.myDelayTimer = 0.0f;
        // myType must be the exact, case-sensitive name of a PMMessageType member. Enum.Parse
        // throws otherwise, so a wrong inspector value fails on load rather than on click.
        this.myMessageType = (PMMessageType)Enum.Parse(typeof(PMMessageType), this.myType);
    }

    private void OnClick()
    {
        // Only the first click counts. OnEnable clears the flag, so each showing of the popup
        // accepts one click.
        if(!this.myHasClicked)
        {
            this.myHasClicked = true;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 0);
            if(this.myShowTopBar)
            {
                this.myShowTopBar = false;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
            }
            // Tweening a float used only as a timer gives a 0.3 s delay that still runs while
            // Time.timeScale is 0.
            Go.to(this, 0.3f, new TweenConfig().floatProp("myDelayTimer", 0.3f, false)
                .onComplete(this.ShowMessage)
                .setUpdateType(UpdateType.TimeScaleIndependentUpdate));
        }
    }

    // AmuletPresentation calls this after an amulet unlock, when the popup opens over the level-up chest whose
    // top bar stays up: the next click then shows the top bar again right after hiding it.
    public void ShowTopBarOnClick()
    {
        this.myShowTopBar = true;
    }

    private void OnEnable()
    {
        this.myDelayTimer = 0.0f;
        this.myHasClicked = false;
    }

    private void ShowMessage(AbstractTween aTween)
    {
        Time.timeScale = 1.0f;
        Postmaster.GetInstance().SendMessage(this.myMessageType);
    }
}
