/*
 * Runs an interactive chain tutorial: while the left mouse button is held, shapes under the cursor
 * are linked into a chain of one type, each new link needing a clear line from the previous shape,
 * and a spline line is drawn through them. On release, a hexagon chain that follows myFirstConnect
 * (step 0) or a three-shape chain with a power-up at one end (step 1) is consumed and advances
 * myTutorialState; any other chain is released. After the closing animation, StartLevel unlocks
 * the power-up, records the tutorial as shown and loads the real level. Pause menu messages clear
 * the chain and freeze input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClusterSpawner : MonoBehaviour
{
    /// <summary>
    /// Expected path for the first step; only its interior entries are compared with the drawn
    /// chain, so the two end shapes may differ.
    /// </summary>
    public List<GameObject> myFirstConnect;
    public List<GameObject> mySecondConnect;

    /// <summary>
    /// Starts true in Awake so no input is read until the intro animation ends; also set while the
    /// pause menu is shown.
    /// </summary>
    private bool myIsDragStopped;
    /// <summary>
    /// Seconds between the end of the closing animation and the call to StartLevel.
    /// </summary>
    public float myScaleDelay = 1.2f;
    GameShape.SHAPE_TYPE myCurrentType;

    public Camera myCamera;

    SplineInterpolator mySpline;
    public GameObject myLineRenderer;

    /// <summary>
    /// Shapes in the order they were dragged over; each stays marked with SetInChain(true) until
    /// the chain is consumed or released.
    /// </summary>
    List<GameObject> myCurrentChain;
    /// <summary>
    /// Drawing progress measured in spline knots: grows by 12 per second up to the chain length
    /// minus one and resets to 0 when fewer than two shapes are chained.
    /// </summary>
    float elapsed;
    public GameObject myTutorialScreen;
    public GameObject myStartup;
    /// <summary>
    /// -1 waits for the intro animation, 0 expects the first connection, 1 the power-up chain, 2
    /// waits for the closing animation, 3 waits for StartLevel.
    /// </summary>
    int myTutorialState = -1;

    public E_PowerUps myID;
    public GameObject myDropChain;

    void Awake()
    {
        mySpline = new SplineInterpolator();
        // Replaces the prefab reference with a live copy under this object's parent, so
        // StartLevel's deactivation of the parent also hides the line.
        myLineRenderer = Instantiate(myLineRenderer) as GameObject;
        myLineRenderer.transform.parent = transform.parent;

        myCurrentChain = new List<GameObject>(6);

        myIsDragStopped = true;
    }

    void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
    }

    void Update()
    {
        // Leaving state -1 is checked before the drag-stop test, because input stays stopped until
        // this branch clears it.
        if (myTutorialState == -1 && !myTutorialScreen.animation.isPlaying)
        {
            myIsDragStopped = false;
            myTutorialState = 0;
        }

        if(myIsDragStopped)
            return;

        if (myTutorialState == 2 && !myTutorialScreen.animation.isPlaying)
        {
            myTutorialState = 3;
            // State 3 is set first so the Invoke is scheduled once rather than every frame.
            Invoke("StartLevel", myScaleDelay);
        }

        // Adding shapes runs before the release check, so a shape entered on the release frame
        // still counts toward the finished chain.
        CheckForNewShapes();
        CheckIfInChainComplete();

        RenderLines();
    }

    void StartLevel()
    {
        // Deactivating the parent also deactivates this object, ending Update and dropping the
        // subscriptions through OnDisable.
        transform.parent.gameObject.SetActiveRecursively(false);

        RootSingleton.GetInstance().Player.PowerUps[(int)myID].Locked = false;
        RootSingleton.GetInstance().DontShowInGameGuiStartUp = false;
        PlayerPrefs.SetInt("ChainTutorial_To_Show", -1);
        PlayerPrefs.Save();
        Application.LoadLevelAsync(RootSingleton.GetInstance().CurrentLevelToLoad);
        Application.LoadLevelAdditiveAsync("InGameGui");
    }

    public void RenderLines()
    {
        mySpline.Reset();

        if (myCurrentChain.Count > 1)
        {
            for (int i = 0; i < myCurrentChain.Count; i++)
            {
                // Knots are spaced 0.1 apart in time, so shape i sits at time 0.1*i; with three
                // shapes the knots are at 0, 0.1 and 0.2.
                mySpline.AddPoint(myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero);
            }

            mySpline.SetAddMode();
            
            // One vertex for the first shape plus 100 sampled points.
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(101);

            // Samples span only time 0 to 0.1*elapsed, so the line grows toward the newest shape;
            // with three shapes elapsed reaches 2 after about 0.17 seconds and the samples then
            // cover the whole 0 to 0.2 range.
            float elapsedTime = 0.1f * elapsed;

            myLineRenderer.GetComponent<LineRenderer>().SetPosition(0, myCurrentChain[0].transform.position);
            for (int i = 1; i <= 100; i++)
            {
                float currentTime = (i * elapsedTime) / 100;

                Vector3 position = mySpline.GetHermiteAtTime(currentTime);
                position.z = -0.35f;
                myLineRenderer.GetComponent<LineRenderer>().SetPosition(i, position);
            }

            // The check runs before the increment, so elapsed can end slightly above the chain
            // length minus one.
            if (elapsed < myCurrentChain.Count - 1)
            {
                elapsed += Time.deltaTime * 12.0f;
            }
        }
        else
        {
            elapsed = 0;
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
    }

    void CheckForNewShapes()
    {
        if (Input.GetMouseButton(0))
        {
            GameShape shape = GetShapeFromRay();
            if (shape != null)
            {
                // A shape already in the chain is ignored, which stops the drag from adding it
                // twice.
                if (!shape.IsInChain())
                {
                    // The first shape fixes the chain's type; later shapes of another type are
                    // skipped.
                    if (myCurrentChain.Count == 0)
                    {
                        myCurrentType = shape.myShapeType;
                    }

                    if (shape.myShapeType == myCurrentType)
                    {
                        if (myCurrentChain.Count > 0)
                        {
                            // Only the last chained shape is tested, so every link must be visible
                            // from its predecessor.
                            if (IsInSight(myCurrentChain[myCurrentChain.Count - 1], shape.gameObject))
                            {
                                shape.SetInChain(true);
                                myCurrentChain.Add(shape.gameObject);

                                // The count after adding picks the sound, so the first shape plays
                                // the 1 sound.
                                PlayDragAudio(myCurrentChain.Count);
                            }
                        }
                        else
                        {
                            shape.SetInChain(true);
                            myCurrentChain.Add(shape.gameObject);

                            PlayDragAudio(myCurrentChain.Count);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts from aFrom toward aTo over their distance, orders the hits with RaycastComparer and
    /// looks only at the first of them. Returns true when the single hit is at aTo's position, or
    /// when there are two hits, the first on a BoxCollider whose center lies at least 0.32 from the
    /// hit point and the second at aTo. Any other hit set, including none, gives false.
    /// </summary>
    private bool IsInSight(GameObject aFrom, GameObject aTo)
    {
        Vector3 fromPos = aFrom.transform.position;
        Vector3 toPos = aTo.transform.position;
        Vector3 size = toPos - fromPos;

        RaycastHit[] arr = Physics.RaycastAll(fromPos, size, size.magnitude);
        ArrayList list = new ArrayList(arr.Length);

        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(arr[i]);
        }
        RaycastComparer sorter = new RaycastComparer();
        list.Sort(sorter);
        
        for (int i = 0; i < list.Count; i++)
        {
            RaycastHit hit = (RaycastHit)list[0];
            if (hit.transform.position == toPos && list.Count == 1)
                return true;
            if (list.Count == 2 && hit.collider.GetType() == typeof(BoxCollider))
            {
                //300: size of shape
                //320: distance from one shape to next
                
                Vector3 startOfLastShape = hit.point;
                Vector3 endOfLastShape = hit.collider.transform.position;

                // Only when the ray entered this collider at least 0.32 from its center is the
                // second hit considered.
                if((endOfLastShape - startOfLastShape).magnitude >= 0.3200f)
                {
                    if (((RaycastHit)list[1]).transform.position == toPos)
                        return true;
                }
            }
            return false;
        }
        return false;
    }

    GameShape GetShapeFromRay()
    {
        // Casts from the camera through the cursor, reaching up to 100 units.
        Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        bool didhit = Physics.Raycast(ray, out hit, 100);

        Debug.DrawRay(ray.origin, hit.point);

        if (didhit)
        {
            // Gives null when the hit object has no GameShape, which callers treat as no shape.
            return hit.collider.gameObject.GetComponent<GameShape>();
        }

        return null;
    }

    void CheckIfInChainComplete()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Only hexagon chains of three or more can complete a step; anything else goes to the
            // release branch below.
            if (myCurrentChain.Count >= 3 && myCurrentType == GameShape.SHAPE_TYPE.ST_HEXAGON)
            {
                bool first = false;
                bool second = false;
                // The three-shape power-up test below is reached only when the chain length
                // differs from myFirstConnect's.
                if (myCurrentChain.Count == myFirstConnect.Count)
                {
                    bool match = true;
                    // Indices 1 to Count-2 are compared; with four shapes only entries 1 and 2
                    // must match.
                    for (int i = 1; i < myCurrentChain.Count - 1; i++)
                    {
                        if (myCurrentChain[i] != myFirstConnect[i])
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match)
                    {
                        Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
                        first = true;
                        // The power-up appears at the last shape dragged, with the chain length
                        // passed along.
                        MainSingleton.GetInstance().PowerUpManager.SpawnPowerUpAt(myCurrentChain[myCurrentChain.Count - 1], myCurrentChain.Count);    
                    }
                }
                else if (myCurrentChain.Count == 3)
                {
                    if (myCurrentChain[2].GetComponent<GameShape>().IsPowerUp || myCurrentChain[0].GetComponent<GameShape>().IsPowerUp)
                    {
                        second = true;
                    }                    
                }

                // Shapes are consumed only when the match fits the current step; otherwise they
                // are just released.
                for (int i = 0; i < myCurrentChain.Count; i++)
                {
                    if (myTutorialState == 0 && first)
                    {
                        myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
                    }
                    else if (myTutorialState == 1 && second)
                    {
                        myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
                    }
                    else
                    {
                        myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
                    }
                }

                if (myTutorialState == 0 && first)
                {
                    myTutorialState = 1;
                    myDropChain.SetActiveRecursively(true);
                }
                else if (myTutorialState == 1 && second)
                {
                    myTutorialState = 2;
                    myTutorialScreen.animation.Play("Tutorial_End");
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
                }

                // Resets the type; the next drag sets a real one from its first shape.
                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();   
            }
            else
            {
                // Null entries are skipped so shapes destroyed mid-drag do not stop the rest from
                // being released.
                for (int i = myCurrentChain.Count - 1; i >= 0; i--)
                {
                    if(myCurrentChain[i] == null)
                        continue;

                    myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);                   
                }

                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();
            }

            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
    }

    /// <summary>
    /// Builds an AudioType name from the chain length clamped to 10, so a twelve-shape chain plays
    /// AT_DRAG_TO_SHAPE_10; Enum.Parse throws if the name is missing, so AudioType needs a member
    /// for each count from 1 to 10.
    /// </summary>
    void PlayDragAudio(int aCount)
    {
        string audioStr = "AT_DRAG_TO_SHAPE_";

        int lCount = aCount;
        if (lCount > 0)
        {
            if (lCount > 10)
                lCount = 10;
            audioStr += "" + lCount;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, Enum.Parse(typeof(AudioType), audioStr));
        }
    }

    /// <summary>
    /// Showing the pause menu releases every chained shape and stops input until the menu is
    /// hidden.
    /// </summary>
    void RecieveMessage(global::EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            for (int i = 0; i < myCurrentChain.Count; i++)
            {
                myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
            }
            myCurrentChain.Clear();
            myIsDragStopped = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
        {
            myIsDragStopped = false;
        }
    }
}
