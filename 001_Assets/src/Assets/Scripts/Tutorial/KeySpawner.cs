/*
 * Runs the key tutorial: while the left mouse button is held, shapes under the cursor are chained
 * by type and line of sight, with a spline line drawn through them. Releasing with three or more
 * shapes removes them and plays Tutorial_End; once it finishes, Update hands over to WinCondition
 * and ChainManager, sends PM_CHAIN_TUTORIAL_DONE and stores the Completed_Key_Tutorial pref. When
 * that pref is already 1, Start makes the same handover at once. Pause menu messages clear the
 * chain and freeze input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeySpawner : MonoBehaviour
{
    /// <summary>
    /// Starts false, so input is read from the first frame; set only by pause menu messages.
    /// </summary>
    bool myIsDragStopped;
    GameShape.SHAPE_TYPE myCurrentType;

    public GameObject myLastObj;
    public Camera myCamera;
    SplineInterpolator mySpline;
    public GameObject myLineRenderer;

    /// <summary>
    /// Shapes in drag order, each marked in-chain until consumed or released.
    /// </summary>
    List<GameObject> myCurrentChain;
    /// <summary>
    /// Drawing progress in spline knots, growing 12 per second up to the chain length minus one.
    /// </summary>
    float elapsed;
    float TutorialTimer = 0;

    public GameObject myTutorialScreen;
    public GameObject myStartup;

    /// <summary>
    /// 0 while waiting for a chain, 1 while the closing animation plays.
    /// </summary>
    int myTutorialState = 0;

    void Awake()
    {
        mySpline = new SplineInterpolator();
        // The copy lives under this object's parent, so deactivating the parent also hides it.
        myLineRenderer = Instantiate(myLineRenderer) as GameObject;
        myLineRenderer.transform.parent = transform.parent;
        myCurrentChain = new List<GameObject>(6);
        
        // Hides the in-game startup GUI while the tutorial is incomplete; Update clears the flag
        // again at the end.
        if (PlayerPrefs.GetInt("Completed_Key_Tutorial") == 0)
        {
            RootSingleton.GetInstance().DontShowInGameGuiStartUp = true;
        }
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

    void Start()
    {
        if (PlayerPrefs.GetInt("Completed_Key_Tutorial") == 1)
        {
            // Deactivating the parent also deactivates this object, so the tutorial never takes
            // input.
            transform.parent.gameObject.SetActiveRecursively(false);
            myStartup.GetComponent<WinCondition>().enabled = true;
            myStartup.GetComponent<WinCondition>().StartGameFromTutorial();
            myStartup.GetComponent<ChainManager>().enabled = true;

            Camera.main.fieldOfView = 40;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHAIN_TUTORIAL_DONE);
        }
        else
        {
            // No win condition runs while the tutorial is shown.
            MainSingleton.GetInstance().myCurrentWincondition = WIN_CONDITION_MODE.WC_NONE;
        }
    }


    void Update()
    {
        if (myIsDragStopped)
            return;

        if (myTutorialState == 1 && !myTutorialScreen.animation.isPlaying)
        {
            // The deactivation stops further Update calls, so this handover runs once.
            transform.parent.gameObject.SetActiveRecursively(false);
            myStartup.GetComponent<WinCondition>().enabled = true;
            myStartup.GetComponent<WinCondition>().StartGameFromTutorial();
            myStartup.GetComponent<ChainManager>().enabled = true;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHAIN_TUTORIAL_DONE);
            PlayerPrefs.SetInt("Completed_Key_Tutorial", 1);

            RootSingleton.GetInstance().DontShowInGameGuiStartUp = false;
        }

        CheckForNewShapes();
        CheckIfInChainComplete();

        RenderLines();
    }

    public void RenderLines()
    {
        mySpline.Reset();

        if (myCurrentChain.Count > 1)
        {
            for (int i = 0; i < myCurrentChain.Count; i++)
            {
                // Shape i sits at spline time 0.1*i.
                mySpline.AddPoint(myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero);
            }

            mySpline.SetAddMode();
            
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(101);

            // Samples span time 0 to 0.1*elapsed, so the line grows toward the newest shape; with
            // four shapes elapsed reaches 3 after about 0.25 seconds.
            float elapsedTime = 0.1f * elapsed;

            myLineRenderer.GetComponent<LineRenderer>().SetPosition(0, myCurrentChain[0].transform.position);
            for (int i = 1; i <= 100; i++)
            {
                float currentTime = (i * elapsedTime) / 100;

                Vector3 position = mySpline.GetHermiteAtTime(currentTime);
                position.z = -0.35f;
                myLineRenderer.GetComponent<LineRenderer>().SetPosition(i, position);
            }


            // Checked before incrementing, so elapsed may end slightly above the limit.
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
                // Shapes already chained are skipped, so a shape is never added twice.
                if (!shape.IsInChain())
                {
                    if (myCurrentChain.Count == 0)
                    {
                        myCurrentType = shape.myShapeType;
                    }

                    if (shape.myShapeType == myCurrentType)
                    {
                        if (myCurrentChain.Count > 0)
                        {
                            // Each new shape must be visible from the last chained shape.
                            if (IsInSight(myCurrentChain[myCurrentChain.Count - 1], shape.gameObject))
                            {
                                shape.SetInChain(true);
                                myCurrentChain.Add(shape.gameObject);
                            }
                        }
                        else
                        {
                            shape.SetInChain(true);
                            myCurrentChain.Add(shape.gameObject);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raycasts from aFrom to aTo over their distance, orders hits with RaycastComparer and
    /// inspects only the first. True when the only hit sits at aTo, or when there are two hits, the
    /// first a BoxCollider whose center is at least 0.32 from the hit point and the second at aTo;
    /// no hits gives false.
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
        // Ray through the cursor, limited to 100 units.
        Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        bool didhit = Physics.Raycast(ray, out hit, 100);

        Debug.DrawRay(ray.origin, hit.point);

        if (didhit)
        {
            return hit.collider.gameObject.GetComponent<GameShape>();
        }

        return null;
    }

    void CheckIfInChainComplete()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A chain of any type with three or more shapes finishes the tutorial.
            if (myCurrentChain.Count >= 3)
            {
                for (int i = 0; i < myCurrentChain.Count; i++)
                {
                    myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
                }

                myTutorialState = 1;
                myTutorialScreen.animation.Play("Tutorial_End");
                
                // Resets the type; the next drag sets a real one from its first shape.
                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();
            }
            else
            {
                for (int i = myCurrentChain.Count - 1; i >= 0; i--)
                {
                    // Skips destroyed shapes so the rest are still released.
                    if(myCurrentChain[i] == null)
                        continue;

                    myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);                   
                }

                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();
            }

            // Hides the line immediately on release.
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
    }

    /// <summary>
    /// Showing the pause menu releases all chained shapes and blocks input until the menu is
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
