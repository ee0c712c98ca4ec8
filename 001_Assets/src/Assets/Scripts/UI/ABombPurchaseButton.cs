/*
 * Buys the A-bomb power-up through an SMS payment callback and fires it at once. OnClick registers
 * PayCallback and starts the payment. A successful result runs InAppSuccess, which sets
 * myHasBought, grants three stars and progress for the current level through UnclockLevel, stores
 * a purchase count of 1, and runs the bomb sequence. While the button is enabled, RecieveMessage
 * listens for the in-app screen closing; when myHasBought is set, it repeats the same bomb
 * sequence and lowers the stored count.
 */
using UnityEngine;


public class ABombPurchaseButton : PurchaseItemInAppWorld 
{
    /// <summary>
    /// Set only by InAppSuccess. Cleared on enable and on a failed payment. RecieveMessage checks
    /// it before running the bomb sequence.
    /// </summary>
    private bool myHasBought = false;

    void OnEnable()
    {
        base.OnEnable();

        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN );

        // Cleared on every enable, so a purchase from an earlier showing of the button does not
        // set off a bomb when the screen closes.
        myHasBought = false;
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN );
    }

    private void RecieveMessage( EventMessage aMessage )
    {
        if( aMessage.PMMessageType == PMMessageType.PM_CLOSED_INAPPSCREEN )
        {
            // Closing the in-app screen without a successful purchase does nothing.
            if( myHasBought == false )
                return;

            Postmaster.GetInstance().SendMessage( PMMessageType.PM_HIDE_POP_UP );

            Time.timeScale = 1f;

            GameObject lABombRoot = new GameObject( "Abomb" );
            ABombPowerUp lABomb = lABombRoot.AddComponent<ABombPowerUp>();

            // Ends slow-motion and fever effects and signals a chain explosion before the bomb
            // executes, in the same order InAppSuccess uses.
            Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_SLOWMO_DEACTIVATED );
            Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_FEVER_EFFECT_DONE );
            Postmaster.GetInstance().SendMessage( PMMessageType.PM_GAME_CHAIN_EXPLODED );
            GameObject.Instantiate( MainSingleton.GetInstance().PowerUpManager.myABombEffect );
            lABomb.Execute();

            // InAppSuccess stores 1 under this key, so after one purchase and close the count
            // reads 0.
            int amount = PlayerPrefs.GetInt("Buy_Abomb_nums");
            PlayerPrefs.SetInt("Buy_Abomb_nums", amount - 1);
            PlayerPrefs.Save();
        }
    }
    protected override void Init()
    {
     
    }

    void OnClick()
    {
        // The callback is registered before Pay so that the result string reaches PayCallback.
        Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, new Yodo1SDK.Yodo1Callback.Callback(PayCallback));
        Yodo1SDK.Valdedor4GameSmsPay.Pay(AmuletInApp.product_mushroom);
    }

    public void PayCallback(string s)
    {
        // Parses the raw callback string. Any result other than SUCCESS clears both the local and
        // the global purchase flags.
        var response = new Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams(s);

        if (response.result == Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams.Result.SUCCESS)
        {
            InAppSuccess();
        }
        else
        {
            myHasBought = false;
            MainSingleton.GetInstance().myHasBoughtAbomb = false;
        }
    }

    public override void InAppSuccess()
    {
        myHasBought = true;

        // Saves the level reward first; UnclockLevel calls PlayerPrefs.Save before the bomb
        // sequence starts.
        UnclockLevel();

        MainSingleton.GetInstance().myHasBoughtAbomb = true;

        // Sets the count rather than adding to it, so repeated purchases still store 1.
        PlayerPrefs.SetInt("Buy_Abomb_nums", 1);
        PlayerPrefs.Save();

        Postmaster.GetInstance().SendMessage( PMMessageType.PM_HIDE_POP_UP );

        Time.timeScale = 1f;

        GameObject lABombRoot = new GameObject( "Abomb" );
        ABombPowerUp lABomb = lABombRoot.AddComponent<ABombPowerUp>();

        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_SLOWMO_DEACTIVATED );
        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_FEVER_EFFECT_DONE );
        Postmaster.GetInstance().SendMessage( PMMessageType.PM_GAME_CHAIN_EXPLODED );
        GameObject.Instantiate( MainSingleton.GetInstance().PowerUpManager.myABombEffect );
        lABomb.Execute();
    }

    void ShowMessage( AbstractTween aTween )
    {
    }

    /// <summary>
    /// Gives the current level a full three stars and updates the overall and world star totals,
    /// the next world's cap flag, the locked flag and progress. Example: with 1 saved star, add is
    /// 2; if the level equals Player_Progress the totals grow by 3, otherwise by 2.
    /// </summary>
    private void UnclockLevel()
    {
        string starID = RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_NrOfStars";
        Debug.Log("starID=" + starID);

        // nr of stars in that level
        var savedStars = PlayerPrefs.GetInt(starID);
        Debug.Log("savedStars=" + savedStars);
        PlayerPrefs.SetInt(starID, 3); //unclock level
        PlayerPrefs.Save();

        var add = 3 - savedStars;

        // add to total stars
        var totalStars = PlayerPrefs.GetInt("Player_Total_Stars");
        Debug.Log("totalStars=" + totalStars);
        // For the level at Player_Progress the full 3 is added; for any other level only the
        // missing stars (3 - savedStars) are added.
        if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == PlayerPrefs.GetInt("Player_Progress"))
        {
            totalStars += 3;
        }
        else
        {
            totalStars += add;
        }

        PlayerPrefs.SetInt("Player_Total_Stars", totalStars);

        // Checks the star cap of the world after the last unlocked one. Reaching it marks that
        // world's cap as unlocked. PlayerPrefs.GetInt returns 0 for a missing cap, and any total
        // meets 0.
        var levelNr = RootSingleton.GetInstance().GetLastUnlockedWorldAsInt() + 1; // next world
        var tempWorldName = "World" + levelNr.ToString();

        var starCapID1 = "StarCap_" + tempWorldName;
        var starCap = PlayerPrefs.GetInt(starCapID1);

        if (totalStars >= starCap)
        {
            PlayerPrefs.SetInt("StarCap_" + tempWorldName + "_Unlocked", 1);
        }

        //add to total stars in world
        var worldName = RootSingleton.GetInstance().CurrentLevelInfo.WorldName + "_Total_Stars";
        var totalWorldStars = PlayerPrefs.GetInt(worldName);
        if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == PlayerPrefs.GetInt("Player_Progress"))
        {
            totalWorldStars += 3;
        }
        else 
        {
            totalWorldStars += add;
        }
        PlayerPrefs.SetInt(worldName, totalWorldStars);

        // Passes the world key and the new world total by reference to the achievements check.
        RootSingleton.GetInstance().AchiementsManager.GotAllStars( ref worldName, ref totalWorldStars );

        var lLocked = RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_Locked";
        PlayerPrefs.SetInt(lLocked, 0); // set level to unlocked

        // Progress is read again, here through DatabasePrefs. Only when it matches the current
        // level does progress move to the next level and the amulet chest check run.
        var lNewProgress = DatabasePrefs.GetInt( "Player_Progress" );
        if( RootSingleton.GetInstance().CurrentLevelInfo.LevelID == lNewProgress )
        {
            PlayerPrefs.SetInt( "Player_Progress", RootSingleton.GetInstance().CurrentLevelInfo.LevelID + 1 );
            PlayerPrefs.SetString( "Player_Progress_LevelName", RootSingleton.GetInstance().CurrentLevelInfo.GetNextLevelName() );

            RootSingleton.GetInstance().Player.CheckAmuletChest( RootSingleton.GetInstance().CurrentLevelInfo.LevelID );
        }

        PlayerPrefs.Save();
    }
}
