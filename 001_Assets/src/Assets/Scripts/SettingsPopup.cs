/*
 * Shows a description popup: ShowPopUp hides three other objects, activates this object, writes
 * the description and runs ScaleScreen.Activate at the given position.
 */
using UnityEngine;

public class SettingsPopup : MonoBehaviour
{

    public UILabel myDesc;

    private ScaleScreen myScaleScreen;
    private GameObject myGameObject;

    public GameObject myGameObjectMusic;
    public GameObject myGameObjectRestore;
    public GameObject myGameObjectLogIn;

    // Use this for initialization
    void Awake()
    {
        myScaleScreen = GetComponent<ScaleScreen>();
        myGameObject = gameObject;
    }

    public void ShowPopUp(Vector3 aPosition, string aDesc)
    {
        // These three stay hidden while the popup is open; this method never turns them back on.
        myGameObjectMusic.SetActiveRecursively(false);
        myGameObjectRestore.SetActiveRecursively(false);
        myGameObjectLogIn.SetActiveRecursively(false);


        myGameObject.SetActiveRecursively(true);
        // The text is set each time the popup opens, replacing the previous description.
        myDesc.text = aDesc;
        myScaleScreen.Activate(aPosition);
    }

    public void ClosePopUp()
    {
    }
}
