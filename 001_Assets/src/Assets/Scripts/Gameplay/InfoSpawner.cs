/*
 * Runs a scripted tutorial in which the player drags a chain of spheres and then a chain of cubes.
 * Update is a state machine on myTutorialState. Once the delay has passed, states 0, 4, 5 and 7
 * show a tutorial object and move on. States 3 and 6 read the mouse, build the chain, draw it as a
 * spline and check for completion. State 8 hands control to the real game and destroys the
 * tutorial root. TutorialTimer is never reset, so the delay applies only once; after it, a state
 * is handled on the frame after it is set. The fade sprite follows myAlpha, which Go tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoSpawner : MonoBehaviour 
{
    private float maxDelay = 1.5f;

    public GameObject myRoot;
    public GameObject myTutorial2;
    public GameObject myTutorial3;
    public GameObject myTutorial4;
    public GameObject myTutorial5;
    public GameObject mySecondWave;
    public Camera myCamera;
    public GameObject myLineRenderer;
    public Rigidbody[] mySetToNotStatic;
    public UISprite myFade;
    public List<Transform> myFirstActvate;
    public List<Transform> mySecondActivate;

    private GameShape.SHAPE_TYPE myCurrentDragType;
    private GameShape.SHAPE_TYPE myCurrentType;
    private SplineInterpolator mySpline;
    private List<GameObject> myCurrentChain;
    private float elapsed;
    private float TutorialTimer = 0.0f;
    private int myTutorialState = 0;

    /// <summary>
    /// floatProp refers to this property by the name "myAlpha", so renaming it breaks both fade
    /// tweens.
    /// </summary>
    public float myAlpha
    {
        get;
        set;
    }

    void Awake()
    {
        myAlpha = 0.0f;
        myFade.alpha = myAlpha;
        mySpline = new SplineInterpolator();
        // The prefab reference is replaced by a fresh instance parented beside this object, so
        // every later LineRenderer lookup reaches the instance.
        myLineRenderer = GameObject.Instantiate(myLineRenderer) as GameObject;
        myLineRenderer.transform.parent = transform.parent;
        myCurrentChain = new List<GameObject>(6);
    }

    void Update()
    {
        TutorialTimer += Time.deltaTime;

        if (TutorialTimer > maxDelay)
        {
            if (myTutorialState == 0)
            {
                myCurrentDragType = GameShape.SHAPE_TYPE.ST_SPHERE;
                // Moves each listed transform along its local z by the same fixed amount that
                // state 5 applies to mySecondActivate.
                for (int i = 0; i < myFirstActvate.Count; ++i)
                {
                    myFirstActvate[i].Translate(0, 0, -0.096214289963245f);
                }

                // Fades the overlay up to 0.47 over 0.3 s.
                Go.to(this, 0.3f, new TweenConfig().floatProp("myAlpha", 0.47f, false).setIterations(1, LoopType.None).setUpdateType(UpdateType.LateUpdate));

                MainSingleton.GetInstance().myCurrentWincondition = WIN_CONDITION_MODE.WC_DYNAMIC;
                myTutorial2.SetActiveRecursively(true);
                // State 3 waits for a chain of exactly three spheres; CheckIfInChainComplete moves
                // it on to 4.
                myTutorialState = 3;
            }
            else if (myTutorialState == 4)
            {
                myTutorial3.SetActiveRecursively(true);
                // -1 matches no branch, so the script stays idle until SetTutorialState gives it
                // the next state.
                myTutorialState = -1;
            }
            else if (myTutorialState == 5)
            {
                myCurrentDragType = GameShape.SHAPE_TYPE.ST_CUBE;
                for (int i = 0; i < mySecondActivate.Count; ++i)
                {
                    mySecondActivate[i].Translate(0, 0, -0.096214289963245f);
                }
                myTutorial4.SetActiveRecursively(true);
                myTutorialState = 6;
            }
            else if (myTutorialState == 7)
            {
                myTutorial5.SetActiveRecursively(true);
                myTutorialState = -1;
            }
            else if (myTutorialState == 8)
            {
                // Hands over to the real game. The pause-button message is sent only when
                // Show_Intro is 0, which is also what GetInt returns for a missing key.
                MainSingleton.GetInstance().ShapeContainer.IntroDonePlayName();
                MainSingleton.GetInstance().WinCondition.StartGameFromIntro();
                MainSingleton.GetInstance().ChainManager.enabled = true;
                MainSingleton.GetInstance().ChainManager.myIsDragStopped = false;
                MainSingleton.GetInstance().FeverBar.myIsTutorial = false;
                if (PlayerPrefs.GetInt("Show_Intro") == 0)
                {
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_PAUSE_BUTTON);
                }

                Go.to(this, 0.3f, new TweenConfig().floatProp("myAlpha", 0.0f, false).setIterations(1, LoopType.None).setUpdateType(UpdateType.LateUpdate));
                // The root is destroyed 0.4 s later, after the 0.3 s fade-out has finished.
                Invoke("OnRemove", 0.4f);
                myTutorialState = -1;
            }
        }

        if (myTutorialState == 3 || myTutorialState == 6)
        {
            CheckForNewShapes();
            CheckIfInChainComplete();
            RenderLines();
        }

        myFade.alpha = myAlpha;
    }

    private void OnRemove()
    {
        Destroy(myRoot);
    }
    
    public void RenderLines()
    {
        // The spline is rebuilt from the chain every frame. Keys sit at times 0.1*i, and the drawn
        // length 0.1*elapsed grows at 12 per second until elapsed reaches Count-1. With three
        // shapes, the keys are 0, 0.1 and 0.2, and the line reaches the last shape after about 1/6
        // s.
        mySpline.Reset();

        if (myCurrentChain.Count > 1)
        {
            for (int i = 0; i < myCurrentChain.Count; i++)
            {
                mySpline.AddPoint(myCurrentChain[i].transform.position, Quaternion.identity, 0.1f * i, Vector2.zero);
            }

            mySpline.SetAddMode();

            // Vertex 0 is the first shape itself; vertices 1 to 100 are spline samples forced to z
            // = -0.5.
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(100 + 1);

            float totalDistance = 0.1f * elapsed;

            myLineRenderer.GetComponent<LineRenderer>().SetPosition(0, myCurrentChain[0].transform.position);
            for (int i = 1; i <= 100; i++)
            {
                float distance = (i * totalDistance) / 100f;

                Vector3 pos = mySpline.GetHermiteAtTime(distance);
                pos.z = -0.5f;
                myLineRenderer.GetComponent<LineRenderer>().SetPosition(i, pos);
            }

            if (elapsed < myCurrentChain.Count - 1)
                elapsed += Time.deltaTime * 12f;
        }
        else
        {
            // With fewer than two shapes, the growth starts again from zero and the line is
            // hidden.
            elapsed = 0;
            myLineRenderer.GetComponent<LineRenderer>().SetVertexCount(0);
        }
    }

    /// <summary>
    /// Nothing in this class sets states 5 or 8, so they are entered only through this method. A
    /// value with no branch leaves the script idle.
    /// </summary>
    public void SetTutorialState(int aState)
    {
        myTutorialState = aState;
    }

    /// <summary>
    /// While the button is held, the shape under the cursor is added if it is not already chained
    /// and matches the drag type. Any shape touched while the chain is empty records myCurrentType,
    /// even a non-matching one. Later shapes must be in sight of the previous one, and each
    /// addition plays a sound numbered by the new chain length.
    /// </summary>
    private void CheckForNewShapes()
    {
        if (Input.GetMouseButton(0))
        {
            GameShape shape = GetShapeFromRay();

            if (shape != null && !shape.IsInChain())
            {

                if (myCurrentChain.Count == 0)
                {
                    myCurrentType = shape.myShapeType;
                }

                if (shape.myShapeType == myCurrentDragType)
                {
                    if (myCurrentChain.Count > 0)
                    {
                        if (IsInSight(myCurrentChain[myCurrentChain.Count - 1], shape.gameObject))
                        {
                            shape.SetInChain(true);
                            myCurrentChain.Add(shape.gameObject);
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

    /// <summary>
    /// Casts from the previous shape to the candidate and sorts the hits with RaycastComparer. One
    /// hit at the candidate's position passes. With two hits, it passes only when the first is a
    /// BoxCollider hit at least 0.32 from that collider's centre and the second hit is the
    /// candidate. Anything else fails.
    /// </summary>
    private bool IsInSight(GameObject aFrom, GameObject aTo)
    {
        Vector3 origin = aFrom.transform.position;
        Vector3 dest = aTo.transform.position;
        Vector3 direction = dest - origin;

        RaycastHit[] raycastHit = Physics.RaycastAll(origin, 
                        direction, direction.magnitude);

        ///////////////////// LET UNITY COMPARE THAT LIST
        ArrayList newList = new ArrayList(raycastHit.Length);
        // Copies the hits into an ArrayList so they can be sorted with the non-generic IComparer.
        for(int i = 0; i < raycastHit.Length; ++i)
        {
            newList.Add(raycastHit[i]);
        }
        RaycastComparer comp = new RaycastComparer();
        newList.Sort(comp);

        for (int i = 0; i < newList.Count; ++i)
        {
            RaycastHit hit = (RaycastHit)newList[0];

            if (hit.transform.position == dest && newList.Count == 1)
                return true;


            else if (newList.Count == 2
                 && hit.collider.GetType() == typeof(BoxCollider))
            {

                // get distance between hit point and center of block
                Vector3 hitPnt = hit.point;
                Vector3 blkCentre = hit.collider.transform.position;
                if ((blkCentre - hitPnt).magnitude >= 0.32f)
                {
                    // if it's greater than boundary
                    if (((RaycastHit)newList[1]).transform.position == dest)
                    {
                        return true;
                    }
                }

            }
            return false;
        }
        return false;
    }

    private GameShape GetShapeFromRay()
    {
        // Casts up to 100 units from the cursor. It returns null on a miss or when the hit object
        // has no GameShape.
        Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        bool isColliding = Physics.Raycast(ray, out hit, 100.0f);

        Debug.DrawRay(ray.origin, hit.point);

        if (isColliding)
        {
            return hit.collider.gameObject.GetComponent<GameShape>();
        }

        return null;
    }


    private void CheckIfInChainComplete()
    {
        // On release, a chain of at least three of the drag type finishes a step only when its
        // length fits the state: three in state 3, four in state 6. Those shapes become
        // non-kinematic and leave their queue. Any other qualifying chain, and every short or
        // wrong-type chain, is simply unchained, and the wrong-type path skips entries destroyed
        // meanwhile. In every case the line is cleared.
        if (Input.GetMouseButtonUp(0))
        {

            if (myCurrentChain.Count >= 3
                && myCurrentType == myCurrentDragType)
            {
                for (int i = 0; i < myCurrentChain.Count; i++)
                {
                    if ((myCurrentChain.Count == 4 && myTutorialState == 6)
                          || (myCurrentChain.Count == 3 && myTutorialState == 3))
                    {
                        myCurrentChain[i].GetComponent<Rigidbody>().isKinematic = false;
                        myCurrentChain[i].GetComponent<GameShape>().RemoveFromQueue();
                    }
                    else
                    {
                        myCurrentChain[i].GetComponent<GameShape>().SetInChain(false);
                    }
                }

                if (myTutorialState == 3 && myCurrentChain.Count == 3)
                {
                    GoalMessage msg;
                    msg.myBarPercentage = 0.05f;
                    msg.myLevelGoalCurrentScore = 300;
                    msg.myIsEnd = 0;

                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, msg);



                    myTutorialState = 4;
                    myTutorial2.animation.Play("Tutorial_End");
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
                }
                else if (myTutorialState == 6 && myCurrentChain.Count == 4)
                {
                    GoalMessage msg2;
                    msg2.myBarPercentage = 0.11666667f;
                    msg2.myLevelGoalCurrentScore = 700;
                    msg2.myIsEnd = 0;

                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, msg2);
                    myTutorialState = 7;
                    // Finishing the second step also frees the bodies in mySetToNotStatic and
                    // wakes them so they simulate at once.
                    for (int i = 0; i < mySetToNotStatic.Length; ++i)
                    {
                        mySetToNotStatic[i].isKinematic = false;
                        mySetToNotStatic[i].WakeUp();
                    }
                    myTutorial4.animation.Play("Tutorial_End");
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SHAPE_DESTROYED);
                }

                myCurrentType = GameShape.SHAPE_TYPE.ST_NR_TYPES;
                myCurrentChain.Clear();
            }
            else
            {
                for (int i = myCurrentChain.Count - 1; i >= 0; i--)
                {
                    if (myCurrentChain[i] == null)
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
    /// Maps chain length to AT_DRAG_TO_SHAPE_1..10, capping at 10, so 12 gives AT_DRAG_TO_SHAPE_10.
    /// Zero or a negative value plays nothing. Enum.Parse throws if the name is absent from
    /// AudioType.
    /// </summary>
    private void PlayDragAudio(int aCount)
    {
        string address = "AT_DRAG_TO_SHAPE_";
        int index = aCount;
        if (index > 0)
        {
            if (index > 10)
            {
                index = 10;
            }
            address += index.ToString();

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, System.Enum.Parse(typeof(AudioType), address));

        }
    }
}
