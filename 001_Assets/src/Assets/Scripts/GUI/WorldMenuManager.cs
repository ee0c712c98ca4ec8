/*
 * Drives the level menu panel shown over the world map, over a paused level and at the end of a
 * level, reacting only to Postmaster messages. RecieveMessage picks the visible buttons and fills
 * the labels through SetupMenuData, SetupWinMenuData or SetupLoseMenuData, then slides the panel
 * with one reusable tween whose id records why it moved. OnTweenComplete reads that id to hide the
 * panel, send follow-up messages or, after a win or loss, start the star flights, score count-up
 * and button fade. State carries between messages in myIsInLevel, myHasPressedRestart and
 * RootSingleton's LevelIsPaused. ResetLevelComplete tears down end-of-level tweens and particles
 * before the panel leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMenuManager : AnimationIgnoreTimeScale
{
    /// <summary>
    /// Set from the int UserData of PM_SHOW_MAIN_MENU: 1 means the menu was opened inside a level,
    /// 0 from the world map. Other values take the world branch when showing but match neither
    /// level-start branch of PM_START_A_LEVEL.
    /// </summary>
    private int myIsInLevel = 1;
    public GameObject myMenu;
    public GameObject myWorldLevelSelectButton;
    public GameObject myWorldPlayButton;
    public GameObject myInGameLevelSelectButton;
    public GameObject myInGamePlayButton;
    public GameObject myInGameRestartButton;
    public GameObject myYodo1GoToMainMenu;
    public UILabel myBestScoreLabel;
    public UILabel myLevelIDLabel;
    public UILabel myGoalScore;
	public UILabel myNotLoggedOnScore;
    public UISprite myStarGoal;
	public GameObject myFBFrame;
	public UITexture myFBProfile;
    public GameObject myGoalRoot;
    public GameObject myBestScoreRoot;
    public Transform myBestScore;
    private ParticleSystem myScoreParticle;
    public Camera myCamera;
    public GameObject[] myStars;
    public GameObject[] myStarsBG;
    public GameObject[] myMovingStars;
    public UILabel myTimeBonus;
    public List<BoxCollider> myFadeBoxColliders;
    private UILabel myCoinLabel;

    public GameObject gui_main;

    /// <summary>
    /// The count-up and pulse tweens of the end-of-level score are kept so ResetLevelComplete can
    /// destroy them if the panel leaves mid-animation.
    /// </summary>
    private Tween myBestScoreCounterTween;
    private Tween myBestScoreScaleTween;
    /// <summary>
    /// Star flight tweens created after a win; ResetLevelComplete destroys and clears them.
    /// </summary>
    private List<Tween> myStarTweens;

    /// <summary>
    /// While true, Update rewrites the score label every frame from myBestScoreCounter. The win and
    /// lose setups set it; it is cleared only by ResetLevelComplete after a win.
    /// </summary>
    private bool myUsingCompleteData = false;
    /// <summary>
    /// Completion particles borrowed from the factory in OnStarComplete and returned to it in
    /// ResetLevelComplete.
    /// </summary>
    private List<ParticleSystem> myStarParticles;

    private LevelInfoSave myCurrentLvlInfo;

    /// <summary>
    /// Set when restart is chosen. The next PM_START_A_LEVEL consumes it and reloads the current
    /// level instead of advancing.
    /// </summary>
    private bool myHasPressedRestart = false;

    /// <summary>
    /// Star and score positions already converted to world space. They are the start points of the
    /// star flights and the score particle.
    /// </summary>
    private PresentationPositions myPresentationPositions;
    /// <summary>
    /// Armed by SetupWinMenuData and SetupLoseMenuData so the end-of-level presentation runs once,
    /// when the show slide (tween id 0) finishes.
    /// </summary>
    private bool myShowWinPresentation = false;

    /// <summary>
    /// One panel slide tween shared by every show and hide. Playing forward slides the panel in and
    /// playing backwards slides it out. Its id is overwritten before each play so OnTweenComplete
    /// knows what to do next.
    /// </summary>
    private AbstractTween myTween;

    /// <summary>
    /// Animated by name through intProp("myBestScoreCounter"), so the property name must keep
    /// matching that string. Update copies it into myBestScoreLabel.
    /// </summary>
    public int myBestScoreCounter
    {
        get;
        set;
    }

    /// <summary>
    /// Widgets of the buttons that fade in after the score presentation; OnWinMenuComplete refills
    /// this list each time.
    /// </summary>
    private List<UIWidget> myFadeWidgets;
    /// <summary>
    /// Tweened by name via floatProp("myWidgetAlpha"). While myStartWidgetFade is set, Update
    /// copies it to every widget in myFadeWidgets.
    /// </summary>
    public float myWidgetAlpha
    {
        get;
        set;
    }

    private bool myStartWidgetFade = false;

    public float myTimeBonusAlpha
    {
        get;
        set;
    }

    /// <summary>
    /// Gates copying myTimeBonusAlpha into myTimeBonus in Update.
    /// </summary>
    private bool myStarTimeBonusFade = false;

    /// <summary>
    /// Set by SetupGoal; when it is still false, SetupLoseMenuData hides the star goal sprite
    /// instead of the frame and profile.
    /// </summary>
    private bool myShowStar = false;

    /// <summary>
    /// Each message type subscribed here is unsubscribed in OnDestroy, so adding a type means
    /// adding it in both places.
    /// </summary>
    void Awake()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_MAIN_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_TO_WORLD);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_START_A_LEVEL);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_LOAD_WORLD_SCENE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SEND_PRESENTATION_POSITIONS);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT_FROM_START_BUTTON);

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.VALDEDOR_GUI_SHOW_MAIN_MENU);

        myFadeWidgets = new List<UIWidget>(3);

        // Built once and paused, to slide the panel to local (0, -112.8, 30) over 0.3 s.
        // Time-scale independent updating lets it run while the pause menu has Time.timeScale at
        // 0. Setting autoRemoveOnComplete to false keeps it alive so it can be replayed in both
        // directions.
        myTween = Go.to(myMenu.transform, 0.3f, new TweenConfig().localPosition(new Vector3(0, -112.8001f, 30.0f), false)
            .setIterations(1, LoopType.None).startPaused().onComplete(OnTweenComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.EaseOutSine));
        myTween.autoRemoveOnComplete = false;

        myStarParticles = new List<ParticleSystem>(3);
        myStarTweens = new List<Tween>(3);

        // PlayerPrefs.GetInt returns 0 for a missing key, so the goal label is prefilled with the
        // first level's one-star score only when Show_Intro is explicitly 1.
        if (PlayerPrefs.GetInt("Show_Intro") == 1)
        {
            myGoalScore.text = PlayerPrefs.GetInt("Level1_Star_1_Score").ToString();
        }
    }
    /// <summary>
    /// Creates the best-score particle system without playing it, puts it beside myBestScore, and
    /// hands it to the ParticleManipulatorToScore component on this object. That component has to
    /// be present, because the field is set on the result of GetComponent.
    /// </summary>
    void Start()
    {
        myScoreParticle = RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAtNoPlay(Vector3.zero, Quaternion.identity, RootSingleton.ESystem.BestScoreParticle);
        myScoreParticle.transform.parent = myBestScore.parent;

        gameObject.GetComponent<ParticleManipulatorToScore>().myParticleSystem = myScoreParticle;
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_MAIN_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_TO_WORLD);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_START_A_LEVEL);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_LOAD_WORLD_SCENE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SEND_PRESENTATION_POSITIONS);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT_FROM_START_BUTTON);

        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.VALDEDOR_GUI_SHOW_MAIN_MENU);
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Chooses the next target from the saved star count: 0 stars shows the one-star score, 1 the
    /// two-star score, 2 the three-star score and 3 the saved high score. For a level named Level4
    /// with 1 star, the label reads the localized Next_Goal text followed by PlayerPrefs
    /// Level4_Star_2_Score. Any other count leaves the label and sprite unchanged.
    /// </summary>
    void SetupGoal()
    {
        myShowStar = true;

        int nrOfStars = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_NrOfStars");
        if (nrOfStars == 0)
        {
            myGoalScore.text = Localization.instance.Get("Next_Goal") + PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_Star_1_Score").ToString();
            myStarGoal.spriteName = "GAME_StarLow";
			myFBFrame.SetActive(false);
			myFBProfile.gameObject.SetActive(false);
        }
        else if (nrOfStars == 1)
        {
            myGoalScore.text = Localization.instance.Get("Next_Goal") + PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_Star_2_Score").ToString();
            myStarGoal.spriteName = "GAME_StarMiddle";
			myFBFrame.SetActive(false);
			myFBProfile.gameObject.SetActive(false);
        }
        else if (nrOfStars == 2)
        {
            myGoalScore.text = Localization.instance.Get("Next_Goal") + PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_Star_3_Score").ToString();
            myStarGoal.spriteName = "GAME_Star";
			myFBFrame.SetActive(false);
			myFBProfile.gameObject.SetActive(false);
        }
        else if (nrOfStars == 3)
        {
            myGoalScore.text = Localization.instance.Get("Next_Goal") + PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_HighScore").ToString();
            myStarGoal.gameObject.SetActive(true);
			myFBFrame.SetActive(false);
			myFBProfile.gameObject.SetActive(false);
            myShowStar = true;
        }
    }
    /// <summary>
    /// Fills the plain world or pause view. It hides the best-score root and resets its scale after
    /// any earlier pulse, sets the goal line and saved high score, and shows the level id, which is
    /// replaced by the Paused text while paused.
    /// </summary>
    void SetupMenuData()
    {
        myBestScoreRoot.SetActiveRecursively(false);
        myBestScore.localScale = new Vector3(1, 1, 1);
        SetupGoal();
        string bestScore = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_HighScore", 0).ToString();

		myNotLoggedOnScore.text = bestScore;

        myLevelIDLabel.text = Localization.instance.Get("Level") + myCurrentLvlInfo.LevelID;
        if (RootSingleton.GetInstance().LevelIsPaused)
        {
            myLevelIDLabel.text = Localization.instance.Get("Paused");
        }
        int nrOfStars = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_NrOfStars", 0);
        // Earned stars show at full size and the rest are hidden, with backgrounds on and flying
        // stars off. The loop needs at least three entries in myStars, myStarsBG and
        // myMovingStars.
        for (int i = 0; i < 3; i++)
        {
            if (i < nrOfStars)
            {
                myStars[i].active = true;
                myStars[i].transform.localScale = new Vector3(107.2871f, 101.9226f, 1.0f);
            }
            else
            {
                myStars[i].active = false;
            }
            myStarsBG[i].active= true;
            myMovingStars[i].active = false;
        }
    }
    
    /// <summary>
    /// Returns true and routes to the map when an unpaused in-level menu finds that the next level
    /// is in another world. Callers return at once on true so they don't also play their own hide.
    /// This object is itself subscribed to PM_GO_TO_MAP, whose branch resets and plays the hide
    /// with id 9.
    /// </summary>
    bool CheckIfLastLevelInWorld()
    {
        if (RootSingleton.GetInstance().LevelIsPaused)
        {
            return false;
        }
        string currentWorldName = RootSingleton.GetInstance().CurrentLevelInfo.WorldName;
        string nextWorldName = RootSingleton.GetInstance().CurrentLevelInfo.GetNextWorldName();

        if (currentWorldName != nextWorldName && myIsInLevel == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_GO_TO_MAP);
            ResetLevelComplete();
            return true;
        }

        return false;
    }
    /// <summary>
    /// One handler for every subscribed message type. The else-if chain means at most one branch
    /// runs per message.
    /// </summary>
    void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_MAIN_MENU)
        {
            // Reactivates the panel, since every hide completion except ids 2, 9 and 10
            // deactivates it, and drops any stale restart request.
            gameObject.SetActiveRecursively(true);
            myHasPressedRestart = false;
            // The cast assumes the sender passes a boxed int.
            myIsInLevel = (int)aMessage.UserData;
            myCurrentLvlInfo = RootSingleton.GetInstance().CurrentLevelInfo;
            if (myIsInLevel == 1)
            {
                // Both branches hide the same six buttons. The intro branch also resets Show_Intro
                // to 0 and saves it, so the flag is consumed once.
                if (PlayerPrefs.GetInt("Show_Intro") == 0)
                {
                    myWorldPlayButton.SetActiveRecursively(false);
                    myWorldLevelSelectButton.SetActiveRecursively(false);
                    myInGameLevelSelectButton.SetActiveRecursively(false);
                    myInGameRestartButton.SetActiveRecursively(false);
                    myYodo1GoToMainMenu.SetActiveRecursively(false);
                    myInGamePlayButton.SetActiveRecursively(false);
                }
                else
                {
                    PlayerPrefs.SetInt("Show_Intro", 0);
                    PlayerPrefs.Save();
                    myInGameLevelSelectButton.SetActiveRecursively(false);
                    myWorldPlayButton.SetActiveRecursively(false);
                    myWorldLevelSelectButton.SetActiveRecursively(false);
                    myInGameRestartButton.SetActiveRecursively(false);
                    myYodo1GoToMainMenu.SetActiveRecursively(false);
                    myInGamePlayButton.SetActiveRecursively(false);
                }
                // Pausing re-enters here through PM_SHOW_MAIN_MENU with 1. Only then are the
                // resume, level select, restart and main-menu buttons offered.
                if (RootSingleton.GetInstance().LevelIsPaused)
                {
                    myInGamePlayButton.SetActiveRecursively(true);
                    myInGameLevelSelectButton.SetActiveRecursively(true);
                    myInGameRestartButton.SetActiveRecursively(true);
                    myYodo1GoToMainMenu.SetActiveRecursively(true);
                }
            }
            else
            {
                myWorldPlayButton.SetActiveRecursively(true);
                myWorldLevelSelectButton.SetActiveRecursively(true);
                myInGamePlayButton.SetActiveRecursively(false);
                myInGameLevelSelectButton.SetActiveRecursively(false);
                myInGameRestartButton.SetActiveRecursively(false);
                myYodo1GoToMainMenu.SetActiveRecursively(false);
            }
            myTimeBonus.gameObject.active = false;
            // Outside a pause, the level result picks the setup. A win or a loss arms the end
            // presentation. The world path also sends a level name with the leaderboard update,
            // for example level7 for LevelID 7.
            if (!RootSingleton.GetInstance().LevelIsPaused)
            {
                if (myIsInLevel == 1 && myCurrentLvlInfo.DidWin)
                {
                    SetupWinMenuData();
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD);
                }
                else if (myIsInLevel == 1 && !myCurrentLvlInfo.DidWin)
                {
                    SetupLoseMenuData();
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD);
                }
                else
                {
                    SetupMenuData();
                    string levelname = "level" + myCurrentLvlInfo.LevelID.ToString();
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD, levelname);
                }
            }
            else
            {
                SetupMenuData();
            }
            // Id 0 marks this as the show; finishing the slide-in starts any armed win or loss
            // presentation.
            myTween.id = 0;
            myTween.playForward();


        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_MAIN_MENU)
        {
            // A move to another world takes priority over every other hide.
            if (CheckIfLastLevelInWorld())
            {
                return;
            }

            // Any non-null UserData takes the id 8 path, whose completion deactivates the panel
            // and hides the top bar with 1.
            if (aMessage.UserData != null)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER,true);
                ResetLevelComplete();
                myTween.id = 8;
                myTween.playBackwards();
                return;
            }
            // Unpaused hides finish with id 4, which opens the PUP menu. Paused hides use id 1 and
            // also close the pause menu.
            if (!RootSingleton.GetInstance().LevelIsPaused)
            {
                if (myIsInLevel == 1 && CheckIfLastLevelInWorld())
                {
                    return;
                }

                myTween.id = 4;
                ResetLevelComplete();
            }
            else
            {
                myTween.id = 1;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_PAUSE_MENU);
            }
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
            myTween.playBackwards();

        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_MAIN_MENU_TO_WORLD)
        {
            // In a level, id 3 finishes by hiding the top bar with 2, and PM_END_ANIMATION_FUNK is
            // sent now. On the world map, id 2 gets only the shared reversed clean-up in
            // OnTweenComplete.
            if (myIsInLevel == 1)
            {
                myTween.id = 3;
                ResetLevelComplete();
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_END_ANIMATION_FUNK);
            }
            else
            {
                myTween.id = 2;
            }
            myTween.playBackwards();
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_PAUSE_MENU);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_START_A_LEVEL)
        {
            // A pending restart or any non-null UserData reloads myCurrentLvlInfo as it is. It
            // first restores the time scale and clears the pause, sending PM_PAUSE_MENU_HIDDEN
            // only if the game was paused.
            if (myHasPressedRestart || aMessage.UserData != null)
            {
                myHasPressedRestart = false;
                Time.timeScale = 1.0f;
                if (RootSingleton.GetInstance().LevelIsPaused)
                {
                    RootSingleton.GetInstance().LevelIsPaused = false;
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_MENU_HIDDEN);
                }

                // LoadTutorial runs first and may replace the level with a tutorial scene.
                // Otherwise the level scene loads asynchronously, with InGameGui loaded additively
                // on top.
                if (!LoadTutorial())
                {
                    RootSingleton.GetInstance().LevelIsLoaded = true;
                    Application.LoadLevelAsync(myCurrentLvlInfo.LevelName);
                    Application.LoadLevelAdditiveAsync("InGameGui");
                }
            }
            else if ( myIsInLevel == 0 )
            {
                // Starting from the world map marks RootSingleton as inside a level before
                // loading.
                RootSingleton.GetInstance().IsInLevel = true;
                
                if ( !LoadTutorial() )
                {
                    RootSingleton.GetInstance().LevelIsLoaded = true;
                    Application.LoadLevelAsync(myCurrentLvlInfo.LevelName);
                    Application.LoadLevelAdditiveAsync("InGameGui");
                }
                
            }
            else if (myIsInLevel == 1)
            {
                // From an in-level menu without a restart, CalculateNextLevelInfo moves
                // myCurrentLvlInfo on before loading, so this is the next-level path.
                myCurrentLvlInfo.CalculateNextLevelInfo();
                if (!LoadTutorial())
                {
                    RootSingleton.GetInstance().LevelIsLoaded = true;
                    Application.LoadLevelAsync(myCurrentLvlInfo.LevelName);
                    Application.LoadLevelAdditiveAsync("InGameGui");
                }
            }
            Debug.Log("Starting Level:" + myCurrentLvlInfo.LevelName);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_MAIN_MENU_RESTART)
        {
            // The restart flag is consumed only when PM_START_A_LEVEL arrives later. With
            // Completed_Level_Show_Shop at 1 the panel slides out with id 4, which opens the PUP
            // menu on completion. Otherwise the heart animation message is sent with 2 and the
            // panel stays.
            ResetLevelComplete();
            myHasPressedRestart = true;
            if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
                Time.timeScale = 1.0f;
                myTween.id = 4;
                myTween.playBackwards();
            }
            else
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_HEART_ANIM, 2);
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            // Freezing Time.timeScale stops normal updates, but the panel tween keeps running on
            // time-scale independent updates. The PM_SHOW_MAIN_MENU sent with 1 comes back to this
            // handler as an in-level show in paused state.
            Time.timeScale = 0.0f;
            RootSingleton.GetInstance().LevelIsPaused = true;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU,1);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
        {
            // OnTweenComplete has no id 9 branch, so this slide-out ends with only the reversed
            // clean-up.
            ResetLevelComplete();
            myTween.id = 9;
            myTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.VALDEDOR_GUI_SHOW_MAIN_MENU)
        {
            // Resets the ShowPopUp click flag and moves gui_main to a fixed local position; the
            // panel itself is left as it is.
            ShowPopUp.HasClicked = false;
            gui_main.transform.localPosition = new Vector3(7.634305f, 0f, -542.6022f);

        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_LEVEL_SELECT)
        {
            // Unpaused, id 9 leaves only the reversed clean-up. Paused, id 10 makes the completion
            // unpause the game, switch the music and restart the character animations.
            ResetLevelComplete();
            myTween.id = 9;
            if (RootSingleton.GetInstance().LevelIsPaused)
            {
                myTween.id = 10;
            }
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
            myTween.playBackwards();
        }
        else if( aMessage.PMMessageType == PMMessageType.PM_SHOW_LEVEL_SELECT_FROM_START_BUTTON )
        {
            // Paused, this behaves like a paused hide with id 1. Unpaused, it re-sends
            // PM_SHOW_LEVEL_SELECT so the branch above does the work, unless the next level is in
            // another world.
            if ( RootSingleton.GetInstance().LevelIsPaused )
            {
                myTween.id = 1;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_PAUSE_MENU);
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
                myTween.playBackwards();
            }
            else
            {
                if (CheckIfLastLevelInWorld())
                {
                    return;
                }

                Postmaster.GetInstance().SendMessage( PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true );
                Postmaster.GetInstance().SendMessage( PMMessageType.PM_SHOW_LEVEL_SELECT );
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SEND_PRESENTATION_POSITIONS)
        {
            // UserData must be a PresentationPositions holding at least three star positions and a
            // score position in screen coordinates. They are converted to world space through
            // myCamera and given fixed depths, so the later tweens can place the flying stars and
            // the score particle directly.
            myPresentationPositions = (PresentationPositions)aMessage.UserData;

            Vector3 tempPos1 = myCamera.ScreenToWorldPoint(myPresentationPositions.myStarsPositions[0]);
            tempPos1.z = -0.004167f;
            Vector3 tempPos2 = myCamera.ScreenToWorldPoint(myPresentationPositions.myStarsPositions[1]);
            tempPos2.z = -0.004167f;
            Vector3 tempPos3 = myCamera.ScreenToWorldPoint(myPresentationPositions.myStarsPositions[2]);
            tempPos3.z = -0.004167f;

            myPresentationPositions.myStarsPositions[0] = tempPos1;
            myPresentationPositions.myStarsPositions[1] = tempPos2;
            myPresentationPositions.myStarsPositions[2] = tempPos3;

            myPresentationPositions.myScorePosition = myCamera.ScreenToWorldPoint(myPresentationPositions.myScorePosition);
            myPresentationPositions.myScorePosition.z = -0.27608678f;

            // On the FOVP_IPHONE5 platform the score position is raised by 0.15 world units.
            if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
            {
                myPresentationPositions.myScorePosition.y += 0.15f;
            }
        }
    }
    

    /// <summary>
    /// Called when the panel tween finishes in either direction; aTween.id holds the value set just
    /// before it played. Ids 2 and 9 have no branch and get only the reversed clean-up at the end.
    /// </summary>
    private void OnTweenComplete(AbstractTween aTween)
    {
        if (aTween.isReversed)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, false);
        }
        // Id 4 deactivates the panel, then opens the PUP menu with myIsInLevel as data.
        if (aTween.id == 4)
        {
            gameObject.SetActiveRecursively(false);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_PUP_MENU, myIsInLevel);
        }
        else if (aTween.id == 3)
        {
            gameObject.SetActiveRecursively(false);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 2);
        }
        else if (aTween.id == 1)
        {
            gameObject.SetActiveRecursively(false);
            if (myIsInLevel == 1)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 3);
            }
        }
        else if (aTween.id == 0)
        {
            // Runs only after the show slide, and only once per armed presentation, because the
            // flag is cleared first.
            if (myShowWinPresentation)
            {
                myShowWinPresentation = false;
                if (myCurrentLvlInfo.DidWin)
                {
                    // Star flights use CurrentStars from this run. With 2 stars, star 0 starts at
                    // once and star 1 after 0.5 s; each flies for 0.5 s, so the last one lands at
                    // 1.0 s.
                    int nrOfStars = myCurrentLvlInfo.CurrentStars;
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < nrOfStars)
                        {
                            Transform fullStarTrans = myStars[i].transform;
                            Transform movingStarTrans = myMovingStars[i].transform;
                            // Each flying star starts at half of full size, at the world position
                            // converted in PM_SEND_PRESENTATION_POSITIONS.
                            movingStarTrans.localScale = new Vector3(53.6436f, 50.96135f, 1.0f);
                            movingStarTrans.position = myPresentationPositions.myStarsPositions[i];
                            Vector3 endStarPos = fullStarTrans.position;
                            endStarPos.z = -0.004167f;
                            // The tween id is the star index, which OnStartEndScreenStar and
                            // OnStarMoveComplete use to index the star arrays.
                            Tween starTween = Go.to(movingStarTrans, 0.5f, new TweenConfig().position(endStarPos, false).setDelay(0.5f * i)
                                    .onStart(OnStartEndScreenStar).setIterations(1, LoopType.None).onComplete(OnStarMoveComplete).setId(i).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.EaseOutQuad));
                            myStarTweens.Add(starTween);
                        }
                    }
                    // With a non-zero goal score, the pulse and count-up start 2.7 s after the
                    // slide, and the counter reaches CurrentScore at 3.7 s. A goal score of 0
                    // starts them at once and skips the score particle.
                    float bestScoreScale = 1.25f;
                    float bestScoreScaleDuration = 0.3f;
                    float bestScoreDelay = 2.7f;
                    float bestScoreAddDuration = 1.0f;

                    if (MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore == 0)
                    {
                        bestScoreDelay = 0.0f;
                    }
                    else
                    {
                        // ScoreParticleStart is invoked by name 1.8 s later, after the star
                        // flights.
                        Invoke("ScoreParticleStart", 1.8f);
                    }
                    int currentScore = myCurrentLvlInfo.CurrentScore;
                    // The counter drives myBestScoreCounter by name from its current value, which
                    // the setup set to 0, up to CurrentScore. Id 1 marks it for OnWinMenuComplete.
                    myBestScoreCounterTween = Go.to(this, bestScoreAddDuration, new TweenConfig().setDelay(bestScoreDelay).intProp("myBestScoreCounter", currentScore, false)
                        .setIterations(1, LoopType.None).onComplete(OnWinMenuComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
                    myBestScoreCounterTween.id = 1;
                    myBestScore.localScale = new Vector3(1, 1, 1);
                    // The pulse grows myBestScore to 1.25 in 0.3 s. It stays alive after
                    // completing, with id 2, so OnWinMenuComplete can play it backwards.
                    myBestScoreScaleTween = Go.to(myBestScore, bestScoreScaleDuration, new TweenConfig().setDelay(bestScoreDelay).scale(new Vector3(bestScoreScale, bestScoreScale, bestScoreScale), false)
                        .setIterations(1, LoopType.None).onComplete(OnWinMenuComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
                    myBestScoreScaleTween.autoRemoveOnComplete = false;
                    myBestScoreScaleTween.id = 2;
                }
                else
                {
                    // A loss uses a 0.9 s delay and plays the score particle right away.
                    // PM_PRESENTATION_END_STATES is sent with 4 at once rather than from
                    // ScoreParticleStart.
                    float bestScoreScale = 1.25f;
                    float bestScoreScaleDuration = 0.3f;
                    float bestScoreDelay = 0.9f;
                    float bestScoreAddDuration = 1.0f;
                    if (MainSingleton.GetInstance().WinCondition.WinConditionCurrentGoalScore == 0)
                    {
                        bestScoreDelay = 0.0f;
                    }
                    else
                    {
                        myScoreParticle.transform.position = myPresentationPositions.myScorePosition;
                        myScoreParticle.Play();
                    }
                    int currentScore = myCurrentLvlInfo.CurrentScore;
                    myBestScoreCounterTween = Go.to(this, bestScoreAddDuration, new TweenConfig().setDelay(bestScoreDelay).intProp("myBestScoreCounter", currentScore, false)
                        .setIterations(1, LoopType.None).onComplete(OnWinMenuComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
                    myBestScoreCounterTween.id = 1;
                    myBestScore.localScale = new Vector3(1, 1, 1);
                    myBestScoreScaleTween = Go.to(myBestScore, bestScoreScaleDuration, new TweenConfig().setDelay(bestScoreDelay).scale(new Vector3(bestScoreScale, bestScoreScale, bestScoreScale), false)
                        .setIterations(1, LoopType.None).onComplete(OnWinMenuComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
                    myBestScoreScaleTween.autoRemoveOnComplete = false;
                    myBestScoreScaleTween.id = 2;


                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, 4);
                }
            }
        }
        else if (aTween.id == 8)
        {
            // Id 8 deactivates the panel and hides the top bar with 1.
            gameObject.SetActiveRecursively(false);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 1);

        }
        else if (aTween.id == 10)
        {
            // Id 10 switches the music and unpauses the game. It restarts the character animations
            // 2 s later and reports the try-again press.
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SWITCH_MUSIC);
            Time.timeScale = 1.0f;
            if (RootSingleton.GetInstance().LevelIsPaused)
            {
                RootSingleton.GetInstance().LevelIsPaused = false;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_MENU_HIDDEN);
            }
            Invoke("StartCharacterAnimations", 2.0f);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        }
        // Every slide-out, whatever its id, ends with all six panel buttons hidden, so the next
        // show starts from a known state.
        if (aTween.isReversed)
        {            
            myWorldLevelSelectButton.SetActiveRecursively(false);
            myWorldPlayButton.SetActiveRecursively(false);
            myInGameLevelSelectButton.SetActiveRecursively(false);
            myInGamePlayButton.SetActiveRecursively(false);
            myInGameRestartButton.SetActiveRecursively(false);
            myYodo1GoToMainMenu.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Invoked by name 2 s after an id 10 completion.
    /// </summary>
    void StartCharacterAnimations()
    {
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_START_ANIMATION_FUNK, 1);
    }

    /// <summary>
    /// onStart of each star flight; the flying star appears only when its delayed flight actually
    /// begins.
    /// </summary>
    void OnStartEndScreenStar(AbstractTween aTween)
    {
        myMovingStars[aTween.id].active = true;
    }

    /// <summary>
    /// Invoked by name 1.8 s into the win presentation. Plays the score particle at the converted
    /// score position and sends end state 2, or 4 when myHasBoughtAbomb is set, then clears that
    /// flag.
    /// </summary>
    void ScoreParticleStart()
    {
        myScoreParticle.transform.position = myPresentationPositions.myScorePosition;
        myScoreParticle.Play();

        if (!MainSingleton.GetInstance().myHasBoughtAbomb)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, 2);
        }
        else
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, 4);
        }
        MainSingleton.GetInstance().myHasBoughtAbomb = false;
    }

    /// <summary>
    /// Prepares the win view before the slide-in. It clears Show_Intro, hides the goal, arms the
    /// presentation and label refresh, and zeroes the scale of earned stars so they stay invisible
    /// until OnStarMoveComplete grows them. The label and counter start at 0 for the count-up.
    /// </summary>
    void SetupWinMenuData()
    {
        PlayerPrefs.SetInt("Show_Intro", 0);
        string bestScore = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_HighScore", 0).ToString();

		myNotLoggedOnScore.text = bestScore;

        myGoalRoot.SetActiveRecursively(false);
        myShowWinPresentation = true;
        myUsingCompleteData = true;
        myLevelIDLabel.text = Localization.instance.Get("Level") + myCurrentLvlInfo.LevelID;
        int nrOfStars = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_NrOfStars", 0);
        for (int i = 0; i < 3; i++)
        {
            if (i < nrOfStars)
            {
                myStars[i].active = true;
                Transform fullStarTrans = myStars[i].transform;
                fullStarTrans.localScale = Vector3.zero;
                Transform movingStarTrans = myMovingStars[i].transform;
                movingStarTrans.localScale = Vector3.zero;
            }
            else
            {
                myStars[i].active = false;
            }
            myStarsBG[i].active = true;
            myMovingStars[i].active = false;
        }
        myBestScoreLabel.text = Localization.instance.Get("Score") + ":0";
        myBestScoreCounter = 0;
    }

    /// <summary>
    /// Lose view: goal hidden, LevelFailed title, every star hidden, and in-game buttons hidden
    /// until the fade in OnWinMenuComplete brings level select and restart back. myShowStar decides
    /// whether myFBFrame and myFBProfile or the star goal sprite is hidden.
    /// </summary>
    void SetupLoseMenuData()
    {
        string bestScore = PlayerPrefs.GetInt(myCurrentLvlInfo.LevelName + "_HighScore", 0).ToString();

		myNotLoggedOnScore.text = bestScore;

        myGoalRoot.SetActiveRecursively(false);
        if (myShowStar)
        {
			myFBFrame.SetActive(false);
			myFBProfile.gameObject.SetActive(false);
        }
        else
        {
            myStarGoal.gameObject.SetActive(false);
        }
        myShowWinPresentation = true;

        myInGameLevelSelectButton.SetActiveRecursively(false);
        myInGameRestartButton.SetActiveRecursively(false);
        myYodo1GoToMainMenu.SetActiveRecursively(false);
        myInGamePlayButton.SetActiveRecursively(false);

        myUsingCompleteData = true;
        myLevelIDLabel.text = Localization.instance.Get("LevelFailed");
        for (int i = 0; i < 3; i++)
        {
            myStars[i].active = false;
            myStarsBG[i].active = true;
            myMovingStars[i].active = false;
        }
        myBestScoreLabel.text = Localization.instance.Get("Score") + ": 0";
        myBestScoreCounter = 0;
    }

    /// <summary>
    /// Receives both score tweens. When the counter finishes (id 1), the pulse plays backwards. The
    /// pulse's forward end (id 2, not reversed) is ignored, and its reversed end destroys it and
    /// starts the button fade. Example for a win with a goal: the counter ends at 3.7 s, the pulse
    /// is back by 4.0 s and the buttons are fully shown at 4.3 s.
    /// </summary>
    private void OnWinMenuComplete(AbstractTween aTween)
    {
        if (aTween.id == 1)
        {
            myBestScoreCounterTween = null;
            myBestScoreScaleTween.playBackwards();

        }
        else if (aTween.id == 2 && aTween.isReversed)
        {
            myBestScoreScaleTween.destroy();
            myBestScoreScaleTween = null;

            myFadeWidgets.Clear();
            myInGameLevelSelectButton.SetActiveRecursively(true);
            myInGameRestartButton.SetActiveRecursively(true);
            myYodo1GoToMainMenu.SetActiveRecursively(false);
            UIWidget[] widgets = myInGameLevelSelectButton.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                myFadeWidgets.Add(widgets[i]);
            }
            widgets = myInGameRestartButton.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                myFadeWidgets.Add(widgets[i]);
            }
            float startDelay = 0.0f;
            
            if (myCurrentLvlInfo.DidWin)
            {
                // Play is offered only when saved progress is past this level: for LevelID 5,
                // Player_Progress must be 6 or more.
                int lastLevelBeat = PlayerPrefs.GetInt("Player_Progress");
                if (lastLevelBeat >= myCurrentLvlInfo.LevelID + 1)
                {
                    myInGamePlayButton.SetActiveRecursively(true);
                    widgets = myInGamePlayButton.GetComponentsInChildren<UIWidget>();
                    for (int i = 0; i < widgets.Length; i++)
                    {
                        myFadeWidgets.Add(widgets[i]);
                    }
                }
            }
            
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, (int)PresentationEndStates.PES_DEACTIVATE_LIGHTS);
            // Colliders stay disabled during the fade so half-visible buttons can't be pressed;
            // OnWidgetFadeTweenComplete turns them back on.
            for (int i = 0; i < myFadeBoxColliders.Count; i++)
            {
                myFadeBoxColliders[i].enabled = false;
            }
            
            for (int i = 0; i < myFadeWidgets.Count; i++)
            {
                myFadeWidgets[i].alpha = 0.0f;
            }
            myWidgetAlpha = 0.0f;
            myStartWidgetFade = true;
            // Normal update type, so unlike the other tweens here this fade follows
            // Time.timeScale.
            Go.to(this, 0.3f, new TweenConfig().setUpdateType(UpdateType.Normal).setDelay(startDelay).floatProp("myWidgetAlpha", 1.0f, false).onComplete(OnWidgetFadeTweenComplete));
        }
        
    }

    /// <summary>
    /// Snaps every faded widget to full alpha and re-enables the colliders. The level-end sync
    /// point is reported with 1 after 0.1 s.
    /// </summary>
    private void OnWidgetFadeTweenComplete(AbstractTween aTween)
    {
        myStartWidgetFade = false;
        for (int i = 0; i < myFadeWidgets.Count; i++)
        {
            myFadeWidgets[i].alpha = 1.0f;
        }
        for (int i = 0; i < myFadeBoxColliders.Count; i++)
        {
            myFadeBoxColliders[i].enabled = true;
        }
        Invoke("SyncPoint", 0.1f);
    }

    private void SyncPoint()
    {
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_LEVEL_END_SERVER_SYNC_POINT, 1);
    }

    /// <summary>
    /// onStart of each star's grow tween. It parents a star particle from the factory at a fixed
    /// local offset on the star and plays a sound chosen by star index; any id other than 0 or 1
    /// plays the third sound.
    /// </summary>
    private void OnStarStart(AbstractTween aTween)
    {
        Tween tween = (Tween)aTween;
        Transform star = (Transform)tween.target;
        ParticleSystem lParticle = RootSingleton.GetInstance().ParticleSystemFactory.GetSystem(RootSingleton.ESystem.StarParticle);
        lParticle.transform.rotation = star.rotation;
        lParticle.transform.parent = star;
        lParticle.transform.localPosition = new Vector3(0.0f, 0.0f, -43.09795f);
        lParticle.Play();

        if (aTween.id == 0)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_STAR_1_SHOWING);
        }
        else if (aTween.id == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_STAR_2_SHOWING);
        }
        else
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_STAR_3_SHOWING);
        }
    }

    /// <summary>
    /// A flying star has landed: it is hidden, and its full star is set to half size and grown to
    /// full size over 1.5 s. The new tween keeps the star index as its id for OnStarStart.
    /// </summary>
    private void OnStarMoveComplete(AbstractTween aTween)
    {
        myMovingStars[aTween.id].active = false;
        Transform fullStar = myStars[aTween.id].transform;
        fullStar.localScale = new Vector3(53.64355f, 50.9613f, 1.0f);
        float bestScoreScaleDuration = 1.5f;
        Tween starTween = Go.to(fullStar, bestScoreScaleDuration, new TweenConfig().scale(new Vector3(107.2871f, 101.9226f, 1.0f), false)
            .setIterations(1, LoopType.None).onStart(OnStarStart).onComplete(OnStarComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.EaseInOutExpo));
        starTween.id = aTween.id;
    }

    /// <summary>
    /// The completion particle is parented to the grown star and tracked in myStarParticles so
    /// ResetLevelComplete can return it to the factory. Clear(true) removes leftover particles from
    /// a reused system before playing.
    /// </summary>
    private void OnStarComplete(AbstractTween aTween)
    {
        Tween tween = (Tween)aTween;
        Transform star = (Transform)tween.target;
        ParticleSystem lParticle = RootSingleton.GetInstance().ParticleSystemFactory.GetSystem(RootSingleton.ESystem.StarLevelComplete);
        lParticle.transform.rotation = star.rotation;
        lParticle.transform.parent = star;
        lParticle.transform.localPosition = new Vector3(0.0f, 0.0f, -46.0f);
        lParticle.Clear(true);
        lParticle.Play();
        myStarParticles.Add(lParticle);
    }

    /// <summary>
    /// Does nothing while paused, before any level info has been received, or after a loss. After a
    /// win it destroys the score tweens and stops the label refresh. Each star particle is
    /// unparented, stopped and returned to the factory, and the flight tweens are destroyed.
    /// </summary>
    private void ResetLevelComplete()
    {
        if (!RootSingleton.GetInstance().LevelIsPaused)
        {
            if (myCurrentLvlInfo == null)
            {
                return;
            }
            if (myCurrentLvlInfo.DidWin)
            {
                myUsingCompleteData = false;
                if (myBestScoreCounterTween != null)
                {
                    myBestScoreCounterTween.destroy();
                }
                if (myBestScoreScaleTween != null)
                {
                    myBestScoreScaleTween.destroy();
                }

                for (int i = 0; i < myStarParticles.Count; i++)
                {
                    myStarParticles[i].transform.parent = null;
                    myStarParticles[i].Stop(true);
                    RootSingleton.GetInstance().ParticleSystemFactory.DestroySystem(myStarParticles[i].gameObject, RootSingleton.ESystem.StarLevelComplete);
                }
                myStarParticles.Clear();
                for (int i = 0; i < myStarTweens.Count; i++)
                {
                    myStarTweens[i].destroy();
                }
                myStarTweens.Clear();
            }
        }
    }

    /// <summary>
    /// Applies tweened values each frame: the count-up label, the button fade alpha and the
    /// time-bonus alpha, each only while its flag is set.
    /// </summary>
    void Update()
    {
        if(myUsingCompleteData)
        {
            myBestScoreLabel.text = Localization.instance.Get("Score") + ": " + myBestScoreCounter.ToString();
        }
        if (myStartWidgetFade)
        {
            for (int i = 0; i < myFadeWidgets.Count; i++)
            {
                myFadeWidgets[i].alpha = myWidgetAlpha;
            }
        }
        if (myStarTimeBonusFade)
        {
            myTimeBonus.alpha = myTimeBonusAlpha;
        }
    }

    /// <summary>
    /// Stores the target level and world on RootSingleton, then checks ChainTutorial_To_Show. Any
    /// value above -1 loads a tutorial scene synchronously and returns true, so the caller skips
    /// the level load; for example, 0 loads ChainTutorial_1. Because GetInt gives 0 for a missing
    /// key, a tutorial loads unless the key is set to -1 or lower.
    /// </summary>
    bool LoadTutorial()
    {
        RootSingleton.GetInstance().CurrentLevelToLoad = myCurrentLvlInfo.LevelName;
        RootSingleton.GetInstance().WorldName = myCurrentLvlInfo.WorldName;
        int tutorialToShow = PlayerPrefs.GetInt("ChainTutorial_To_Show");

        
        if (tutorialToShow > -1)
        {
            RootSingleton.GetInstance().DontShowInGameGuiStartUp = true;
            string tutorialName = "ChainTutorial_" + (PlayerPrefs.GetInt("ChainTutorial_To_Show")+1).ToString();
            Application.LoadLevel(tutorialName);
            return true;
        }
        return false;
    }
}
