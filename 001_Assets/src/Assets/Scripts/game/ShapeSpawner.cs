/*
 * Spawns shapes on a timer or in response to chain reports, placing them where the shape manager
 * says and sometimes placing a package instead. In Update, a timed loop spawns at an interval that
 * moves linearly from the start value to the end value. The start delay, the shape-count limits
 * and a stop flag gate that loop. RecieveMessage gets its messages through the Postmaster
 * subscriptions made in Start. It toggles the stop flag, tracks whether a package exists and, in
 * chain mode, spawns a batch sized from the reported chain. Win or failure messages destroy the
 * spawner's object.
 */
using UnityEngine;

public class ShapeSpawner : MonoBehaviour
{
    public float myStartTime;
    /// <summary>
    /// Seconds between spawns at the start; myCurrentRate is compared against elapsed time, so
    /// smaller values mean faster spawning.
    /// </summary>
    public float myStartRate;
    public float myEndRate;
    public float myTimeToEndRate;

    public float myLeftBoundrie;
    public float myRightBoundrie;

    /// <summary>
    /// Switches the spawner from timed spawning to spawning only on chain reports. OnDestroy reads
    /// this flag again, so it must keep its Start value for the unsubscription to match.
    /// </summary>
    public bool mySpawnOnChainExplode;
    public float mySpawnOnChainExplodePercentage = 100f;

    public bool myEndOnHighCount;
    public int myHighCount;

    public bool myStartOnLowCount;
    public int myLowCount = 10;
    public bool myAddUntilLowCount;

    private float myIntervalDeltaSpeed;
    private float myCurrentRate = 1f;

    private float myElapsedTimeToStart;
    private float myElapsedTimeToSpawnShape;
    private float myElapsedTimeToEndRate;
    private float myElapsedTimeXrayActive;

    private float myTartgetEndRate;

    private bool myStopSpawning;
    private bool myHasPackageOnLevel = false;

    void Start()
    {
        // Per-second change of the spawn interval. Example: start 2, end 0.5 and time 30 give
        // -0.05, so the interval is 0.5 after 30 seconds.
        myIntervalDeltaSpeed = ((myEndRate - myStartRate) / myTimeToEndRate);

        myTartgetEndRate = myEndRate;

        myCurrentRate = myStartRate;

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);

        if (mySpawnOnChainExplode)
        {
            Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_CHAIN_REPORTED);
        }
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);

        if (mySpawnOnChainExplode)
        {
            Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_CHAIN_REPORTED);
        }
    }

    void Update()
    {
        if (myStopSpawning == true)
        {
            return;
        }

        // Once the active shape count drops below myLowCount, the start delay is zeroed for good,
        // because the public field itself is overwritten.
        if (myStartOnLowCount == true && MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count < myLowCount)
        {
            myStartTime = 0f;
        }

        // Counted even in chain mode, since chain spawns in RecieveMessage also wait for this
        // delay.
        myElapsedTimeToStart += Time.deltaTime;

        if (mySpawnOnChainExplode == true)
        {
            return;
        }

        if (myEndOnHighCount == true && MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count >= myHighCount)
        {
            return;
        }

        if (myElapsedTimeToStart >= myStartTime)
        {
            // Returning here also freezes the ramp timers, so the interval does not advance while
            // the count is at or above myLowCount.
            if (myAddUntilLowCount == true && MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count >= myLowCount)
            {
                return;
            }

            myElapsedTimeToEndRate += Time.deltaTime;
            myElapsedTimeToSpawnShape += Time.deltaTime;

            myCurrentRate += myIntervalDeltaSpeed * Time.deltaTime;

            if (myElapsedTimeToEndRate >= myTimeToEndRate)
            {
                myCurrentRate = myTartgetEndRate;
            }

            // The timer is reset before the overlap check, so a blocked spawn waits a whole
            // interval before the next try.
            if (myElapsedTimeToSpawnShape >= myCurrentRate)
            {
                myElapsedTimeToSpawnShape = 0;

                Vector3 RNewPos = MainSingleton.GetInstance().ShapeManager.GetSpawnPosition(transform.position, false);

                if (CheckOverlap(RNewPos))
                {
                    return;
                }

                if (!CheckIfToSpawnPackage(RNewPos))
                {
                    // Random.Range with int bounds excludes the upper bound, so shape indices 0 to
                    // 3 are requested.
                    GameObject RObj = MainSingleton.GetInstance().ShapeManager.GetShape(Random.Range(0, 4));
                    RObj.transform.position = RNewPos;
                    RObj.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                }
            }
        }
    }

    /// <summary>
    /// While no package is known to be on the level, each spawn draws from the win condition's
    /// shuffle bag. A draw of 1 places a package instead of the shape and returns true. Only a
    /// PM_GAME_PACKAGE_NOT_ON_LEVEL message clears the flag again.
    /// </summary>
    private bool CheckIfToSpawnPackage(Vector3 aPosition)
    {
        if (myHasPackageOnLevel == false)
        {
            if (MainSingleton.GetInstance().WinCondition.ShuffleBag.Next() == 1)
            {
                myHasPackageOnLevel = true;

                Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_PACKAGE_ON_LEVEL);

                MainSingleton.GetInstance().PowerUpManager.SpawnPackageAt(aPosition);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Any collider within 0.05 units of the point counts as occupied.
    /// </summary>
    private bool CheckOverlap(Vector3 aPosition)
    {
        Collider[] RColliders = Physics.OverlapSphere(aPosition, 0.05f);

        if (RColliders.Length > 0)
        {
            return true;
        }
        return false;
    }

    public void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            // Destroying the object triggers OnDestroy, which drops the Postmaster subscriptions.
            Destroy(this.gameObject);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            Destroy(this.gameObject);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_CHAIN_REPORTED)
        {
            if (myStopSpawning == true)
            {
                return;
            }

            if (myEndOnHighCount == true && MainSingleton.GetInstance().ShapeContainer.GetActiveShapes.Count >= myHighCount)
            {
                return;
            }

            if (myElapsedTimeToStart >= myStartTime && !MainSingleton.GetInstance().WinCondition.WinConditionComplete)
            {
                // UserData is unboxed as an int, so it must hold a boxed int. The scaled count is
                // truncated: a chain of 7 at 50 percent gives 3.5 and spawns 3.
                float RNrOfShapes = (int)aMessage.UserData;
                RNrOfShapes *= mySpawnOnChainExplodePercentage / 100;
                SpawnShapesOnChainExplode((int)RNrOfShapes);
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            myStopSpawning = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
        {
            myStopSpawning = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_PACKAGE_ON_LEVEL)
        {
            myHasPackageOnLevel = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL)
        {
            myHasPackageOnLevel = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
        {
            myStopSpawning = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            myStopSpawning = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
        {
            myStopSpawning = false;
        }
    }

    /// <summary>
    /// Unlike the timed path, an occupied point does not cancel the spawn. The shape is moved up
    /// one unit once, without a second check, and no package is ever placed here.
    /// </summary>
    private void SpawnShapesOnChainExplode(int aNrOfShapes)
    {
        for (int i = 0; i < aNrOfShapes; i++)
        {
            Vector3 RNewPos = MainSingleton.GetInstance().ShapeManager.GetSpawnPosition(transform.position, true);

            if (CheckOverlap(RNewPos))
            {
                RNewPos.y += 1;
            }

            GameObject RObj = MainSingleton.GetInstance().ShapeManager.GetShape(Random.Range(0, 4));
            RObj.transform.position = RNewPos;
            RObj.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        }
    }

    /// <summary>
    /// Shows the left and right boundary offsets as small spheres beside the object; within this
    /// class these fields feed only this gizmo.
    /// </summary>
    void OnDrawGizmos()
    {
        Vector3 line1End = new Vector3(myLeftBoundrie, 0, 0) + transform.position;
        Gizmos.DrawSphere(line1End, 0.1f);

        Vector3 line2End = new Vector3(myRightBoundrie, 0, 0) + transform.position;
        Gizmos.DrawSphere(line2End, 0.1f);
    }
}
