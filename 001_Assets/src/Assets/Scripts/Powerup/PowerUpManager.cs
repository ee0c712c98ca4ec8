/*
 * Holds the power-up prefabs and decides which power-up a shape turns into and what a mystery
 * package contains. Awake copies the player's four power-up active flags, hands them to the level
 * info, and fills a ten-draw shuffle bag that sets how many packages get TezlaPowerUp. Through
 * Postmaster it starts and ends the full-screen effects, and a shared flag blocks a new one while
 * another shows.
 */
using UnityEngine;
using Oxide.Collections;
using System.Collections.Generic;

public class PowerUpManager : MonoBehaviour 
{
	public GameObject myClusterProjectile;
	public GameObject myTezlaSpawner;
	public GameObject myABombEffect;
	public GameObject mySlowmoEffect;
	public GameObject myXRayEffect;
	public GameObject myLoseEffect;
	public GameObject myFeverEffect;
	public GameObject myColorpickUpdater;
    /// <summary>
    /// These are component type names indexed by power-up ID; SpawnPackageAt reads only indexes 4
    /// and 5.
    /// </summary>
    public List<string> myPowerUpNames;

	/// <summary>
	/// This is set while a slow motion, X-ray or fever effect is showing, and cleared by any done
	/// or deactivated handler that finds its instance.
	/// </summary>
	private bool myFullScreenEffectActive = false;

	private GameObject myInstSlowmoEffect;
	private GameObject myInstXRayEffect;
	private GameObject myInstLoseEffect;
	private GameObject myInstFeverEffect;

	/// <summary>
	/// Holds one flag per player power-up slot, 0 to 3.
	/// </summary>
	private bool[] myPowerupActiveStates;

	private bool myCheckMysteryBoxGoodCount = false;
	/// <summary>
	/// Stored count of packages forced to TezlaPowerUp; it is set to 100 when the stored value is
	/// already 3 or more.
	/// </summary>
	private int  myMysteryBoxCount;

	private ShuffleBagCollection<int> myShuffleBag;
#region Initialization

	void Awake()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_DONE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_LOSE_EFFECT_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_LOSE_EFFECT_DONE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_FEVER_EFFECT_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_FEVER_EFFECT_DONE);

		// The seed is the current second, 0 to 59, so only 60 distinct bag sequences are possible.
		MersenneTwister mersenneTwister = new MersenneTwister((uint)System.DateTime.Now.Second);
		myShuffleBag = new ShuffleBagCollection<int>(10, mersenneTwister);

		int secretBoxLevel = RootSingleton.GetInstance().Player.GetPassiveLevelValue(E_ShopItems.SI_PASSIVE_SECRET_BOX);
		// This is the number of 1 draws out of ten. Level 0 gives 40 / 10 = 4 ones and 6 zeros.
		// Each level of SI_PASSIVE_SECRET_BOX adds one more 1, so level 6 fills all ten.
		int badBoxesInPercent = 40 + secretBoxLevel * 10;
		badBoxesInPercent /= 10;
		myShuffleBag.Add(1, badBoxesInPercent);
		myShuffleBag.Add(0, 10 - badBoxesInPercent);

		myPowerupActiveStates = new bool[4];

		for(int i = 0; i < 4; i++)
		{
			myPowerupActiveStates[i] = RootSingleton.GetInstance().Player.PowerUps[i].IsActive;
		}

		RootSingleton.GetInstance().CurrentLevelInfo.SetPowerupStates(myPowerupActiveStates);

		// PlayerPrefs.GetInt returns 0 for a missing key, so a new player starts with forced
		// packages.
		myMysteryBoxCount = PlayerPrefs.GetInt("Mystery_Box_Good_Count");

		if(myMysteryBoxCount < 3)
		{
			myCheckMysteryBoxGoodCount = true;
		}
		else
		{
			myMysteryBoxCount = 100;
		}
	}

	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_SLOWMO_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_XRAY_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_XRAY_DONE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_LOSE_EFFECT_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_LOSE_EFFECT_DONE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_FEVER_EFFECT_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PUP_FEVER_EFFECT_DONE);
	}

#endregion

#region Public

	/// <summary>
	/// aType counts from 4, so 4 maps to power-up ID 0. If that power-up is inactive, a lower
	/// active one is used. Null comes back when none qualifies or the source has no rigidbody. The
	/// new shape copies the source's shape type, position and rotation.
	/// </summary>
	public GameObject SpawnPowerUpAt(GameObject aGameObject, int aType)
	{
		int type = aType - 4;

		int returnID = 0;
		if(GetPowerupActiveState(type, out returnID) == false)
		{
			return null;
		}

		GameShape gameShape = aGameObject.GetComponent<GameShape>();

		if(aGameObject.rigidbody == null)
		{
			return null;
		}

		GameObject newGameObject = MainSingleton.GetInstance().ShapeManager.GetPowerUpShape(gameShape.myShapeType, returnID);
		newGameObject.transform.position = aGameObject.transform.position;
		newGameObject.transform.rotation = aGameObject.transform.rotation;

		aGameObject.GetComponent<GameShape>().WasConverted = true;

		newGameObject.GetComponent<GameShape>().SetAsPowerUp(returnID, false, false);
		return newGameObject;
	}

	/// <summary>
	/// Example: with states {true, false, true, false}, ID 3 gives returnID 2 and true, and ID 1
	/// gives returnID 0 and true. IDs above 3 take the highest active slot, here 2. If no lower
	/// slot is active, lastID stays 0 and slot 0's false is returned.
	/// </summary>
	private bool GetPowerupActiveState(int aPowerUpID, out int returnID)
	{
		if(aPowerUpID < 4 && myPowerupActiveStates[aPowerUpID] == false)
		{
			int lastID = 0;

			for(int i = 0; i < 4; i++)
			{
				if(aPowerUpID < i)
				{
					break;
				}

				if(myPowerupActiveStates[i] == true)
				{
					lastID = i;
				}
			}

			returnID = lastID;
			return myPowerupActiveStates[lastID];
		}
		else if(aPowerUpID > 3)
		{
			int lastID = 0;

			for(int i = 0; i < 4; i++)
			{
				if(myPowerupActiveStates[i] == true)
				{
					lastID = i;
				}
			}

			returnID = lastID;
			return myPowerupActiveStates[lastID];
		}

		returnID = aPowerUpID;
		return myPowerupActiveStates[aPowerUpID];
	}

	#endregion

	#region Public

	/// <summary>
	/// Creates a package shape of random type 0 to 3 with ID 4. A draw of 1 adds TezlaPowerUp. A
	/// draw of 0 adds the component named at index 4 or 5, with particle system 17.
	/// </summary>
	public void SpawnPackageAt(Vector3 aPosition) 
	{
		int badBox = myShuffleBag.Next();
        int powerUpID = 0;
        int colorType = Random.Range(0, 4);

		GameObject newGameObject = MainSingleton.GetInstance().ShapeManager.GetPowerUpShape((GameShape.SHAPE_TYPE)colorType, 4);
		newGameObject.transform.position = aPosition;
		GameShape gameShape = newGameObject.GetComponent<GameShape>();

		// The first three packages, counted across sessions in PlayerPrefs, are forced to 1
		// whatever the bag drew. Counts 0, 1 and 2 become 1, 2 and 3, and at 3 the check switches
		// off.
		if(myCheckMysteryBoxGoodCount == true)
		{
			badBox = 1;
			myMysteryBoxCount++;
			if(myMysteryBoxCount > 2)
			{
				myCheckMysteryBoxGoodCount = false;
			}
			PlayerPrefs.SetInt("Mystery_Box_Good_Count", myMysteryBoxCount);

		}

		if(badBox == 1)
		{
			newGameObject.AddComponent<TezlaPowerUp>();
			gameShape.SetAsPowerUp(4, true, true);
		}
		else
        {
            // Random.Range with ints excludes the upper bound, so this yields 4 or 5.
            powerUpID = 3 + Random.Range(1, 3);
			newGameObject.AddComponent(myPowerUpNames[powerUpID]);
			gameShape.ParticleSystemType = 17;
			gameShape.SetAsPowerUp(4, true, false);
		}
	}
	#endregion

	/// <summary>
	/// Each effect instance is kept so that its done message can play the end animation, stop its
	/// sound and destroy it after 0.4 seconds. Done messages act only if their own instance exists.
	/// </summary>
	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_PUP_SLOWMO_ACTIVATED)
		{
			if(myFullScreenEffectActive == false)
			{
				Vector3 pos = new Vector3(0.0f, 0.0f, -7.85f);
				myInstSlowmoEffect = Instantiate(mySlowmoEffect, pos, Quaternion.identity) as GameObject;
				myInstSlowmoEffect.animation.Play("Anim_Effect_FullScreen_Start");
				AudioSource aud = myInstSlowmoEffect.audio;
				aud.volume = RootSingleton.GetInstance().MusicManager.mySoundVolume;
				aud.Play();

				myFullScreenEffectActive = true;
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_SLOWMO_DEACTIVATED)
		{
			if(myInstSlowmoEffect != null)
			{
				myInstSlowmoEffect.animation.Play("Anim_Effect_FullScreen_End");
				myFullScreenEffectActive = false;
				myInstSlowmoEffect.audio.Stop();
				Destroy(myInstSlowmoEffect, 0.4f);
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_XRAY_ACTIVATED)
		{
			if(myFullScreenEffectActive == false)
			{
				Vector3 pos = Camera.mainCamera.transform.position;
				pos.z = -8.0f;
				myInstXRayEffect = Instantiate(myXRayEffect, pos, Quaternion.identity) as GameObject;
				myInstXRayEffect.animation.Play("Anim_Effect_FullScreen_Start");
				AudioSource aud = myInstXRayEffect.audio;
				aud.volume = RootSingleton.GetInstance().MusicManager.mySoundVolume;
				aud.Play();

				myFullScreenEffectActive = true;
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_XRAY_DONE)
		{
			if(myInstXRayEffect != null)
			{
				myInstXRayEffect.animation.Play("Anim_Effect_FullScreen_End");
				myFullScreenEffectActive = false;
				myInstXRayEffect.audio.Stop();
				Destroy(myInstXRayEffect, 0.4f);
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_LOSE_EFFECT_ACTIVATED)
		{
			
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_LOSE_EFFECT_DONE)
		{
			if(myInstLoseEffect != null)
			{
				myInstLoseEffect.GetComponent<PlayParticle>().StopAllParticleList();
				myInstLoseEffect.GetComponentInChildren<Animation>().Play("Anim_Effect_FullScreen_End");
				myFullScreenEffectActive = false;
				Destroy(myInstLoseEffect, 0.4f);
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_FEVER_EFFECT_ACTIVATED)
		{
			if(myFullScreenEffectActive == false)
			{
				Vector3 pos = Camera.mainCamera.transform.position;
				pos.z = -7.85f;
				myInstFeverEffect = Instantiate(myFeverEffect, pos, Quaternion.identity) as GameObject;
				myInstFeverEffect.GetComponent<PlayParticle>().PlayAllParticleList();
				myInstFeverEffect.GetComponentInChildren<Animation>().Play("Anim_Effect_FullScreen_Start");
				AudioSource aud = myInstFeverEffect.audio;
				aud.volume = 0.5f * RootSingleton.GetInstance().MusicManager.mySoundVolume;
				aud.Play();
				
				myFullScreenEffectActive = true;
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_FEVER_EFFECT_DONE)
		{
			if(myInstFeverEffect != null)
			{
				myInstFeverEffect.GetComponent<PlayParticle>().StopAllParticleList();
				myInstFeverEffect.GetComponentInChildren<Animation>().Play("Anim_Effect_FullScreen_End");
				myFullScreenEffectActive = false;
				myInstFeverEffect.audio.Stop();
				Destroy(myInstFeverEffect, 0.4f);
			}
		}
	}
}
