/*
 * A click broadcasts the configured message with ID as its data, then deactivates myScreen and all
 * of its children.
 */
using UnityEngine;

public class CloseScreen : MonoBehaviour
{
    public GameObject myScreen = null;
    public PMMessageType myMessageType;
    public int ID = 0;

    void OnClick()
    {
        Postmaster.GetInstance().SendMessage( myMessageType, ID );

        myScreen.SetActiveRecursively( false );
    }
}
