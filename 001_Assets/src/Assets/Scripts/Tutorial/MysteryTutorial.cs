/*
 * Runs the mystery tutorial: when a stone leaves the Wave child of myStonesRoot, the stones panel
 * tween plays in reverse, and once that tween component is no longer enabled the game is handed to
 * WinCondition, PM_CHAIN_TUTORIAL_DONE is sent, the pref is stored and this object is deactivated.
 * With the pref already at 1, Start does the handover at once.
 */
using UnityEngine;

public class MysteryTutorial : MonoBehaviour
{
    public GameObject myStonesRoot;
    public TweenPosition myStonesPanelTween;
    public GameObject myStartup;

    Transform myMysteryWave;
    Transform myStoneWave;

    int myTutotorialState = 0;
    int stoneCount;

    void Awake()
    {
        myStoneWave = myStonesRoot.transform.FindChild("Wave");

        if (PlayerPrefs.GetInt("Completed_Mystery_Tutorial") == 0)
        {
            RootSingleton.GetInstance().DontShowInGameGuiStartUp = true;
        }
    }

    void Start()
    {
        // Stone count at start; any drop below it counts as a stone taken.
        stoneCount = myStoneWave.childCount;

        if (PlayerPrefs.GetInt("Completed_Mystery_Tutorial") == 1)
        {
            myStartup.GetComponent<WinCondition>().enabled = true;
            myStartup.GetComponent<WinCondition>().StartGameFromTutorial();

            Camera.main.fieldOfView = 40;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHAIN_TUTORIAL_DONE);
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            MainSingleton.GetInstance().myCurrentWincondition = WIN_CONDITION_MODE.WC_NONE;
            myStonesRoot.SetActiveRecursively(true);
        }
    }

    void Update()
    {
        if (myTutotorialState == 0 && myStoneWave.childCount < stoneCount)
        {
            // Play(false) runs the tween in reverse.
            myStonesPanelTween.Play(false);
            myTutotorialState = 1;
        }
        else if (myTutotorialState == 1 && !myStonesPanelTween.enabled)
        {
            myStonesRoot.SetActiveRecursively(false);
            // State 4 matches neither branch, so the handover runs once.
            myTutotorialState = 4;
            myStartup.GetComponent<WinCondition>().enabled = true;
            myStartup.GetComponent<WinCondition>().StartGameFromTutorial();

            Camera.main.fieldOfView = 40;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHAIN_TUTORIAL_DONE);
            gameObject.SetActiveRecursively(false);

            PlayerPrefs.SetInt("Completed_Mystery_Tutorial", 1);

            RootSingleton.GetInstance().DontShowInGameGuiStartUp = false;
        }
    }
}
