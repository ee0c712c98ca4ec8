/*
 * Sets the stored amulet notification count to 0 on every enable except the first, which only sets
 * myOnce.
 */
using UnityEngine;

public class AmuletResetNotification : MonoBehaviour
{
    private bool myOnce;

    private void OnEnable()
    {
        if(!this.myOnce)
        {
            this.myOnce = true;
        }
        else
        {
            PlayerPrefs.SetInt("Amuler_Notis_Count", 0);
        }
    }
}
