/*
 * Drives the in-game fever meter and the level score label. It registers itself on MainSingleton
 * and subscribes to Postmaster messages. An ID 0 fever update hands its particle system to the
 * sibling ParticleManipulator; an ID 2 update, sent when a particle arrives, resumes filling,
 * plays the suction animation and pulses the colour. Pie updates set the target fill and the score
 * text. Update moves myOffset toward the target in UpdateScale and writes 0.5 minus it as the
 * shared material's texture offset: 0.5 at zero fill, 0 at full. End-of-level presentation
 * messages stop this and count the score label down with the bar instead.
 */
using UnityEngine;


public class FeverBar : MonoBehaviour
{
    public Vector2 myOffset { get; set; }
    public Vector4 myColor { get; set; }

    public bool myIsTutorial = false;
    public Color startColor = new Vector4( 0f, 1f, 232f/255f, 1f );
    public Color endColor = new Vector4( 1f, 226f/255f, 0f, 1f );
    public ParticleSystem myParticleEmpty = null;
    public Renderer myRenderer;

    /// <summary>
    /// A fraction from 0 to 1, tweened to 0 in the end presentations. Update multiplies myEndScore
    /// by it, so the label counts down as the bar drains.
    /// </summary>
    public float myProcentageBar { get; set; }
    public UILabel myLevelScoreLabel = null;

    /// <summary>
    /// The score shown during end presentations. In the score-and-time fade state it is tweened up
    /// to the level's current score.
    /// </summary>
    public float myEndScore { get; set; }

    private Transform myTransfrom = null;
    /// <summary>
    /// The full offset travel. Awake derives the fill speed from it.
    /// </summary>
    private float myMaxSize = .5f;
    private Animation myAnimation = null;

    private Material myMaterial = null;

    private Tween myColorTween = null, myTimerTween = null;

    /// <summary>
    /// While true, UpdateScale leaves myOffset untouched. It is cleared when a tween with id 1
    /// completes.
    /// </summary>
    private bool isInFever = false;

    /// <summary>
    /// Once an end-state message sets this, Update no longer drives the bar from myOffset and
    /// colour.
    /// </summary>
    private bool myStopUpdate = false;

    void Awake()
    {
        MainSingleton.GetInstance().FeverBar = this;

        // Level1 counts as the tutorial, where every running pie update restarts the fill.
        if( RootSingleton.GetInstance().CurrentLevelToLoad == "Level1" )
        {
            myIsTutorial = true;
        }

        myAnimation = animation;
        myTransfrom = transform;

        // Uses sharedMaterial, so the colour and offset changes reach every renderer that shares
        // this material.
        myMaterial = myRenderer.sharedMaterial;
        myColor = startColor;
        myMaterial.SetColor( "_Color", myColor );
        myMaterial.SetFloat( "_MMultiplier", 2f );

        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_UPDATE_FEVER );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_GAME_UPDATE_PIE );
        Postmaster.GetInstance().AddSubsriber( RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES );

        myOffset = new Vector2( 0f, 0f );
        // Starts at offset 0.5, the zero-fill position, matching a myOffset of 0.
        myMaterial.SetTextureOffset( "_MainTex", new Vector2( 0.5f, 0f ) );
        myMaterial.SetTextureOffset( "_DetailTex", new Vector2( 0.5f, 0f ) );

        myParticleManipulator = GetComponent<ParticleManipulator>();

        // With myMaxSize at 0.5, myUpSpeed is 0.2 offset units per second, so a full 0.5 fill
        // takes 2.5 seconds.
        downSpeed = myMaxSize * .015f;
        myUpSpeed = myMaxSize * .4f;

        myAnimation.Play( "ingameGUI_idle" );

        myLevelScoreLabel.text = "0";
    }

    void OnDestroy()
    {
        if( myColorTween != null )
            myColorTween.destroy();

        if( myTimerTween != null )
            myTimerTween.destroy();

        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_UPDATE_FEVER );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_GAME_UPDATE_PIE );
        Postmaster.GetInstance().RemoveSubscriber( RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES );
    }

    void RecieveMessage( EventMessage aMessage )
    {
        switch( aMessage.PMMessageType ) 
        {
            case PMMessageType.PM_UPDATE_FEVER:
                {
                    FeverData data = (FeverData)aMessage.UserData;

                    // ID 0 carries the particle burst from a chain explosion, which the
                    // manipulator pulls toward its target.
                    if( data.myID == 0 )
                        myParticleManipulator.AddParticle( data.mySystem );

                    // ID 2 is sent when such a particle reaches the target. It resumes filling
                    // toward myCurrentPercentage.
                    if( data.myID == 2 )
                    {
                        myFillMeter = true;

                        // Does not restart the suction animation while it is already playing, so
                        // back-to-back arrivals do not reset it.
                        if( !myAnimation[ "ingameGUI_suction" ].enabled )
                        {
                            myAnimation.Play( "ingameGUI_suction" );
                            myAnimation.PlayQueued( "ingameGUI_idle" );
                        }

                        // Only one colour pulse runs at a time: start to end colour and back (two
                        // ping-pong iterations). OnTweenComplete then clears this field for id 0.
                        if( myColorTween == null )
                        {
                            myColorTween = Go.to( this, 0.3f, new TweenConfig()
                                                                            .vector4Prop( "myColor", endColor )
                                                                            .setUpdateType( UpdateType.Update )
                                                                            .setId( 0 )
                                                                            .onComplete( OnTweenComplete )
                                                                            .setIterations( 2, LoopType.PingPong )
                                                                           );
                        }
                    }
                }
                break;
            case PMMessageType.PM_GAME_WINCONDITION_COMPLETE:
            // Either level-end outcome closes any running fever effect.
            case PMMessageType.PM_GAME_LEVEL_FAILED:
                {
                    Postmaster.GetInstance().SendMessage( PMMessageType.PM_PUP_FEVER_EFFECT_DONE );
                }
                break;
            case PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED:
                {
                    if( myTimerTween != null )
                    {
                        myTimerTween.pause();
                    }
                }
                break;
            case PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE:
                {
                    if( myTimerTween != null )
                    {
                        // Resumes the fever timer 0.6 seconds after the stage transition finishes.
                        Invoke( "ResumeFever", .6f );
                    }
                }
                break;
            case PMMessageType.PM_GAME_UPDATE_PIE:
                {
                    GoalMessage data = (GoalMessage)aMessage.UserData;

                    // myIsEnd 0 is a running update. Any other value only shows the win
                    // condition's current goal score.
                    if( data.myIsEnd == 0 )
                    {
                        myCurrentPercentage = data.myBarPercentage;

                        // The fill is clamped at 1, so the offset target never exceeds 0.5.
                        if( myCurrentPercentage >= 1f )
                        {
                            myCurrentPercentage = 1f;
                            myFillMeter = true;
                        }

                        myLevelScoreLabel.text = data.myLevelGoalCurrentScore.ToString();

                        if( myIsTutorial )
                        {
                            myFillMeter = true;
                        }

                        myLevelScoreLabel.animation.Play();
                    }
                    else if( data.myIsEnd == 1 )
                    {
                        myLevelScoreLabel.text = MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore.ToString();
                        myLevelScoreLabel.animation.Play();
                    }
                    else 
                    {
                        myLevelScoreLabel.text = MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore.ToString();
                        myLevelScoreLabel.animation.Play();
                    }

                }
                break;
            case PMMessageType.PM_PRESENTATION_END_STATES:
                {
                    // State 2 drains the bar from full over 0.8 seconds while the label counts the
                    // level's current score down to 0.
                    if( (int)aMessage.UserData == 2 )
                    {
                        myTimeBonus = false;
                        myStopUpdate = true;
                        myIsEnpresentation = true;

                        myProcentageBar = 1f;
                        myEndScore = RootSingleton.GetInstance().CurrentLevelInfo.CurrentScore;

                        Postmaster.GetInstance().SendMessage( PMMessageType.PM_PLAY_SOUND, AudioType.AT_POINT_COUNTER );

                        Go.to( this, 0.8f, new TweenConfig().floatProp( "myProcentageBar", 0f, false ).setUpdateType( UpdateType.Update ) );
                    }

                    // State 4 is the same drain, but it starts from the current fill and the goal
                    // score. The counter sound plays only when there is a score to count.
                    if( (int)aMessage.UserData == 4 )
                    {
                        myTimeBonus = false;
                        myStopUpdate = true;
                        myIsEnpresentation = true;

                        myProcentageBar = myCurrentPercentage;
                        myEndScore = MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore;

                        if( myEndScore > 0f )
                        {
                            Postmaster.GetInstance().SendMessage( PMMessageType.PM_PLAY_SOUND, AudioType.AT_POINT_COUNTER );
                        }
                        

                        Go.to( this, 0.8f, new TweenConfig().floatProp( "myProcentageBar", 0f, false ).setUpdateType( UpdateType.Update ) );
                    }

                    // After 2.2 seconds, myEndScore tweens from the goal score plus myBonusScore
                    // to the level's current score over 1.5 seconds. Update shows it through the
                    // myTimeBonus branch.
                    if( (int)aMessage.UserData == (int)PresentationEndStates.PES_FADE_SCORE_AND_TIME )
                    {
                        myStopUpdate = true;
                        myTimeBonus = true;

                        myEndScore = MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore + myBonusScore;

                        Go.to( this, 1.5f, new TweenConfig().floatProp( "myEndScore", RootSingleton.GetInstance().CurrentLevelInfo.CurrentScore, false ).setUpdateType( UpdateType.Update ).setDelay( 2.2f ) );
                    }
                }
                break;
        }
    }

    void ResumeFever()
    {
        myTimerTween.play();
    }

    void Update()
    {
        if( myIsEnpresentation )
        {
            // Example: a myEndScore of 1200 with myProcentageBar at 0.25 shows 300 and a texture
            // offset of 0.375.
            int lScore = (int)(myEndScore * myProcentageBar);
            
            myLevelScoreLabel.text = lScore.ToString();

            Vector2 lVec = Vector2.zero;
            lVec.x = 0.5f - ( 0.5f * myProcentageBar );
            myMaterial.SetTextureOffset( "_MainTex", lVec );
            myMaterial.SetTextureOffset( "_DetailTex", lVec );

            // Stops once the tween reaches 0. myStopUpdate keeps the normal fill path off
            // afterwards.
            if( myProcentageBar <= 0f )
            {
                myIsEnpresentation = false;
            }
        }
        else if( myTimeBonus )
        {
            myLevelScoreLabel.text = ( (int)myEndScore ).ToString();
        }

        if( myStopUpdate )
        {
            return;
        }

        UpdateScale();

        // Converts the fill offset into a texture offset; for example, myOffset.x of 0.2 gives
        // 0.3.
        Vector2 vec = myOffset;
        vec.x = 0.5f - vec.x;

        myMaterial.SetTextureOffset( "_MainTex", vec );
        myMaterial.SetTextureOffset( "_DetailTex", vec );
        myMaterial.SetColor( "_Color", myColor );
    }


    private ParticleManipulator myParticleManipulator;
    private float myCurrentPercentage;
    private bool myFillMeter;
    private float downSpeed;
    private float myUpSpeed;
    private int myBonusScore;
    private bool myIsEnpresentation;
    private bool myTimeBonus;

    private void UpdateScale()
    {
        if( isInFever )
            return;

        Vector2 vec = myOffset;

        if( myFillMeter )
        {
            // vec.x is capped at maxSpeedToUse, which is 0.5 times the fill (0.3 for a 60% fill),
            // and filling then stops until myFillMeter is set again. If the offset is already past
            // the target, it snaps down to it on the next frame.
            float maxSpeedToUse = 0.5f * myCurrentPercentage;

            vec.x += myUpSpeed * Time.deltaTime;
            if( vec.x > maxSpeedToUse )
            {
                vec.x = maxSpeedToUse;
                myFillMeter = false;
            }
        }
 
        myOffset = vec;
    }

    void OnTweenComplete( AbstractTween aTween )
    {
        // Id 1 ends fever: the bar is reset to empty, the idle animation plays, the empty-bar
        // particles stop, and the start colour and multiplier are restored.
        if( aTween.id == 1 )
        {
            isInFever = false;

            myOffset = new Vector2( 0f, 0f );
            myAnimation.Play( "idle" );
            myParticleEmpty.Stop();

            myMaterial.SetFloat( "_MMultiplier", 2f );

            myColor = startColor;
            myMaterial.SetColor( "_Color", myColor );

            myTimerTween = null;

            return;
        }

        if( aTween.id == 0 )
        {
            // Clearing this lets the next ID 2 arrival start a new pulse.
            myColorTween = null;
        }
    }
}
