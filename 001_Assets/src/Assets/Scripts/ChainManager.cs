/*
 * Builds a chain of same-type shapes while the left mouse button is held, resolves it when the
 * button is released, and draws a spline line through the links. Each Update, unless dragging is
 * stopped, it runs the slow-motion timer and then CheckForNewShapes. That method raycasts to the
 * shape under the cursor and appends it if it matches the chain's type and IsInSight allows it.
 * Next, CheckIfInChainComplete scores and explodes chains of three or more or releases shorter
 * ones, and RenderLines redraws. myCurrentChain, myCurrentType and myIsDragStopped are shared by
 * these steps and by RecieveMessage, which clears the chain or resumes dragging on game and pause
 * messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChainManager : MonoBehaviour 
{
    /// <summary>
    /// Type every later link must match. ST_NR_TYPES means no chain is active, and it is set back
    /// to that after each chain is resolved.
    /// </summary>
    GameShape.SHAPE_TYPE myCurrentType;
    GameShape.SHAPE_TYPE myXRayType;
    /// <summary>
    /// Links in pick order, first to last. Each member has had SetInChain(true) called on it.
    /// </summary>
    List<GameObject> myCurrentChain;

    /// <summary>
    /// Holds a prefab set in the inspector. Awake replaces it with a scene instance, and every
    /// later use reaches that instance's LineRenderer.
    /// </summary>
    public GameObject myLineRenderer;
    /// <summary>
    /// While true, Update does nothing: no input, no slow-motion timing and no line drawing.
    /// RemoveChain sets it, and several messages clear it.
    /// </summary>
    public bool myIsDragStopped = false;
    public bool myStopSlowMoTimer = false;

    private SplineInterpolator mySpline;
    bool mySlowmoIsActive;
    /// <summary>
    /// Seconds of scaled time since slow motion was activated, compared against 2 in
    /// UpdateSlowmoEffect.
    /// </summary>
    float mySlowmoElapsedTime;
    RaycastComparer myRayComparer = new RaycastComparer();
    /// <summary>
    /// Buffers reused by IsInSight and refilled on every call.
    /// </summary>
    private RaycastHit[] hits;
    private ArrayList rayHits = new ArrayList(5);
    int myLayerMask;

    // -- Start --------------------------------
    void Awake()
    {
        // Resets the global win condition to WC_NONE whenever this component wakes.
        MainSingleton.GetInstance().myCurrentWincondition = WIN_CONDITION_MODE.WC_NONE;
        // Shifting 1 by 8 and then inverting gives a mask of every layer except layer 8, so all
        // raycasts here skip objects on that layer.
        myLayerMask = 1 << 8;
        myLayerMask = ~myLayerMask;

        myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
        myXRayType = GameShape.SHAPE_TYPE.ST_NR_TYPES;

        myCurrentChain = new List<GameObject>(10);
        mySpline = new SplineInterpolator();

        myLineRenderer = Instantiate(myLineRenderer) as GameObject;

        // Each of these ten subscriptions is undone in OnDestroy with the same handler and type,
        // so a type added here needs its removal added there.
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_ACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);        
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLEAR_CHAIN_AND_STOP_DRAG);
    }

    // -- Destroy -------------------------------
    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_ACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLEAR_CHAIN_AND_STOP_DRAG);
    }

    // -- Update ---------------------------------
    void Update()
    {
        if(myIsDragStopped)
        {
            return;
        }
        // myStopSlowMoTimer pauses the two-second countdown without ending slow motion.
        if(mySlowmoIsActive && !myStopSlowMoTimer)
        {
            UpdateSlowmoEffect();    
        }
        CheckForNewShapes();
        CheckIfInChainComplete();
        RenderLines();
    }

    // -- UpdateSlowmoEffect --------------------------
    void UpdateSlowmoEffect()
    {
        mySlowmoElapsedTime += Time.deltaTime;
        // Time.deltaTime is scaled by Time.timeScale, so this counts two seconds of game time.
        // RecieveMessage handles the message by clearing the flag and the timer and setting
        // Time.timeScale back to 1.
        if(mySlowmoElapsedTime >= 2.0f)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
        }
    }

    // -- AddToChain --------------------------
    public void AddToChain(GameObject aGameObject)
    {
        // Duplicates are ignored, so a shape is added at most once.
        if(!myCurrentChain.Contains(aGameObject))
        {
            aGameObject.GetComponent<GameShape>().SetInChain(true);
            myCurrentChain.Add(aGameObject);
        }
    }


    // -- CheckForNewShapes ------------------------
    GameShape prevShape;
    /// <summary>
    /// prevShape and currShape hold last frame's and this frame's hovered shape, so a shape kept
    /// under the cursor across frames is only evaluated on the frame the cursor enters it.
    /// </summary>
    GameShape currShape;
    void CheckForNewShapes()
    {
        if(Input.GetMouseButton(0))
        {
            prevShape = currShape;
            currShape = GetShapeFromRay();

            if (currShape != null && prevShape != currShape)
            {
                // Rocks and shapes that are still scaling never join a chain.
                if(currShape.myShapeType == GameShape.SHAPE_TYPE.ST_ROCK)
                    return;

                if(currShape.IsScaling)
                    return;
                if (!currShape.IsInChain())
                {
                    // The first link sets the chain's type. For example, starting on a shape of
                    // type A makes only other A shapes eligible until the button is released.
                    if (myCurrentChain.Count == 0)
                    {
                        myCurrentType = currShape.myShapeType;
                    }
                    if (currShape.myShapeType == myCurrentType)
                    {
                        if (myCurrentChain.Count > 0)
                        {
                            // Later links must pass IsInSight from the current last link, which
                            // may also insert an in-between shape into the chain.
                            if (IsInSight(myCurrentChain[myCurrentChain.Count - 1], currShape.gameObject))
                            {
                                currShape.SetInChain(true);
                                myCurrentChain.Add(currShape.gameObject);
                                PlayDragAudio(myCurrentChain.Count);
                            }
                        }
                        else
                        {
                            currShape.SetInChain(true);
                            myCurrentChain.Add(currShape.gameObject);
                            PlayDragAudio(myCurrentChain.Count);
                        }
                    }
                }
            }
        }
        else
        {
            // Clearing both on button up lets the same shape be picked again at the start of the
            // next drag.
            currShape = null;
            prevShape = null;
        }
    }

    // -- GetShapeFromRay -------------------------
    GameShape GetShapeFromRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Casts up to 100 units, ignoring layer 8. The result is the hit object's GameShape, or
        // null when nothing is hit or the object has none.
        bool didHitAnything = Physics.Raycast(ray.origin ,ray.direction, out hit, 100f, myLayerMask);
        Debug.DrawRay(ray.origin, hit.point);
        if (didHitAnything)
        {           
            return hit.collider.gameObject.GetComponent<GameShape>();
        }
        return null;
    }

    // -- CheckIfInChainComplete ----------------------------
    void CheckIfInChainComplete()
    {
        // -- PlayerReleasedMouse
        if (Input.GetMouseButtonUp(0))
        {
            // GetMouseButtonUp is true only on the release frame, so this runs once per drag.
            if (myCurrentChain.Count >= 3)
            {
                MainSingleton.GetInstance().WinCondition.ReportChain(myCurrentChain.Count);
                // The explosion centres on the middle link. Integer division means 5 links use
                // index 2 and 4 links also use index 2.
                ApplyExplosiveEffect(myCurrentChain[myCurrentChain.Count / 2].transform.position, 1.0f, 0.05f);
                AddChainPowerUp(myCurrentChain[myCurrentChain.Count - 1]);
                MainSingleton.GetInstance().FeverController.ChainExploded(myCurrentChain[myCurrentChain.Count - 1].transform.position);
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_EXPLODED);

                int scoreToAdd = 0;
                for (int i = 0; i < myCurrentChain.Count; i++ )
                {
                    myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
                    scoreToAdd += myCurrentChain[i].GetComponent<GameShape>().GetScoreToAdd();
                }
                
                // Adds 200 per link beyond three. For example, 5 links add (5-3)*200 = 400 to the
                // shapes' summed scores.
                if(myCurrentChain.Count > 3)
                {
                    scoreToAdd += (myCurrentChain.Count - 3) * 200;
                }

                GameObject chainEnd = myCurrentChain[myCurrentChain.Count-1];
                MainSingleton.GetInstance().AwesomeManager.ShowScoreEffect(chainEnd, scoreToAdd, myCurrentChain.Count);
                myCurrentChain.Clear();
                // Back to the no-chain sentinel, so the next drag's first shape picks the type.
                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
            }
            else
            {
                // A chain that is too short is released link by link, skipping null entries
                // (destroyed objects).
                for (int i = myCurrentChain.Count - 1; i >= 0; i--)
                {
                    if(myCurrentChain[i] == null)
                        continue;
                    myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
                }
                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();
            }
            // Clears the drawn line in both outcomes.
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
    }

    // -- GetLastKeyInChain ----------------------------
    bool GetLastKeyInChain(ref int nrOfKeysInChain, ref int keyIndex)
    {
        // nrOfKeysInChain is incremented, not reset, so callers must pass 0. keyIndex ends at the
        // last key's index and is left unchanged if no link is a key.
        for (int i = 0; i < myCurrentChain.Count; i++)
        {
            if (myCurrentChain[i].GetComponent<GameShape>().myIsKey)
            {
                keyIndex = i;
                nrOfKeysInChain++;
            }
        }
        if (nrOfKeysInChain > 0)
            return true;
        return false;
    }

    // -- ExplodeChain ---------------------------
    public void ExplodeChain()
    {
        // Resolves like a mouse release, but without scoring, fever, the explosion message or the
        // sound.
        if (myCurrentChain.Count >= 3)
        {
            AddAwesome();

            MainSingleton.GetInstance().WinCondition.ReportChain(myCurrentChain.Count);
            ApplyExplosiveEffect(myCurrentChain[myCurrentChain.Count/2].transform.position, 1.0f, 0.05f);
            
            AddChainPowerUp(myCurrentChain[myCurrentChain.Count-1]);

            for (int i = 0; i < myCurrentChain.Count; i++)
            {
                myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
            }
            myCurrentChain.Clear();
            myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
        }
        else
        {
            for (int i = myCurrentChain.Count - 1; i >= 0; i--)
            {
                myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
            }
            myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
            myCurrentChain.Clear();
        }
        myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
    }

    // -- AddAwesome ---------------------------------
    void AddAwesome()
    {
    }

    // -- ChainHasPowerUp ------------------------
    bool ChainHasPowerUp(out GameObject aPowerUp)
    {
        // Returns the first power-up link in chain order.
        for (int i = 0; i < myCurrentChain.Count; i++)
        {
            if(myCurrentChain[i].GetComponent<GameShape>().IsPowerUp)
            {
                aPowerUp = myCurrentChain[i];
                return true;
            }
        }
        aPowerUp = null;
        return false;
    }

    // -- IsInSight ---------------------------------
    bool IsInSight(GameObject aFrom, GameObject aTo)
    {
        Vector3 from = aFrom.transform.position;
        Vector3 to = aTo.transform.position;
        Vector3 dir = to-from;
        // Casts from the last link's centre to the candidate's centre and no farther. Hits are
        // ordered by RaycastComparer, and only the first one or two decide the result.
        hits = Physics.RaycastAll(from, dir, dir.magnitude, myLayerMask);
        rayHits.Clear();
        for (int i = 0; i < hits.Length; i++)
        {
            rayHits.Add(hits[i]);
        }
        rayHits.Sort(myRayComparer);
        while (rayHits.Count > 0) // -- ray
        {
            RaycastHit ray = ((RaycastHit)rayHits[0]);
            GameShape rayGameShape = ray.collider.GetComponent<GameShape>();
            // A single hit located at the target's position means nothing lies between the two
            // shapes.
            if (ray.transform.position == to && rayHits.Count == 1)
                return true;
            else if (rayHits.Count == 2)
            {
                // With exactly two hits, both must be shapes.
                if(rayGameShape == null)
                {
                    return false;
                }
                RaycastHit exitRay = ((RaycastHit)rayHits[1]);
                GameShape exitRayGameShape = exitRay.collider.GetComponent<GameShape>();
                if (exitRayGameShape == null)
                {
                    return false;
                }
                // If the two hit shapes share a type (compared with each other, not with
                // myCurrentType), the first is pulled into the chain as an in-between link,
                // without drag audio. If that shape is already in the chain, the link is refused.
                if(rayGameShape.myShapeType == exitRayGameShape.myShapeType)
                {
                    if(rayGameShape.IsInChain())
                    {
                        return false;
                    }
                    rayGameShape.SetInChain(true);
                    myCurrentChain.Add(rayGameShape.gameObject);
                    return true;
                }
                else if(ray.collider.GetType() == typeof(BoxCollider))
                {
                    Vector3 colPos = ray.point;
                    Vector3 boxColliderPos = ray.collider.transform.position;
                    float magnitude = (boxColliderPos - colPos).magnitude;
                    // A hit point at least 0.32 from the box centre means the ray only grazes the
                    // box edge, so the box is ignored when the second hit is the target.
                    if(magnitude >= 0.32f) // # Not middle, but boundries
                    {
                        if (((RaycastHit)rayHits[1]).transform.position == to)
                        {
                            return true;
                        }
                    }
                }   
            }
            // Every branch returns on the first pass, so the loop body runs at most once, and
            // three or more hits always give false.
            return false;
        }
        return false;
    }

    // -- RenderLines -------------------------
    float elapsed;
    public void RenderLines()
    {
        mySpline.Reset();
        if(myCurrentChain.Count >1)
        {
            for (int i = 0; i < myCurrentChain.Count; i++)
            {                
                // Spline key times are 0.1 apart, so link i sits at time 0.1*i.
                mySpline.AddPoint(myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero); 
            }
            mySpline.SetAddMode();
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(101);
            // Sample i of 100 is taken at i*0.1*elapsed/100, so the last sample reaches time
            // 0.1*elapsed. That equals the last link's key time once elapsed reaches Count-1. For
            // example, with 4 links elapsed climbs from 0 to 3 in 0.25 s at 12 per second.
            float scaledElapsed = (0.1f * elapsed);
            // Vertex 0 is pinned to the first link, and vertices 1 to 100 come from the spline.
            myLineRenderer.GetComponent<LineRenderer>().SetPosition(0, myCurrentChain[0].transform.position);
            for (int i = 1; i <= 100; i++)
            {
                float time = (i * scaledElapsed)/100.0f;
                Vector3 forwardPos = mySpline.GetHermiteAtTime(time);
                // All spline vertices get this fixed z.
                forwardPos.z = -0.45f;
                myLineRenderer.GetComponent<LineRenderer>().SetPosition(i, forwardPos);
            }
            // elapsed is not reset when a link is added, so the line keeps growing from its
            // current length.
            if(elapsed < myCurrentChain.Count-1)
            {
                elapsed +=Time.deltaTime*12;
            }
            else
            {
                // Sent on every frame the line is fully drawn, not just once.
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_LINE_COMPLETE);
            }
        }
        else
        {
            // With fewer than two links, the line's growth restarts from zero.
            elapsed = 0;
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }		
	}

    // -- ApplyExplosiveEffect -------------------
    void ApplyExplosiveEffect(Vector3 aExplodePosition, float aRadius, float aForce)
    {
        List<GameObject> shapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
        for (int i = 0; i < shapes.Count; i++)
        {
            // Skips destroyed entries and kinematic bodies. Both callers pass radius 1 and force
            // 0.05.
            if (shapes[i] != null && !shapes[i].rigidbody.isKinematic)
                shapes[i].rigidbody.AddExplosionForce(aForce, aExplodePosition, aRadius);
        }
    }

    // -- AddChainPowerUp -----------------------
    private void AddChainPowerUp(GameObject aGameObject)
    {
        // Checks the chain's last link, while the spawn uses aGameObject; both callers pass the
        // last link.
        if(myCurrentChain[myCurrentChain.Count-1].GetComponent<GameShape>().myIsStatic)
        {
            return;
        }
        // -- If chain has a powerUp, then dont spawn another.
        for (int i = 0; i <  myCurrentChain.Count; i++)
        {
            if (myCurrentChain[i].GetComponent<GameShape>().IsPowerUp)
            {
                return;
            }
        }
        
        // -- Minimum chain-length for spawning powerUp.
        int minChainLength = 3;
        // The comparison is strictly greater, so a power-up spawns only for four or more links,
        // and the link count is passed on.
        if (myCurrentChain.Count > minChainLength)
        {
                MainSingleton.GetInstance().PowerUpManager.SpawnPowerUpAt(aGameObject, myCurrentChain.Count);
        }
    }

    // -- GetMouseOverType ---------------------------
    public GameShape GetMouseOverType()
    {
        return GetShapeFromRay();
    }

    // -- RecieveMessage -----------------
    void RecieveMessage(EventMessage aMessage)
    {
        if(aMessage.PMMessageType == PMMessageType.PM_PUP_SLOWMO_ACTIVATED)
        {
            mySlowmoIsActive = true;
            mySlowmoElapsedTime = 0.0f;
        }
        else if(aMessage.PMMessageType == PMMessageType.PM_PUP_SLOWMO_DEACTIVATED)
        {
            mySlowmoIsActive = false;
            mySlowmoElapsedTime = 0.0f;
            // Sets normal game speed back.
            Time.timeScale =1;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            // Starting a stage ends slow motion and then drops the chain, which also stops
            // dragging until NEXT_STAGE_DONE arrives.
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
            RemoveChain();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
        {
            myIsDragStopped = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            // Dragging stays stopped until PAUSE_MENU_HIDDEN arrives.
            RemoveChain();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
        {
            myIsDragStopped = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            RemoveChain();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            // Empties the list without calling SetInChain(false) and leaves dragging enabled.
            myCurrentChain.Clear();
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
        else if(aMessage.PMMessageType == PMMessageType.PM_MOVE_AWAY_SLOTS)
        {
            myIsDragStopped = false;
        }
        else if(aMessage.PMMessageType == PMMessageType.PM_CLEAR_CHAIN_AND_STOP_DRAG)
        {
            RemoveChain();
        }
    }

    // -- RemoveChain -----------------
    void RemoveChain()
    {
        for (int i = 0; i < myCurrentChain.Count; i++)
        {
            GameShape shape = myCurrentChain[i].GetComponent<GameShape>();
            // Unity's bool conversion skips a missing or destroyed component.
            if (shape)
            {
                shape.SetInChain(false);
            }
        }

        myCurrentChain.Clear();
        myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);

        // Update stays idle until a resume message or the IsDragStopped setter clears this.
        myIsDragStopped = true;
    }

    public bool IsDragStopped
    {
        get { return myIsDragStopped; }
        set { myIsDragStopped = value; }
    }

    // - PlayDragAudio ------------------------
    void PlayDragAudio(int aCount)
    {
        // Builds an AudioType member name from the link count, capped at 10: the 3rd link plays
        // AT_DRAG_TO_SHAPE_3 and the 12th plays AT_DRAG_TO_SHAPE_10. Enum.Parse throws if the name
        // is not a member.
        string audioType = "AT_DRAG_TO_SHAPE_";
        int count = aCount;
        if (count > 0)
        {
            if (count > 10)
                count = 10;

            audioType += count.ToString();
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, System.Enum.Parse(typeof(AudioType), audioType));
        }
    }

    /// <summary>
    /// Returns ST_NR_TYPES while no chain is active.
    /// </summary>
    public GameShape.SHAPE_TYPE CurrentShapeType
    {
        get { return myCurrentType; }
    }

    public int CurrentChainCount()
    {
        return myCurrentChain.Count;
    }
}
