/*
 * Animates shape swaps: a source shape shrinks to nothing and is removed from the shape container.
 * An optional replacement, placed at the same spot and kept inactive until then, then grows to
 * full size. AddScaleTransition queues one such swap, and Update advances every queued swap each
 * frame. Both phases mark the shape being scaled as IsScaling while they run. Power-bomb, win and
 * failure messages drop all pending swaps.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one swap: the shrinking shape, its optional replacement, the scale change per second, and
/// myScaleUp to tell which phase is running. If myAbortScaleUp is set from outside before the
/// shrink ends, the replacement is removed instead of shown.
/// </summary>
public class ShapeTransitionScale
{
    public GameObject myShapeFrom;
    public GameObject myShapeTo;
    public float myScaleSpeed;
    public bool myScaleUp;
    public bool myAbortScaleUp;

    ~ShapeTransitionScale()
    {
    }
}

public class ShapeTransitionManager : MonoBehaviour
{
    private List<ShapeTransitionScale> myScaleTransitions;

    private bool myTransitionStarted;

    void Awake()
    {
        myScaleTransitions = new List<ShapeTransitionScale>(20);

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);

    }

    void Update()
    {
        UpdateScaleTransitions();
    }

    private void UpdateScaleTransitions()
    {
        // Walks backward so that RemoveAt does not shift entries still to be visited.
        for (int i = myScaleTransitions.Count - 1; i >= 0; i--)
        {
            ShapeTransitionScale RTransition = myScaleTransitions[i];

            if (RTransition.myScaleUp == false)
            {
                // A destroyed source compares equal to null through Unity's overloaded operator,
                // so its entry is dropped.
                if (RTransition.myShapeFrom == null)
                {
                    myScaleTransitions.RemoveAt(i);
                    continue;
                }

                GameShape RShapeFrom = RTransition.myShapeFrom.GetComponent<GameShape>();

                // A source taken by a power-up during its shrink also discards its replacement.
                if (RShapeFrom.RemovedByPowerUp && RTransition.myShapeTo != null)
                {
                    MainSingleton.GetInstance().ShapeContainer.RemoveGameShape(RTransition.myShapeTo);
                    myScaleTransitions.RemoveAt(i);
                    continue;
                }

                if (ScaleDown(RTransition.myShapeFrom, RTransition.myScaleSpeed))
                {
                    RTransition.myShapeFrom.GetComponent<GameShape>().IsScaling = false;
                    MainSingleton.GetInstance().ShapeContainer.RemoveGameShape(RTransition.myShapeFrom);

                    if (RTransition.myShapeTo == null)
                    {
                        myScaleTransitions.RemoveAt(i);
                        continue;
                    }

                    if (RTransition.myAbortScaleUp == false)
                    {
                        // Switching phase here lets the scale-up block below take its first step
                        // in this same frame.
                        RTransition.myScaleUp = true;
                        RTransition.myShapeTo.SetActiveRecursively(true);
                        RTransition.myShapeTo.GetComponent<GameShape>().IsScaling = true;
                    }
                    else
                    {
                        MainSingleton.GetInstance().ShapeContainer.RemoveGameShape(RTransition.myShapeTo);
                        myScaleTransitions.RemoveAt(i);
                    }
                }
            }
            if (RTransition.myScaleUp == true)
            {
                if (ScaleUp(RTransition.myShapeTo, RTransition.myScaleSpeed))
                {
                    RTransition.myShapeTo.GetComponent<GameShape>().IsScaling = false;
                    myScaleTransitions.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Shrinks all axes by the same amount but checks only x, so it expects uniform scale. Example:
    /// scale 1, speed 2 and about 60 frames per second give roughly 0.033 per frame, so the shrink
    /// takes about half a second. The final scale is pinned at 0.001 rather than at zero or a
    /// negative value.
    /// </summary>
    private bool ScaleDown(GameObject aGameShape, float aScaleSpeed)
    {
        Vector3 RScale = aGameShape.transform.localScale;

        RScale.x -= aScaleSpeed * Time.deltaTime;
        RScale.y -= aScaleSpeed * Time.deltaTime;
        RScale.z -= aScaleSpeed * Time.deltaTime;

        if (RScale.x <= 0)
        {
            aGameShape.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            return true;
        }
        else
        {
            aGameShape.transform.localScale = RScale;
            return false;
        }
    }

    /// <summary>
    /// Grows until x reaches 1 and then pins the scale at exactly 1. A replacement that already
    /// starts at scale 1, as a shield does, finishes on its first step.
    /// </summary>
    private bool ScaleUp(GameObject aGameShape, float aScaleSpeed)
    {
        Vector3 RScale = aGameShape.transform.localScale;

        RScale.x += aScaleSpeed * Time.deltaTime;
        RScale.y += aScaleSpeed * Time.deltaTime;
        RScale.z += aScaleSpeed * Time.deltaTime;

        if (RScale.x >= 1)
        {
            aGameShape.transform.localScale = new Vector3(1f, 1f, 1f);
            return true;
        }
        else
        {
            aGameShape.transform.localScale = RScale;
            return false;
        }
    }

    public void AddScaleTransition(GameObject aGameShapeFrom, GameObject aGameShapeTo, float aScaleSpeed)
    {
        GameShape RGameShapeFrom = aGameShapeFrom.GetComponent<GameShape>();

        // A source already in a chain or taken by a power-up gets no swap: its replacement is
        // removed at once. A source without a replacement still falls through and is queued to
        // shrink.
        if (RGameShapeFrom.IsInChain() || RGameShapeFrom.RemovedByPowerUp)
        {
            if (aGameShapeTo != null)
            {
                MainSingleton.GetInstance().ShapeContainer.RemoveGameShape(aGameShapeTo);
                return;
            }
        }

        ShapeTransitionScale RTransition = new ShapeTransitionScale();
        RTransition.myShapeFrom = aGameShapeFrom;
        RTransition.myShapeTo = null;
        RTransition.myScaleSpeed = aScaleSpeed;

        RTransition.myShapeFrom.GetComponent<GameShape>().IsScaling = true;

        if (aGameShapeTo != null)
        {
            RTransition.myShapeTo = aGameShapeTo;
            RTransition.myShapeTo.transform.position = RTransition.myShapeFrom.transform.position;
            RTransition.myShapeTo.transform.rotation = RTransition.myShapeFrom.transform.rotation;

            // Shields start at full size. Other replacements start nearly invisible, so the
            // scale-up phase grows them from 0.001.
            if (aGameShapeTo.GetComponent<GameShape>().myShapeType == GameShape.SHAPE_TYPE.SHIELD)
            {
                RTransition.myShapeTo.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                RTransition.myShapeTo.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            }

            if (!RGameShapeFrom.RemovedByPowerUp)
            {
                // The replacement stays inactive until the source has finished shrinking.
                RTransition.myShapeTo.SetActiveRecursively(false);
            }
            else
            {
                MainSingleton.GetInstance().ShapeContainer.RemoveGameShape(aGameShapeTo);
                return;
            }
        }

        myScaleTransitions.Add(RTransition);
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        // The power-bomb message clears through its own if, separate from the else-if chain below.
        if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
        {
            ClearTransitions();
        }

        if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            ClearTransitions();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            ClearTransitions();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            myTransitionStarted = true;
        }
    }

    /// <summary>
    /// Only replacements are queued for removal through the container; source shapes are left
    /// untouched, and entries are dropped from the end backward.
    /// </summary>
    private void ClearTransitions()
    {
        for (int i = myScaleTransitions.Count - 1; i >= 0; i--)
        {
            if (myScaleTransitions[i].myShapeTo != null)
            {
                MainSingleton.GetInstance().ShapeContainer.AddToRemoveQueue(myScaleTransitions[i].myShapeTo);
            }
            myScaleTransitions.RemoveAt(i);
        }
    }
}
