/*
 * Keeps player progress mostly in PlayerPrefs rather than in fields. PowerUpData and InventorySlot
 * derive pref keys from a name and read or write through them on every property access. Player
 * seeds default values, keeps the four power-ups in a fixed order with the bomb at index 0, and
 * holds eleven amulet slots. CheckAmuletChest takes a level number, runs UnlockPowerUp, marks an
 * amulet chest to show, and sends Postmaster messages. ShowAmuletChest later consumes the chest
 * flag.
 */
using System.Collections.Generic;

using UnityEngine;

public class PowerUpData
{
    private E_PowerUps myID;
    private string myLockedKey;
    private string myPriceKey;
    private string myUnlockLevelKey;
    private string myActiveKey;
    private string myCountKey;

    public PowerUpData(E_PowerUps aKey)
    {
        // Keys are the enum name plus a suffix, for example EPU_BOMB gives "EPU_BOMB_Locked".
        // Every PowerUpData built for the same enum value therefore shares the same saved state.
        myID = aKey;

        myLockedKey = aKey.ToString() + "_Locked";
        myPriceKey = aKey.ToString() + "_Price";
        myUnlockLevelKey = aKey.ToString() + "_UnlockLevel";
        myActiveKey = aKey.ToString() + "_IsActive";
        myCountKey = aKey.ToString() + "_Count";
    }

    // readonly
    public E_PowerUps ID
    {
        get { return myID; }
    }
    public int myPrice
    {
        // An unsaved key reads 0, so the price and the unlock level default to 0.
        get { return PlayerPrefs.GetInt(myPriceKey); }
    }
    public int myUnlockLevel
    {
        get { return PlayerPrefs.GetInt(myUnlockLevelKey); }
    }
    public int myCount
    {
        get { return PlayerPrefs.GetInt(myCountKey); }
        set { PlayerPrefs.SetInt(myCountKey, value); }
    }
    public bool Locked
    {
        // Defaults to 1, so a power-up reads as locked until 0 has been stored. IsActive defaults
        // to inactive.
        get { return PlayerPrefs.GetInt(myLockedKey, 1) == 1; }
        set { PlayerPrefs.SetInt(myLockedKey, value ? 1 : 0); }
    }
    public bool IsActive
    {
        get { return PlayerPrefs.GetInt(myActiveKey, 0) == 1; }
        set { PlayerPrefs.SetInt(myActiveKey, value ? 1 : 0); }
    }
}

public class InventorySlot
{
    private string myKeyLocked;
    private string myKeyItemID;

    public InventorySlot(string key)
    {
        myKeyLocked = key + "_Locked";
        myKeyItemID = key + "_ItemID";

        // Defaults are written only when the keys are absent, so existing saved state survives a
        // reconstruction.
        if(!PlayerPrefs.HasKey(myKeyLocked))
        {
            IsLocked = true;
        }
        if(!PlayerPrefs.HasKey(myKeyItemID))
        {
            ID = E_ShopItems.SI_NONE;
        }
    }
    
    public bool IsLocked
    {
        get { return PlayerPrefs.GetInt(myKeyLocked) == 1; }
        set { PlayerPrefs.SetInt(myKeyLocked, value ? 1 : 0); }
    }

    public E_ShopItems ID 
    {
        // Enum.Parse throws if the stored string is not an E_ShopItems member name. The
        // constructor makes sure the key exists by seeding it with SI_NONE.
        get { return (E_ShopItems)System.Enum.Parse(typeof(E_ShopItems), PlayerPrefs.GetString(myKeyItemID)); }
        set { PlayerPrefs.SetString(myKeyItemID, value.ToString()); }
    }
}

public class Player
{
    private int myPassiveChainLevel = 0;
    private int myPassiveSecretBoxLevel = 0;

    private List<PowerUpData> myPowerUps;
    private List<InventorySlot> myInventory;
	private List<AmuletInApp> myAmulets;
	public AmuletInApp myCurrentAmulet;
	private bool myShowAmuletChest;
	
	private PopUpStruct myPopUpStruct;
	private List<string> myPowerUpNames;
	
    private AudioSource myCurrentSource;

    public Player(int money, int stars)
    {
        // init globals if not set
        if(!PlayerPrefs.HasKey("Money"))
        {
            PlayerPrefs.SetInt("Money", money);
        }
        if(!PlayerPrefs.HasKey("Stars"))
        {
            PlayerPrefs.SetInt("Stars", stars);
        }
        if(!PlayerPrefs.HasKey("ExpLevel"))
        {
            PlayerPrefs.SetInt("ExpLevel", 1);
        }
        if(!PlayerPrefs.HasKey("Exp"))
        {
            PlayerPrefs.SetInt("Exp", 0);
        }

        // create power ups
        myPowerUps = new List<PowerUpData>(5);
        // The order matters: bomb 0, magic arrow 1, hourglass 2, butterfly 3. UnlockPowerUp,
        // GetRandomPowerIndex and GetPowerUpGameObjectName all rely on these indexes.
        myPowerUps.Add(new PowerUpData(E_PowerUps.EPU_BOMB));
        myPowerUps.Add(new PowerUpData(E_PowerUps.EPU_MAGIC_ARROW));
        myPowerUps.Add(new PowerUpData(E_PowerUps.EPU_SLEEPY_HOURGLASS));
        myPowerUps.Add(new PowerUpData(E_PowerUps.EPU_ELECTRIC_BUTTERFLY));
        
        // The list is filled with eleven nulls so SetAmuletByIndex can assign indexes 0 to 10.
        // CheckAmuletChest skips slots that are still null.
        myAmulets = new List<AmuletInApp>(11);
        for (int i = 0; i < 11; i++)
		{
			myAmulets.Add(null);
		}
        
        // setup popup data
        myPopUpStruct = new PopUpStruct();
        myPopUpStruct.myTarget = Vector3.zero;
        
        // turn on bomb
        if (!myPowerUps[0].Locked)
        {
            myPowerUps[0].IsActive = true;
        }
        
        // GetPowerUpGameObjectName reads this list at aIndex - 1, so its three entries match
        // power-up indexes 1 to 3.
        myPowerUpNames = new List<string>(3);
        myPowerUpNames.Add("POWER_XRay");
        myPowerUpNames.Add("POWER_SlowMotion");
        myPowerUpNames.Add("POWER_ColorBomb");
    }

    ~Player()
    {
    }

    public void SetPassiveLevelValue(ref E_ShopItems aItem, ref int aLevel)
    {
        // set in player prefs
        PlayerPrefs.SetInt(aItem.ToString(), aLevel);
    }
    public int GetPassiveLevelValue(E_ShopItems aItem)
    {
        return PlayerPrefs.GetInt(aItem.ToString());
    }

	public int Money
	{
		get{ return PlayerPrefs.GetInt("Money"); }
		set{ PlayerPrefs.SetInt("Money", value); }
	}
    public int Stars
    {
        get { return PlayerPrefs.GetInt("Stars"); }
        set { PlayerPrefs.SetInt("Stars", value); }
    }
    public List<InventorySlot> Inventory
    {
        get { return myInventory; }
    }
    public List<PowerUpData> PowerUps
    {
        get { return myPowerUps; }
    }
    public List<AmuletInApp> Amulets
	{
        get { return myAmulets; }
	}
    public void SetAmuletByIndex(int aIndex, AmuletInApp aObject)
    {
        myAmulets[aIndex] = aObject;
    }
    public void CheckAmuletChest(int aLevel)
    {
        // The previous amulet is cleared first, so it stays null when no amulet matches this
        // level.
        myCurrentAmulet = null;

        UnlockPowerUp();

        Debug.Log("Amulets" + Amulets);
        
        for (int i = 0; i < Amulets.Count; ++i)
        {
            if (Amulets[i] == null)
            {
                continue;
            }
            
            // Only the first non-null amulet whose active level equals aLevel, and only on levels
            // 4, 9, 15 or 25, opens the chest. Opening it unlocks that amulet, increments
            // "Amuler_Notis_Count" and sends PM_SETUP_EXPLEVEL_MENU with a boxed 0. For example,
            // aLevel 9 with an amulet set to level 9 shows the chest, while aLevel 10 with a match
            // does nothing.
            if (aLevel == Amulets[i].myActiveLevel)
            {
                if (aLevel == 4 || aLevel == 9 || aLevel == 15 || aLevel == 25)
                {
                    myShowAmuletChest = true;

                    myCurrentAmulet = Amulets[i];

                    myCurrentAmulet.myLocked = false;
                    int lNoticeCount = PlayerPrefs.GetInt("Amuler_Notis_Count");
                    lNoticeCount++;
                    PlayerPrefs.SetInt("Amuler_Notis_Count", lNoticeCount);

                    int type = 0;
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_SETUP_EXPLEVEL_MENU, type);
                    break;
                }
            }
        }

        // Level 25 also sends a second PM_SETUP_EXPLEVEL_MENU carrying 25, whether or not an
        // amulet matched.
        if (aLevel == 25)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SETUP_EXPLEVEL_MENU, 25);
        }
		string FB_ChestTest = "FB_CHEST_ACTIVE_WORLD_" + RootSingleton.GetInstance().CurrentLevelInfo.WorldID.ToString();

		Debug.Log ("Checking if to show FB Chest: " + FB_ChestTest + " CurrentLevel: " + RootSingleton.GetInstance().CurrentLevelInfo.LevelID.ToString () + " ShouldShowOn: " + PlayerPrefs.GetInt(FB_ChestTest));

	}

    public bool GetShowAmuletChest()
	{
		return myShowAmuletChest;
	}

    /// <summary>
    /// Sends two messages and then clears the flag, so a later GetShowAmuletChest returns false
    /// until CheckAmuletChest sets it again.
    /// </summary>
    public void ShowAmuletChest()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
		myShowAmuletChest = false;
	}

    public void SetMyShowAmuletChest()
    {
        myShowAmuletChest = false;
    }
	public PowerUpData CurrentUnlockedPowerUp
	{
		get;
		set;
	}
    private void UnlockPowerUp()
    {
		CurrentUnlockedPowerUp = null;

		for (int i = 0; i < myPowerUps.Count; ++i)
        {
            // Finds the first locked power-up whose unlock level equals the saved
            // "Player_Progress". The bomb is unlocked and activated right away. Any other match
            // only sets "Completed_Level_Show_Shop" and stays locked. Example: with progress 12
            // and a locked magic arrow at unlock level 12, the arrow becomes
            // CurrentUnlockedPowerUp and "ChainTutorial_To_Show" becomes 1.
            if (PlayerPrefs.GetInt("Player_Progress") == myPowerUps[i].myUnlockLevel && myPowerUps[i].Locked)
            {
                if( i == 0 )
                {
                    myPowerUps[i].IsActive = true;
                    myPowerUps[i].Locked = false;
                }
                else
                {
                    PlayerPrefs.SetInt("Completed_Level_Show_Shop", 1);
                }
			    CurrentUnlockedPowerUp = myPowerUps[i];
			    PlayerPrefs.SetInt("ChainTutorial_To_Show", i );
                break;
            }
        }
    }

    public int GetRandomPowerIndex()
    {
        int power = 0;
        // Counts unlocked power-ups from index 1 up, leaving out the bomb. Random.Range with int
        // arguments excludes its upper bound, so with two unlocked the result is 1 or 2, and with
        // none it is 0.
        for (int i = 1; i < myPowerUps.Count; ++i)
        {
            if (!myPowerUps[i].Locked)
            {
                ++power;
            }
        }
        if (power > 0)
        {
            return Random.Range(1, power + 1);
        }
        return power;
    }

	public string GetPowerUpGameObjectName(int aIndex, ref string aRealName, ref string gameObjectName)
	{
		// Only indexes 1 to 3 are handled; any other index leaves both ref arguments unchanged. An
		// index of 0 reads myPowerUpNames at -1, which throws.
		if (aIndex == 1)
		{
			aRealName = "Magic Arrow";
			gameObjectName = "GUI_Powerups_MagicArrow";
		}
		else if (aIndex == 2)
		{
			aRealName = "Sleepy Hour Glass";
			gameObjectName = "GUI_Powerups_SleepyHourglass";
		}
		else if (aIndex == 3)
		{
			aRealName = "Electric Butterfly";
			gameObjectName = "GUI_Powerups_ElectricButterfly";
		}

		Debug.Log("GetPowerUpGameObjectName:" + aRealName);
		return myPowerUpNames[aIndex - 1];
	}
}
