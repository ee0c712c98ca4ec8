/*
 * Click handler for one of two login tabs. On a click it shows the btTencentLogin object tree,
 * hides the btSinaLogin tree and repaints the two top buttons, giving buttonSinaTop its pressed
 * sprite and buttonTencentTop its normal sprite. The click flag and the press flag both start
 * false again each time the object is enabled.
 */
using UnityEngine;
using LitJson;

public class ShowTencentUser : MonoBehaviour
{
    public GameObject buttonSinaTop;
    public GameObject buttonTencentTop;
    public GameObject btSinaLogin;		//登录按钮
    public GameObject btTencentLogin;	//登录按钮
    private bool myHasClicked;
    private UIImageButton myButtonSina;
    private UIImageButton myButtonTencent;
    private bool isPressedButton;
    // Use this for initialization
    void Start() 
    {
    }

    void OnEnable()
    {
        myHasClicked = false;
        isPressedButton = false;
    }

    void OnDisable()
    {
    }


    void OnClick()
    {
        btTencentLogin.SetActiveRecursively(true);
        btSinaLogin.SetActiveRecursively(false);

        EnabelSinaUser();
        if (myHasClicked == true)
        {
            return;
        }
        myHasClicked = true;
    }

    void OnDrag(Vector2 delta)
    {
        isPressedButton = true;
    }

    void OnPress(bool isPressed)
    {
        isPressedButton = true;
    }

    /// <summary>
    /// Looks up the UIImageButton on each top button on every call and writes its target sprite
    /// name directly, so both top objects must carry that component.
    /// </summary>
    private void EnabelSinaUser()
    {
        myButtonSina = buttonSinaTop.GetComponent<UIImageButton>();
        myButtonSina.target.spriteName = myButtonSina.pressedSprite;

        myButtonTencent = buttonTencentTop.GetComponent<UIImageButton>();
        myButtonTencent.target.spriteName = myButtonTencent.normalSprite;
    }


}
