/*
 * On enable and on every click, shows btSinaLogin, hides btTencentLogin, and sets the top buttons'
 * sprites so that buttonSinaTop looks normal and buttonTencentTop looks pressed. myHasClicked and
 * isPressedButton are only reset or set within this class.
 */
using UnityEngine;

public class ShowSinaUser : MonoBehaviour 
{
    public GameObject buttonSinaTop;
    public GameObject buttonTencentTop;
    public GameObject btSinaLogin;
    public GameObject btTencentLogin;
    private bool myHasClicked;

    private UIImageButton buttonSina;
    private UIImageButton buttonTencent;
    private bool isPressedButton = false;

    private void Start()
    {
    }

    private void OnEnable()
    {
        btTencentLogin.SetActiveRecursively(false);
        btSinaLogin.SetActiveRecursively(true);
        myHasClicked = false;
        isPressedButton = false;
        EnabelSinaUser();
    }

    private void OnDisable()
    {
    }
    
    private void OnClick()
    {
        EnabelSinaUser();
        btTencentLogin.SetActiveRecursively(false);
        btSinaLogin.SetActiveRecursively(true);
        if (myHasClicked)
            return;

        myHasClicked = true;
    }

    private void OnDrag(Vector2 delta)
    {
        isPressedButton = true;
    }

    private void OnPress(bool isPressed)
    {
        isPressedButton = true;
    }

    private void EnabelSinaUser()
    {
        // spriteName is written directly on each UIImageButton's target, so the pair shows as
        // selected without a real press.
        buttonSina = buttonSinaTop.GetComponent<UIImageButton>();
        buttonSina.target.spriteName = buttonSina.normalSprite;
        buttonTencent = buttonTencentTop.GetComponent<UIImageButton>();
        buttonTencent.target.spriteName = buttonTencent.pressedSprite;
    }
}
