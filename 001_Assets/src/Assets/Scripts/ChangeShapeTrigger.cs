/*
 * A trigger area that turns shapes entering it into a shape of another type, chosen at random. It
 * also plays a laser sound and two particle systems when its collider becomes enabled. Shapes
 * created this way are flagged ScaledFromShapeChanger until they leave the trigger, which keeps
 * them from being changed again mid-pass. Game messages destroy the trigger on a win, a failure or
 * an A-bomb activation, and play its scale-down animation when a stage transition starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeShapeTrigger : MonoBehaviour 
{
    public ParticleSystem myRightParticleSystem;
    public ParticleSystem myLeftParticleSystem;
    bool myPlayParticleSystems;
    List<int> myTypes;

    void Awake()
    {
        myTypes = new List<int>(4);
        for (int i = 0; i < 4; i++)
        {
            myTypes.Add(i);
        }
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
    }

    // Update is called once per frame
    void Update()
    {
        // Watches collider.enabled for changes. The effects start once each time the collider
        // switches from disabled to enabled, and the flag is cleared while it is disabled, so the
        // next enable plays them again.
        if (!myPlayParticleSystems && collider.enabled)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_ANIM_EVENT_LASER);
            myPlayParticleSystems = true;
            myLeftParticleSystem.Play();
            myRightParticleSystem.Play();
        }
        if (!collider.enabled)
        {
            myPlayParticleSystems = false;
        }
    }

    void ReInitTypes()
    {
        // Refilled before each use because OnTriggerEnter removes a type from the list.
        myTypes.Clear();
        for (int i = 0; i < 4; i++)
        {
            myTypes.Add(i);
        }
    }

    void OnTriggerEnter(Collider aCollider)
    {
        GameShape shape = aCollider.GetComponent<GameShape>();
        // Power-ups, packages, keys, static shapes, chained or scaling shapes, and shapes just
        // produced by a changer are left alone.
        if (shape != null
            && !shape.IsPowerUp
            && !shape.IsPackage
            && !shape.myIsKey
            && !shape.myIsStatic
            && !shape.IsInChain()
            && !shape.ScaledFromShapeChanger
            && !shape.IsScaling)
        {
            ReInitTypes();
            int type = (int)aCollider.gameObject.GetComponent<GameShape>().myShapeType;
            myTypes.Remove(type);

            // For example, a shape of type 2 leaves {0, 1, 3}, and Random.Range over the count of
            // 3 picks one of them.
            GameObject newShape = MainSingleton.GetInstance().ShapeManager.GetShape(myTypes[Random.Range(0, myTypes.Count)]);
            // Marks the replacement so it is not changed again while it still overlaps the
            // trigger; OnTriggerExit clears the mark.
            newShape.GetComponent<GameShape>().ScaledFromShapeChanger = true;
            MainSingleton.GetInstance().ShapeTransitionManager.AddScaleTransition(aCollider.gameObject, newShape, 25);
        }
    }

    void OnTriggerExit(Collider aCollider)
    {
        GameShape shape = aCollider.GetComponent<GameShape>();
        if(shape !=null)
        {
            shape.ScaledFromShapeChanger = false;
        }

    }

    // -- RecieveMessage -----------------------------
    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            Destroy(gameObject);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            Destroy(gameObject);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
        {
            Destroy(gameObject);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            gameObject.animation.Play("Anim_Switcher_ScaleDown");
        }

    }
}
