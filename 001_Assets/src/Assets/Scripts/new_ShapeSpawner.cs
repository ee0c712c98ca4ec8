/*
 * Spawns random shapes, and sometimes a package, at a rate read from an animation curve. Update
 * adds the curve value times frame time to a running sum and spawns when the sum reaches 1. The
 * curve is read either by active shape count or by elapsed time. Postmaster messages pause
 * spawning during stage transitions and the bomb power-up, resume it, track whether a package is
 * on the level, and destroy the spawner on a win or a failure.
 */
using UnityEngine;

public class new_ShapeSpawner : MonoBehaviour {

	[HideInInspector][SerializeField]
	private AnimationCurve		myOnCount;
	[HideInInspector][SerializeField]
	private AnimationCurve		myOverTime;

	/* Vars for XrayTesing */
	private float		myElapsedTimeXrayActive = 0.0f;
	/* ------------------- */

	private float		myElapsedTimeToSpawn = 0.0f;
	private float		myElapsedTime = 0.0f;

	[SerializeField][HideInInspector]
	private bool		myOnTimeActive;									// The on Time Activebox
	[HideInInspector][SerializeField]
	private bool		myOnCountActive;								// The on Count Activebox

	private float		myWaitTime = 0.0f;
	private bool		myActiveState = true;
	private bool		myHasPackageOnLevel = false;

	private Transform	myTransform;

	#region Properties

	/// <summary>
	/// The curves and flags are serialized but hidden in the Inspector, so code reaches them
	/// through these properties.
	/// </summary>
	public AnimationCurve OnCountCurve
	{
		get { return myOnCount; }
		set { myOnCount = value; }
	}

	public AnimationCurve OverTimeCurve
	{
		get { return myOverTime; }
		set { myOverTime = value; }
	}

	public bool OnCountActive {

		get {

			return myOnCountActive;
		}

		set {
			myOnCountActive = value;
		}
	}

	public bool OnTimeActive{
		get {

			return myOnTimeActive;
		}

		set {
			myOnTimeActive = value;
		}

	}

	#endregion

	void Awake()
	{
		myTransform = transform;
	}
	
	void Start () {
		if(CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPAD || CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			Vector3 tempPos = myTransform.position;
			// On these platforms the spawner's world y is raised to at least this value and never
			// lowered.
			if(tempPos.y < 5.009509f)
			{
				tempPos.y = 5.009509f;
				myTransform.position = tempPos;
			}
		}

		// Blitz levels start inactive until PM_GAME_TRANSITION_START_GAME arrives.
		if(RootSingleton.GetInstance().CurrentLevelToLoad == "Blitz" || RootSingleton.GetInstance().CurrentLevelToLoad == "Blitz_Real")
		{
			myActiveState = false;
		}

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
	}
	
	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
	}

	void Update () {

		// Above 80 active shapes, no time accumulates at all.
		if(MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count > 80)
		{
			return;
		}

		if(!myActiveState)
		{
			return;
		}

		myElapsedTime += Time.deltaTime;
		myWaitTime += Time.deltaTime;
		
		// myWaitTime counts only active frames and is reset when a stage transition starts. So
		// after a level start or a transition, one second of active time passes before spawning
		// resumes, while myElapsedTime keeps growing.
		if(myWaitTime < 1.0f)
		{
			return;
		}

		// The curve value acts as spawns per second. If it returns 2, the sum gains 2 × deltaTime
		// per frame and reaches 1 after 0.5 s. Count mode wins when both flags are set, and with
		// neither set nothing spawns.
		if(myOnCountActive)
		{
			myElapsedTimeToSpawn += myOnCount.Evaluate(MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count) * Time.deltaTime;
		}else if(myOnTimeActive)
		{
			myElapsedTimeToSpawn += myOverTime.Evaluate(myElapsedTime) * Time.deltaTime;
		}

		if(myElapsedTimeToSpawn >= 1.0f)
		{
			// Any overshoot above 1 is dropped rather than carried over.
			myElapsedTimeToSpawn = 0.0f;
			Vector3 positionToSpawn = MainSingleton.GetInstance().ShapeManager.GetSpawnPosition(myTransform.position, false);
            // If any collider lies within 0.1 of the point, this spawn is dropped. The sum is
            // already reset, so the next try needs a full new accumulation.
            if (CheckOverlap(positionToSpawn))
            {
                positionToSpawn.y += 1;
                return;
            }

			if(!CheckIfToSpawnPackage(positionToSpawn))
			{
				// Random.Range with ints excludes the upper bound, so the shape type is 0 to 3.
				// The 0 to 359 degree z turn is added to the shape's current rotation.
				GameObject spawnShape = MainSingleton.GetInstance().ShapeManager.GetShape(Random.Range(0,4));
				spawnShape.transform.position = positionToSpawn;
				spawnShape.transform.Rotate( 0.0f, 0.0f, Random.Range(0,360));
			}
		}
	}

	/// <summary>
	/// A package replaces the shape only while none is on the level and the win condition's bag
	/// draws 1. The flag is set here as well as by the broadcast message.
	/// </summary>
	private bool CheckIfToSpawnPackage(Vector3 aPosition)
	{
		if(myHasPackageOnLevel ==  false)
		{
			if(MainSingleton.GetInstance().WinCondition.ShuffleBag.Next() == 1)
			{
				myHasPackageOnLevel = true;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);
				MainSingleton.GetInstance().PowerUpManager.SpawnPackageAt(aPosition);
				return true;
			}
		}
		return false;
	}

	private bool CheckOverlap(Vector3 aPosition)
	{
		Collider[] cols = Physics.OverlapSphere(aPosition, 0.1f);

		if(cols.Length>0)
		{
			return true;
		}
		return false;
	}

	public void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
		{
			// Winning or failing removes the spawner entirely.
			Destroy(gameObject);
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
		{
			Destroy(gameObject);
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
		{
			myActiveState = false;
			myWaitTime = 0.0f;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
		{
			myActiveState = true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_PACKAGE_ON_LEVEL)
		{
			myHasPackageOnLevel = true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL)
		{
			myHasPackageOnLevel = false;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
		{
			// The bomb power-up stops spawning until a stage transition finishes or a game start
			// arrives.
			myActiveState = false;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_START_GAME)
		{
			myActiveState = true;
		}
	}

}
