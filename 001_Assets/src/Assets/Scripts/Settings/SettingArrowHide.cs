using UnityEngine;

/// <summary>
/// Fades a panel in while sliding a target to x = 0, and reverses both when hiding. One paused,
/// reusable tween animates myColor and myPosition. LateUpdate copies them onto the transform and
/// every widget in the panel each frame, and the object deactivates itself once the reverse run
/// finishes.
/// </summary>
public class SettingArrowHide : MonoBehaviour
{
    public Transform myTransform;

    private UIPanel myPanel;
    public Vector4 myColor { get; set; }
    public Vector3 myPosition { get; set; }
    private Tween myTween;
    private AbstractColorTweenProperty myColorTween;

    void Awake()
    {
        myPanel = GetComponent<UIPanel>();

        myColor = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        myPosition = myTransform.localPosition;

        TweenConfig aConfig = new TweenConfig();
        aConfig.vector4Prop("myColor", new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
        aConfig.vector3XProp("myPosition", 0.0f);
        aConfig.startPaused();
        aConfig.setIterations(1, LoopType.RestartFromBeginning);
        aConfig.propertyUpdateType = UpdateType.Update;
        aConfig.onComplete(OnComplete);
        myTween = Go.to(this, 0.3f, aConfig);
        // Keeping the tween after completion lets Show and Hide replay it in either direction.
        myTween.autoRemoveOnComplete = false;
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
        myTween.playForward();
    }

    public void Hide()
    {
        myTween.playBackwards();
    }

    void LateUpdate()
    {
        // Writing every frame means these values override any other changes to the position or
        // widget colors.
        myTransform.localPosition = myPosition;

        // Update the alpha value
        for (int i = 0; i < myPanel.widgets.Count; i++)
        {
            myPanel.widgets[i].color = myColor;
        }
    }

    void OnComplete(AbstractTween aTween)
    {
        // Only a finished Hide, the reversed run, switches the object off.
        if (myTween.isReversed)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
