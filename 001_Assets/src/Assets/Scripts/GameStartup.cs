/*
 * Bootstraps a game scene. It creates MainSingleton, stores the manager components found on this
 * same GameObject in it, and takes the particle factory from RootSingleton. That means
 * ParticleSystemFactory must already have registered itself there. The camera's field of view is
 * set at start, and the FOV tween plays once the start-game transition message arrives.
 */
using UnityEngine;

public class GameStartup : MonoBehaviour
	{
	bool myPauseUpdate = true;

	void Awake()
		{
		MainSingleton.Create();
		MainSingleton.GetInstance().ShapeContainer		= GetComponent<ShapeContainer>();
		MainSingleton.GetInstance().ShapeManager 		= GetComponent<ShapeManager>();
		MainSingleton.GetInstance().WinCondition 		= GetComponent<WinCondition>();
		MainSingleton.GetInstance().PowerUpManager 		= GetComponent<PowerUpManager>();
		MainSingleton.GetInstance().ParticleSystemFactory = RootSingleton.GetInstance().ParticleSystemFactory;
		MainSingleton.GetInstance().AwesomeManager 		= GetComponent<AwesomeManager>();
		MainSingleton.GetInstance().ChainManager 		= GetComponent<ChainManager>();
		MainSingleton.GetInstance().ShapeTransitionManager = GetComponent<ShapeTransitionManager>();
		MainSingleton.GetInstance().FeverController 		= GetComponent<FeverController>();

		// The field of view is a base of 40 plus the stored CustomUtility offset. For example, an
		// offset of 5 gives 45.
		Camera.main.fieldOfView = 40f + CustomUtility.CurrentFOV;

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
		}

	void OnDestroy()
		{
		// Unsubscribing here keeps the Postmaster from calling back into a destroyed component.
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
		}

	void RecieveMessage(EventMessage aMessage)
		{
		if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_START_GAME)
			{
			myPauseUpdate = false;
			// Requires a CameraFovTween component on the main camera.
			Camera.main.GetComponent<CameraFovTween>().Play();
			}
		}
	}
