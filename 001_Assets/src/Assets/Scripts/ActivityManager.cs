/*
 * Records this component on the root singleton, builds three storage keys in the form
 * "me/<namespace>:<suffix>", and listens for the level-end server sync message. When that message
 * arrives, its integer payload selects which checks run: 0 runs the amulet check, 1 runs the
 * completed check followed by the power-up check, and any other value runs nothing. Each check
 * reads the current level info or the player from the root singleton and returns early when there
 * is nothing to report. OnDestroy removes the subscription with the same handler and message type
 * that Awake added.
 */
using UnityEngine;

public class ActivityManager : MonoBehaviour
{
    private string myGaveHeart;
    private string myUnlocked;
    private string myCompleted;
    private string myNamespace = "linkies_puzzle_rush";

    void Awake()
    {
        // Registering in Awake rather than Start lets other components find this manager through
        // the root singleton during their own Start.
        RootSingleton.GetInstance().ActivityManager = this;

        // With the default namespace, this key becomes "me/linkies_puzzle_rush:gaveheart"; the
        // other two keys follow the same pattern.
        myGaveHeart = "me/" + myNamespace + ":gaveheart";
        myUnlocked = "me/" + myNamespace + ":unlocked";
        myCompleted = "me/" + myNamespace + ":completed";

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_LEVEL_END_SERVER_SYNC_POINT);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_LEVEL_END_SERVER_SYNC_POINT);
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_LEVEL_END_SERVER_SYNC_POINT)
        {
            // UserData is unboxed straight to int, so a payload of any other boxed type throws
            // InvalidCastException here.
            int state = (int)aMessage.UserData;

            Debug.Log("PM_LEVEL_END_SERVER_SYNC_POINT State: " + state);
            if (state == 0)
            {
                CreateActivityUnlockedAmulet();
            }
            else if (state == 1)
            {
                CreateActivityCompleted();
                CreateActivityUnlockedPowerup();
            }
        }
    }

    private void CreateActivityCompleted()
    {
        // Nothing is reported for a lost level, or when the bomb purchase flag is set, even if the
        // level was won.
        if (!RootSingleton.GetInstance().CurrentLevelInfo.DidWin || MainSingleton.GetInstance().myHasBoughtAbomb)
        {
            return;
        }

        string level = "Level" + RootSingleton.GetInstance().CurrentLevelInfo.LevelID;
        int stars = RootSingleton.GetInstance().CurrentLevelInfo.CurrentStars;
        int score = RootSingleton.GetInstance().CurrentLevelInfo.CurrentScore;
    }

    public void CreateActivitySentHeart()
    {
    }

    private void CreateActivityUnlockedAmulet()
    {
        Debug.Log("Created Activity Unlocked Amulet Start");
        Player player = RootSingleton.GetInstance().Player;
        if (player.myCurrentAmulet == null)
        {
            Debug.Log("No Unlock Amulet Activity Created");
            return;
        }
    }

    private void CreateActivityUnlockedPowerup()
    {
        Debug.Log("Created Activity Unlocked Powerup Start");
        Player player = RootSingleton.GetInstance().Player;
        // The null test comes first so that ID is never read from a missing power-up; a power-up
        // whose ID is EPU_NONE counts as none.
        if (player.CurrentUnlockedPowerUp == null || player.CurrentUnlockedPowerUp.ID == E_PowerUps.EPU_NONE)
        {
            Debug.Log("No Unlock Powerup Activity Created");
            return;
        }
    }
}
