/*
 * Tracks the fever pot and the fever duration. ChainExploded adds points for chains of three or
 * more and sends a particle burst (ID 0) for the fever bar to absorb. Once the pot reaches 30,
 * Update sends an ID 1 fever message; this class receives that message itself to switch fever on
 * and announce it. While fever is on, the timer runs up to myMaxFeverTime and then ends it, and
 * stage transitions pause the timer until 0.6 seconds after they finish. Outside the tutorial, the
 * component disables itself until the player's progress passes the bomb unlock level.
 */
using UnityEngine;


public class FeverController : MonoBehaviour 
{
    public bool myIsTutorial = false;
    public bool myFeverOn{ get; set; }
    public float myMaxFeverTime = 10f;

    private int myLastIndex = -1;
    private int myPreviousCount = 0;

    private float myMaxFeverChance = 2.5f;
    private float myStartFeverTimer = 0;
    private float myFeverTimer = 0;

    private int myPot = 0;
    private int myMaxPot = 30;

    private int myFeverSteps = 0;
    private float myPitchStep = 0f;

    private bool myFeverPause = false;

    void Awake()
    {
        // 30 / 6 gives 5 steps, so the pitch step is 0.7 / 5 = 0.14.
        myFeverSteps = myMaxPot / 6;
        myPitchStep = 0.7f / myFeverSteps;

        myFeverOn = false;

        // Returning here also skips the subscriptions, which is why OnDestroy checks enabled
        // before unsubscribing. The check blocks any progress at or below the unlock level.
        if( !myIsTutorial && PlayerPrefs.GetInt( "Player_Progress" ) < PlayerPrefs.GetInt( "EPU_BOMB_UnlockLevel" ) + 1 )
        {
            enabled = false;
            return;
        }

        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_UPDATE_FEVER );
    }

    void OnDestroy()
    {
        if( !enabled )
            return;

        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_UPDATE_FEVER );
    }

    void Update()
    {
        if( myFeverPause )
            return;

        if( !myFeverOn )
        {
            FeverPotUpdate();
        }
        else
        {
            FeverUpdate();
        }
    }

    void FeverUpdate()
    {
        // In the tutorial, fever never times out.
        if( myIsTutorial )
            return;

        myFeverTimer += Time.deltaTime;
        if( myFeverTimer >= myMaxFeverTime  )
        {
            myFeverTimer = 0f;
            DisableFever();
        }
    }

    void FeverPotUpdate()
    {
        // Checked every frame while fever is off. The pot empties, and fever is requested through
        // a message rather than set directly.
        if( myPot >= myMaxPot )
        {
            myPot = 0;
            FeverData data = new FeverData();
            data.myID = 1;
            Postmaster.GetInstance().SendMessage( PMMessageType.PM_UPDATE_FEVER, data );
        }
    }

    private int tutorialExplodeCount;

    public void ChainExploded( Vector3 aPosition )
    {
        // Chains during fever add nothing to the pot.
        if( myFeverOn )
        {
            if( myIsTutorial )
            {
                if( MainSingleton.GetInstance().ChainManager.CurrentChainCount() >= 3 )
                    tutorialExplodeCount++;
            }

            return;
        }

        int lPointsToAdd = MainSingleton.GetInstance().ChainManager.CurrentChainCount();

        if( lPointsToAdd >= 3 )
        {
            // Long chains earn a bonus: 3 links give 3, 5 give 5 + 3 = 8, and 7 give 7 + 6 = 13.
            lPointsToAdd += (int)( ( lPointsToAdd - 3 ) * 1.5f );
        }
        else
        {
            return;
        }
        
        myPot += lPointsToAdd;
        FeverData data = new FeverData();
        data.myID = 0;
        // Spawns the burst without playing it and emits one particle per point, so the number of
        // particles flying to the bar equals the points added.
        data.mySystem = RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAtNoPlay( aPosition, Quaternion.identity, 29 );
        data.mySystem.Clear();
        data.mySystem.Emit( lPointsToAdd );

        Postmaster.GetInstance().SendMessage( PMMessageType.PM_UPDATE_FEVER, data );
    }

    public void ChainFailed()
    {
    }

    void DisableFever()
    {
        myFeverOn = false;

        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_FEVER_EFFECT_DONE );
    }

    private void RecieveMessage( EventMessage aMessage )
    {
        switch( aMessage.PMMessageType ) 
        {
            case PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED:
                {
                    if( myFeverOn )
                    {
                        myFeverPause = true;
                    }
                }
                break;
            case PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE:
                {
                    if( myFeverOn )
                    {
                        Invoke( "ResumeFever", .6f );
                    }
                }
                break;
            case PMMessageType.PM_UPDATE_FEVER:
                {
                    FeverData data = (FeverData)aMessage.UserData;

                    // Only ID 1 is handled here; FeverBar handles IDs 0 and 2.
                    if( data.myID == 1 )
                    {
                        myFeverOn = true;

                        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_SLOWMO_DEACTIVATED );

                        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_FEVER_EFFECT_ACTIVATED );

                        Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_X_RAY);
                    }
                }
                break;
        }
    }

    void ResumeFever()
    {
        myFeverPause = false;
    }
}
