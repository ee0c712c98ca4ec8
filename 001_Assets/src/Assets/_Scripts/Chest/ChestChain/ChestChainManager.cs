/*
 * Lets the player drag across ChestShape objects to build a chain, and opens a chest when a chain
 * of three or more is released. Each frame Update first adds the shape under the pointer while the
 * left button is held. It then handles the button's release, and last it draws a spline line
 * through the chain that grows over time. myCurrentChain is shared by all three steps, and
 * IsInSight can itself append a shape that lies between the last link and the new one. Release
 * results go out as Postmaster messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ChestChainManager : MonoBehaviour 
{
	public Camera myCamera;
	
	public GameObject myLineRenderer;
	/// <summary>
	/// Sorts the hit list in IsInSight before it is read; rayHits is a reusable buffer for that
	/// list, and hits holds the raw RaycastAll result.
	/// </summary>
	private RaycastComparer myRayComparer = new RaycastComparer();
	private bool myIsDragStopped = false;
	private List<GameObject> myCurrentChain;
	private SplineInterpolator mySpline;
	/// <summary>
	/// Shape under the pointer last frame and this frame; comparing them stops a shape that stays
	/// under a held pointer from being handled again on every frame.
	/// </summary>
	private ChestShape prevShape;
	private ChestShape currShape;
	private RaycastHit[] hits;
   private System.Collections.ArrayList rayHits = new System.Collections.ArrayList(5);
	
	public ChestFinger myChestFinger;
	/// <summary>
	/// Controls how far the line is drawn: it rises by 12 per second until it reaches the chain
	/// length minus one, and goes back to 0 whenever the chain has fewer than two shapes.
	/// </summary>
	private float elapsed = 0.0f;
	private LineRenderer myRealLineRenderer;
	/// <summary>
	/// When false, releasing a too-short chain does not restart the finger hint timer; OnEnable
	/// sets it back to true.
	/// </summary>
	public bool myIsActive = true;
   /// <summary>
   /// Changes what releasing three or more shapes does: the shapes are unhighlighted and a message
   /// is sent, instead of the shapes being destroyed.
   /// </summary>
   public bool myIsFacebookInviteChest = false;

	private void Awake() 
	{
		mySpline = new SplineInterpolator();
		myCurrentChain = new List<GameObject>(10);
		// Replaces the prefab reference with a fresh clone parented to this object, so later code
		// writes only to the instance's LineRenderer.
		myLineRenderer = (GameObject) Instantiate(myLineRenderer);
      myRealLineRenderer = myLineRenderer.GetComponent<LineRenderer>();
		myLineRenderer.transform.parent = transform;
	}
	
	void OnEnable()
	{
		myIsActive = true;
	}
	
	void Update() 
	{
		CheckForNewShapes();
      CheckIfInChainComplete();
		RenderLines();
	}
	
	private  ChestShape GetShapeFromRay()
	{
		// Casts from the camera through the pointer for up to 100 units; returns null when nothing
		// is hit or when the hit object has no ChestShape.
		Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		bool didHit =  Physics.Raycast(ray, out hit, 100);
		Debug.DrawRay(ray.origin, hit.point);
		
		if(didHit)
			return hit.collider.gameObject.GetComponent<ChestShape>();
		else
			return null;
	}

	private void CheckForNewShapes()
	{
		if(Input.GetMouseButton(0))
		{
			// Holding the button stops the finger hint timer; CheckIfInChainComplete may restart
			// it after a short chain is released.
			myChestFinger.ResetFingerTimer();
			myChestFinger.myStartTimer = false;
			
			prevShape = currShape;
			
			currShape = GetShapeFromRay();
						
			// A shape already in the chain is ignored, so each shape appears at most once, and
			// dragging back over earlier links adds nothing.
			if(currShape != null && prevShape != currShape)
			{
				if(currShape.IsInChain() == false)
				{
					if(myCurrentChain.Count > 0)
					{
						// Later shapes join only if IsInSight from the last link allows it; that
						// call may first append a shape lying between the two, so the chain can
						// grow by two in one frame.
						if(IsInSight(myCurrentChain[myCurrentChain.Count - 1], currShape.gameObject))
						{
							currShape.SetInChain(true);
                     myCurrentChain.Add(currShape.gameObject);
                     PlayDragAudio(myCurrentChain.Count);
						}
					}
					else
					{
						// The first shape needs no sight test.
						currShape.SetInChain(true);
                  myCurrentChain.Add(currShape.gameObject);
                  PlayDragAudio(myCurrentChain.Count);
					}
				}
			}
		}
		else
		{
         currShape = null;
			prevShape = null;
		}
	}
	
	public void RenderLines()
	{
		// The spline is rebuilt every frame from the shapes' current positions, with each shape
		// keyed at time 0.1 × its index.
		mySpline.Reset();
		if(myCurrentChain.Count > 1)
		{
			for (int i = 0; i < myCurrentChain.Count ; i++)
			{
				mySpline.AddPoint(myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero);
			}
			
			mySpline.SetAddMode();
			
			myRealLineRenderer.SetVertexCount(101);
		   // Example: three shapes are keyed at 0, 0.1 and 0.2, and elapsed climbs to 2 in about
		   // 0.17 s, so lMaxTime reaches 0.2 and the 100 samples then cover the whole chain;
		   // before that only the first part is drawn.
		   float lMaxTime = 0.1f * elapsed;
		   myRealLineRenderer.SetPosition(0, myCurrentChain[0].transform.position);
		   for(int i = 1; i <= 100; ++i) 
			{
		        float time = i * lMaxTime / 100.0f;
		        Vector3 position = mySpline.GetHermiteAtTime(time);
		
		        // Forces every sample to a fixed depth, whatever the shapes' z is.
		        position.z = -1.1f;
		 
		        myRealLineRenderer.SetPosition(i, position);
		   }
		   if(elapsed < myCurrentChain.Count - 1)
		       elapsed += Time.deltaTime * 12;
			else
			{
				// Sent on every frame once the line is fully drawn, for as long as the chain still
				// holds two or more shapes.
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_LINE_COMPLETE);
			}
		}
		else
		{
		   elapsed = 0;
		   myRealLineRenderer.SetVertexCount(0);
		}
	}

	private void CheckIfInChainComplete()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// Three or more shapes make a valid chain.
			if(myCurrentChain.Count >= 3)
			{
            if (myIsFacebookInviteChest == true)
            {

               for (int i = myCurrentChain.Count - 1; i >= 0; i--)
               {
                  if (myCurrentChain[i] == null)
                     continue;

                  myCurrentChain[i].GetComponent<ChestShape>().SetInChain(false);
               }
               myCurrentChain.Clear();

               Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_OPENED_CHEST_FROM_SHAPES);
            }

            else
            {

               // Each linked shape plays its death effect and is deactivated before the open
               // messages are sent.
               for(int i = 0; i < myCurrentChain.Count; ++i)
               {
                  myCurrentChain[i].GetComponent<ChestShape>().Die();
               }
               myCurrentChain.Clear();

               Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
               Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHEST_OPEN);
            }
			}
			else
			{
				// A too-short chain is dropped: highlights are cleared and the finger hint may
				// restart.
				if(myIsActive)
					myChestFinger.myStartTimer = true;

				for (int i = myCurrentChain.Count - 1; i >= 0; i--)
				{
					if (myCurrentChain[i] == null)
						continue;
					
					myCurrentChain[i].GetComponent<ChestShape>().SetInChain(false);
				}
				myCurrentChain.Clear();
				
			}
			
			// Hides the line at once; later in the same Update, RenderLines resets elapsed because
			// the chain is now empty.
			myRealLineRenderer.SetVertexCount(0);
		}
	}

	/// <summary>
	/// Tests the segment between the positions of aFrom and aTo. After sorting, exactly one hit
	/// located at aTo's position means the line is clear. Exactly two hits that both carry a
	/// ChestShape, where the first is not yet chained, append that first shape to the chain and
	/// also count as clear. No hits, or any other count, give false, and the loop returns during
	/// its first pass.
	/// </summary>
	private bool IsInSight(GameObject aFrom, GameObject aTo)
	{
		Vector3 fromPosition = aFrom.transform.position;
		Vector3 toPosition = aTo.transform.position;
		
		Vector3 testRay = toPosition - fromPosition;
		
		hits = Physics.RaycastAll(fromPosition, testRay, testRay.magnitude);
      rayHits.Clear();

		for (int i = 0; i < hits.Length; ++i)
      {
         rayHits.Add(hits[i]);
      }

      rayHits.Sort(myRayComparer);

		for (int i = 0; i < rayHits.Count; ++i)
		{
			RaycastHit firstHit = (RaycastHit)rayHits[0];
         ChestShape firstShape = firstHit.collider.GetComponent<ChestShape>();
			
         if (firstHit.transform.position == toPosition && rayHits.Count == 1)
         {
				return true;
         }
         else if (rayHits.Count == 2)
         {
            if (firstShape == null)
               return false;

            RaycastHit secondHit = (RaycastHit)rayHits[1];
            ChestShape secondShape = secondHit.collider.GetComponent<ChestShape>();

            if (secondShape == null)
               return false;

            if (firstShape.IsInChain())
               return false;

            firstShape.SetInChain(true);
            myCurrentChain.Add(firstShape.gameObject);

            return true;
         }
         else
         {
            return false;
         }
		}
		return false;
	}
   
   private void PlayDragAudio(int aCount)
   {
      // Builds an AudioType name from the chain length capped at 10: a count of 12 gives
      // AT_DRAG_TO_SHAPE_10, and a count of 0 plays nothing.
      string finalSoundEnumName = "AT_DRAG_TO_SHAPE_";
      int max = aCount;
      if ( max > 0)
      {
         if (max > 10)
            max = 10;
         
         finalSoundEnumName += max.ToString();
         
         Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, System.Enum.Parse(typeof(AudioType), finalSoundEnumName));
      }
   }
}
