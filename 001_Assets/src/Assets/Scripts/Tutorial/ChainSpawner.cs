/*
 * Runs a tutorial level where the player drags across hexagon shapes to build a chain. Update
 * waits for the tutorial screen's intro animation, then each frame CheckForNewShapes grows the
 * chain under the held mouse, CheckIfInChainComplete judges it on release and RenderLines draws
 * it, all sharing myCurrentChain and myTutorialState. A first chain of exactly myChainCount shapes
 * that follows myFirst and ends at myLastObj spawns a power-up; one more chain of three or more
 * plays the end animation, after which StartLevel unlocks the power-up and loads the real level.
 * Pause menu messages clear the chain and suspend input.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChainSpawner : MonoBehaviour
{

	public	int	myChainCount;

	public	GameObject	myLastObj;
	public	Camera		myCamera;

	public List<GameObject> myLastObjects;

	public GameObject myTutorialScreen;
	public GameObject myStartup;

	public GameObject myLineRenderer;
	public List<Transform> myToActivate;

	public bool myDontDestroyRest;

	public float myScaleDelay = 1.2f;

	public Transform myScaleDownBlocks;
	public E_PowerUps myID;

	public GameObject myDropChain;
	public UISprite myFade;

	public List<GameShape> myFirst;

	private bool myIsDragStopped;

	/// <summary>
	/// -1 waits for the intro animation, 0 accepts only the scripted first chain, 1 accepts any
	/// valid chain, 2 waits for Tutorial_End, 3 means StartLevel is already scheduled.
	/// </summary>
	private int myTutorialState = -1; //0, enter first state. 1, is done. 2, is done. 3, destory rest

	private GameShape.SHAPE_TYPE			myCurrentType;

	private SplineInterpolator			mySpline;

	private List<GameObject>			myCurrentChain;
	
	/// <summary>
	/// Spline time budget for the drawn line, grown by 12 per second up to the chain count minus
	/// one, so the line extends gradually from the first shape.
	/// </summary>
	private float							elapsed;
	
	public float myAlpha
	{get;set;}
	
	void Awake()
	{
		myAlpha = 0;
		myFade.alpha = myAlpha;
		mySpline = new SplineInterpolator();
		// Replaces the prefab reference with a live copy under this object's parent, so
		// StartLevel's deactivation of the parent hides it too.
		myLineRenderer = GameObject.Instantiate(myLineRenderer) as GameObject;
		myLineRenderer.transform.parent = transform.parent;
		myCurrentChain = new List<GameObject>(6);
		// Input stays ignored until the intro animation ends and Update clears this flag.
		myIsDragStopped = true;
	}

	void Start()
	{
		myCamera.GetComponent<CameraFovTween>().Play();
	}

	private void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_SHOW_PAUSE_MENU);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_PAUSE_MENU_HIDDEN);
	}

	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_SHOW_PAUSE_MENU);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_PAUSE_MENU_HIDDEN);
	}

	private void Update()
	{
		if(myTutorialState == -1 && !myTutorialScreen.animation.isPlaying)
		{
			myIsDragStopped = false;
			myTutorialState = 0;
			// Fades the overlay to 0.47 independently of Time.timeScale; myFade only picks up the
			// value in Update's last line.
			Go.to(this, 0.3f, new TweenConfig().floatProp("myAlpha", 0.47f).setIterations(1,LoopType.RestartFromBeginning).setUpdateType(UpdateType.TimeScaleIndependentUpdate));
		}

		// While stopped, no input is read, no line is drawn and the overlay alpha is not copied.
		if(myIsDragStopped)
			return;

		if(myTutorialState == 2 && !myTutorialScreen.animation.isPlaying)
		{
			// StartLevel deactivates the parent of this object, so Update stops even though the
			// state stays 2.
			if(!myDontDestroyRest)
			{
				StartLevel();
			}
			else if(myDontDestroyRest)
			{
				// Moving to state 3 keeps this branch from scheduling StartLevel again while
				// myScaleDelay (1.2 s by default) runs.
				myTutorialState = 3;
				Invoke("StartLevel",myScaleDelay);

				if(myScaleDownBlocks != null)
				{
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
				}
			}
		}

		CheckForNewShapes();
		CheckIfInChainComplete();
		RenderLines();

		myFade.alpha = myAlpha;
	}

	/// <summary>
	/// Deactivates the tutorial, unlocks power-up myID on the player, lets the in-game GUI show,
	/// persists the tutorial key, restores normal time for the hourglass tutorial, then loads the
	/// level and adds InGameGui.
	/// </summary>
	private void StartLevel()
	{
		transform.parent.gameObject.SetActiveRecursively(false);
		RootSingleton.GetInstance().Player.PowerUps[(int)myID].Locked = false;

		RootSingleton.GetInstance().DontShowInGameGuiStartUp =false;

		PlayerPrefs.SetInt("ChainTutorial_To_Show", -1);
		if(myID == E_PowerUps.EPU_SLEEPY_HOURGLASS)
				Time.timeScale =1;	
		PlayerPrefs.Save();

		Application.LoadLevelAsync(RootSingleton.GetInstance().CurrentLevelToLoad);
		Application.LoadLevelAdditiveAsync("InGameGui");
	}

	/// <summary>
	/// Rebuilds the spline every frame with keys at 0.1 per shape; e.g. three shapes give keys 0,
	/// 0.1 and 0.2, and once elapsed reaches 2 the 100 samples at i * 0.1 * elapsed / 100 cover the
	/// whole chain.
	/// </summary>
	public void RenderLines()
	{
		mySpline.Reset();

		if (myCurrentChain.Count > 1)
		{
			for (int i = 0; i < myCurrentChain.Count; ++i)
			{
				mySpline.AddPoint (myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero);
			}
			mySpline.SetAddMode();

			myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(101);

			float xElapsed = 0.1f * elapsed;

			myLineRenderer.GetComponent<LineRenderer>().SetPosition(0,myCurrentChain[0].transform.position);

			for (int i = 1; i <= 100; ++i)
			{
				float xTime = i * xElapsed / 100.0f;
				Vector3 xPos = mySpline.GetHermiteAtTime (xTime);
				// Sampled points share z = -0.5, while vertex 0 keeps the first shape's own
				// position.
				xPos.z = -5*0.1f;
				myLineRenderer.GetComponent<LineRenderer>().SetPosition(i,xPos);
			}

			if(elapsed < myCurrentChain.Count-1)
			{
				elapsed+=Time.deltaTime*12.0f;
			}
		}
		else
		{
			// With fewer than two shapes, growth restarts from zero and the line is hidden.
			elapsed=0;
			myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
		}
	}

	/// <summary>
	/// While the left button is held, adds a hexagon hit by the mouse ray that is not yet chained;
	/// the first shape hit sets myCurrentType even if it is not added.
	/// </summary>
	private void CheckForNewShapes()
	{
		if (Input.GetMouseButton (0))
		{
			GameShape xShape	=	GetShapeFromRay();

			if (xShape != null && !xShape.IsInChain())
			{
				if (myCurrentChain.Count == 0)
				{
					myCurrentType = xShape.myShapeType;
				}
				if(xShape.myShapeType == GameShape.SHAPE_TYPE.ST_HEXAGON)
				{
					if(myCurrentChain.Count > 0)
					{
						if(IsInSight(myCurrentChain[myCurrentChain.Count-1],xShape.gameObject))
						{
							// In state 0 the chain cannot exceed myFirst and must take its shapes
							// in that order, e.g. with one chained shape the next must be
							// myFirst[1].
							if(myTutorialState == 0 && myCurrentChain.Count == myFirst.Count)
							{
								return;
							}

							if(myTutorialState == 0 && xShape != myFirst[myCurrentChain.Count])
							{
								return;
							}

							xShape.SetInChain(true);
							myCurrentChain.Add(xShape.gameObject);
							PlayDragAudio(myCurrentChain.Count);
						}
					}
					else
					{
						if(myTutorialState == 0 && xShape != myFirst[0])
						{
							return;
						}
						xShape.SetInChain(true);
						myCurrentChain.Add(xShape.gameObject);
						PlayDragAudio(myCurrentChain.Count);
					}
				}
			}
		}
	}

	/// <summary>
	/// Casts from aFrom's centre to aTo's centre and inspects only the first sorted hit: true when
	/// it is the single hit and sits at aTo, or when there are exactly two hits, the first is a
	/// BoxCollider struck at least 0.32 from its centre and the second sits at aTo.
	/// </summary>
	private bool IsInSight(GameObject aFrom, GameObject aTo)
	{
		Vector3 xFrom	=	aFrom.transform.position;
		Vector3 xTo		=	aTo.transform.position;
		
		Vector3 xDir	=	xTo - xFrom;
		
		RaycastHit[] xHits = Physics.RaycastAll(xFrom, xDir, xDir.magnitude);
		
		ArrayList hitlist = new ArrayList(xHits.Length);
		
		for (int i=0; i < xHits.Length; i++)
		{
			hitlist.Add (xHits[i]);
		}
		
		hitlist.Sort (new RaycastComparer());
		// Every path inside returns, so this loop runs at most once and no hits give false.
		for(int i = 0; i < hitlist.Count;i++)
		{
			RaycastHit xHit	=	(RaycastHit)hitlist[0];
			
			if(xHit.transform.position == xTo && hitlist.Count == 1)
			{
				return true;
			}
			//Enables us to search for the first object which is destructable to fold, if there are any other objects
			if(hitlist.Count == 2 && xHit.collider.GetType() == typeof(BoxCollider))
			{
				Vector3 xPointOfIntersection = xHit.point;
				Vector3 xTargetPos = xHit.collider.transform.position;

				if((xTargetPos - xPointOfIntersection).magnitude >= 0.32f)
				{
					if(((RaycastHit)hitlist[1]).transform.position == xTo)
					{
						return true;
					}
				}

			}
			
			return false;
		}
		
		return false;
	}

	/// <summary>
	/// Returns the GameShape on the first collider under the mouse within 100 units, or null when
	/// nothing is hit or the collider has no GameShape.
	/// </summary>
	private GameShape GetShapeFromRay()
	{
		Ray xScreenPointRay	=	myCamera.ScreenPointToRay	(Input.mousePosition);
		RaycastHit xHit;
		bool xSucces = Physics.Raycast(xScreenPointRay, out xHit, 100.0f);
		Debug.DrawRay(xScreenPointRay.origin,xHit.point);
		if(xSucces) {
			return (xHit.collider.gameObject.GetComponent<GameShape>());
		}
		else
		
			return null;
	}

	private void CheckIfInChainComplete()
	{
		if (Input.GetMouseButtonUp (0))
		{
			// Only release frames count, and only hexagon chains of three or more shapes are
			// judged; shorter ones are released below.
			if (myCurrentChain.Count >= 3 && myCurrentType == GameShape.SHAPE_TYPE.ST_HEXAGON)
			{
				bool lIsExpectedChain =false;
				// The expected chain has exactly myChainCount shapes ending at myLastObj; it
				// spawns a power-up at that last shape, sized by the chain count.
				if (myCurrentChain.Count == myChainCount && myCurrentChain[myCurrentChain.Count - 1] == myLastObj)
				{
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
					lIsExpectedChain = true;
					GameObject lPowerUpObject = MainSingleton.GetInstance().PowerUpManager.SpawnPowerUpAt(myCurrentChain[myCurrentChain.Count - 1], myCurrentChain.Count);
					lPowerUpObject.transform.Translate(0,0,-0.09621429f);
					
					ExplosivePowerUp xPowerUp = lPowerUpObject.GetComponent<ExplosivePowerUp>();
					if (xPowerUp != null)
					{
						xPowerUp.myExplosionRadius = 5.0f;
					}
				}

				// Chained shapes are removed in state 0 only for the expected chain and always in
				// state 1; otherwise they are released for another try.
				for (int i = 0; i < myCurrentChain.Count; i++)
				{
					if(myTutorialState == 0 && lIsExpectedChain)
					{
						myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
					}
					else if(myTutorialState == 1)
					{
						myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
					}
					else
					{
						myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
					}
				}

				// Advances to state 1, shows myDropChain if set and shifts myToActivate by the
				// same z offset as the spawned power-up.
				if(myTutorialState == 0 && lIsExpectedChain)
				{
					myTutorialState = 1;
					if(myDropChain != null)
					{
						myDropChain.SetActiveRecursively(true);
					}

					for(int i = 0; i < myToActivate.Count;i++)
					{
						myToActivate[i].Translate(0,0,-0.09621429f);
					}

				}
				else if(myTutorialState == 1)
				{
					// Unless myDontDestroyRest is set, the remaining myLastObjects are removed
					// too, skipping ones already destroyed.
					if(!myDontDestroyRest)
					{
						for(int i = 0; i < myLastObjects.Count;i++)
						{
							if(myLastObjects[i] == null)
							{
								continue;
							}
							myLastObjects[i].GetComponent<GameShape>().RemoveFromQueue();
						}
					}
					// Fades the overlay out and plays Tutorial_End; Update calls StartLevel once
					// that animation stops.
					myTutorialState = 2;
					Go.to(this, 0.3f, new TweenConfig().floatProp("myAlpha", 0).setIterations(1,LoopType.RestartFromBeginning).setUpdateType(UpdateType.TimeScaleIndependentUpdate));

					myTutorialScreen.animation.Play("Tutorial_End");
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
				}

				




				myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
				myCurrentChain.Clear();
			}
			else
			{
				// Releases every still existing shape so it can be chained again.
				for (int i = myCurrentChain.Count - 1; i >=0; i--)
				{
					if(myCurrentChain[i] == null)
					{
						continue;
					}
					myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
				}
				myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
				myCurrentChain.Clear();
			}
			
			// The drawn line is cleared on every release, whatever the outcome.
			myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
		}
	}

	/// <summary>
	/// Builds the AudioType name from the chain length capped at 10, e.g. 12 shapes give
	/// AT_DRAG_TO_SHAPE_10; a count of zero or less plays nothing.
	/// </summary>
	private void PlayDragAudio(int aCount)
	{
		string xAudioKey = "AT_DRAG_TO_SHAPE_";
		int xCount = aCount;
		if(xCount > 0)
		{
			if(xCount > 10)
				xCount = 10;
			
			xAudioKey += xCount.ToString();
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, Enum.Parse(typeof(AudioType), xAudioKey));
		}
	}

	/// <summary>
	/// Opening the pause menu releases and clears the chain and stops input; hiding it lets input
	/// resume.
	/// </summary>
	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
		{
			for (int i = 0; i < myCurrentChain.Count; i++)
			{
				myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
			}
			myCurrentChain.Clear();
			myIsDragStopped = true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
		{
			myIsDragStopped = false;
		}
	}
}
