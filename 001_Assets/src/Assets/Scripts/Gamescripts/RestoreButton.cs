/*
 * A click only broadcasts PM_IN_APP_RESTORE_ITEMS through the Postmaster; subscribers do the
 * restoring.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour
{
	private void OnClick()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_IN_APP_RESTORE_ITEMS);
	}
}
