/*
 * Opens a popup: ShowPopUp stops the amulets panel from dragging, activates this object and its
 * children, and runs ScaleScreen.Activate2 at the given position.
 */
using UnityEngine;

public class SettingPopup1 : MonoBehaviour {

    public GameObject myAmulets;

    private UIDraggablePanel myUIDraggablePanel;
    private ScaleScreen myScaleScreen;
    private GameObject myGameObject;
    
	void Awake () {
        myScaleScreen = GetComponent<ScaleScreen>();
        myGameObject = gameObject;
        // myAmulets must be assigned before Awake runs, or this lookup throws.
        myUIDraggablePanel = myAmulets.GetComponent<UIDraggablePanel>();
	}
	
    public void ShowPopUp(Vector3 aPosition)
    {

        myUIDraggablePanel.enabled = false;
        myGameObject.SetActiveRecursively(true);
        myScaleScreen.Activate2(aPosition);
    }
}
