/*
 * Shows the player's money in a UILabel, or the stars when myIsStars is set, and counts toward
 * each new value instead of jumping to it. An update message folds the part of the running count
 * already on screen into myMoney, stores the remaining gap in myOverFlowMoney and restarts the
 * timer. Update then shows myMoney plus that gap scaled by elapsed unscaled time over myMaxTimer,
 * and sets the final value when the timer is reached. A money message may carry its target in
 * UserData; otherwise Player.Money is the target.
 */
using UnityEngine;

public class MoneyLabel : IgnoreTimeScale
{
    private int myMoney;

    private UILabel myLabel;
    private Player myPlayer;
    private int myOverFlowMoney;
    private float myMaxTimer = 1.0f;
    private float myMoneyTimer;
    private bool myStartCounter;

    public bool myIsStars=false;
    bool myHasSendMoney = false;
    int sendMoney;

    void Awake()
    {
        myPlayer = RootSingleton.GetInstance().Player;
        myLabel = GetComponent<UILabel>();
        // myMoney is still 0 here; ReInit in OnEnable then shows the real value.
        myLabel.text = myMoney.ToString();
    }

    void ReInit()
    {
        if (myIsStars == false)
        {
            myMoney = myPlayer.Money;
        }
        else
        {
            myMoney = myPlayer.Stars;
        }
        myOverFlowMoney = 0;
        myLabel.text = myMoney.ToString();
    }

    void OnEnable()
    {
        
        base.OnEnable();
        ReInit();
        if(myIsStars==false)
        {
            Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_UPDATE_MONEY);
            // Money changes count over 1 s and star changes over 0.3 s.
            myMaxTimer=1.0f;
        }
        else
        {
            Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_UPDATE_STARS);
            myMaxTimer=0.3f;
        }
    }

    void OnDisable()
    {
        if (myIsStars == false)
        {
            Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_UPDATE_MONEY);
        }
        else
        {
            Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_UPDATE_STARS);
        }
    }

    void Update()
    {
        UpdateRealTimeDelta();
        if (myStartCounter == true)
        {
            // realTimeDelta comes from IgnoreTimeScale, so the count keeps running when the game's
            // time scale is 0.
            myMoneyTimer+=realTimeDelta;
            if (myMoneyTimer >= myMaxTimer)
            {
                myMoneyTimer = myMaxTimer;
                myStartCounter = false;
                // With the gap zeroed, a message that arrives after the count has finished adds
                // nothing from this run when it folds progress into myMoney.
                myOverFlowMoney = 0;
                if (myIsStars == true)
                {
                    myMoney = myPlayer.Stars;
                }
                else if (myHasSendMoney == false)
                {
                    myMoney = myPlayer.Money;
                }
                else if(myHasSendMoney == true) 
                {
                    // Ends on the value sent with the last money message instead of Player.Money.
                    myMoney = sendMoney;
                }

                myLabel.text = myMoney.ToString();
                Debug.Log("...myMoney:::"+myLabel.text);

            }
            else
            {
                // Example: with myMoney 100, a gap of 50 and the timer at 0.4 of 1.0, the extra is
                // 20 and the label shows 120. The cast truncates toward zero, also for negative
                // gaps.
                float someMoney = myOverFlowMoney * (myMoneyTimer / myMaxTimer);
                myLabel.text = (myMoney + (int)someMoney).ToString();
                Debug.Log("myMoney:::"+myLabel.text);
            }
        }
    }

    private void ReciveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_UPDATE_MONEY)
        {
            if (aMessage.UserData == null)
            {
                // The count continues from the number on screen. Mid-count at 100 + 50 × 0.4,
                // myMoney becomes 120 and the new gap is measured from there, so the label does
                // not jump back.
                myMoney = myMoney + (int)(myOverFlowMoney * (myMoneyTimer / myMaxTimer));
                myOverFlowMoney = myPlayer.Money - myMoney;
                myMoneyTimer = 0;
                myStartCounter = true;
                myHasSendMoney = false;
            }
            else
            {
                myMoney = myMoney + (int)(myOverFlowMoney * (myMoneyTimer / myMaxTimer));
                // UserData must be a boxed int; the unboxing cast throws for any other type.
                sendMoney = (int)(aMessage.UserData);
                myOverFlowMoney = sendMoney - myMoney;
                myMoneyTimer = 0;
                myStartCounter = true;
                myHasSendMoney = true;  
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_UPDATE_STARS)
        {
            myMoney = myMoney + (int)(myOverFlowMoney * (myMoneyTimer / myMaxTimer));
            myOverFlowMoney = myPlayer.Stars - myMoney;
            myMoneyTimer = 0;
            myStartCounter = true;
        }
    }


}
